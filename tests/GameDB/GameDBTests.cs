using System.Collections.Generic;
using System.Linq;
using common;
using common.util;
using Xunit;

namespace Tests.GameData
{
	public class GameDBTests
	{
		// Loads the shipped data file as LobbyController.InitController does.
		static GameDB Load()
		{
			singleton<GameDB>.instance.initialize(new GameDB_Loader());
			return singleton<GameDB>.instance;
		}

		[Fact]
		public void LobbyStartLoadsTheShippedData()
		{
			GameDB db = Load();

			Assert.True(db.initialized);
			Assert.Equal(GDE_StarCardType.BLACK, db.FindStarCard(2001).CardType);
			Assert.Equal(GDE_PriceType.DUAL, db.FindCharacter(2).PriceType);
			Assert.Equal("starter_pack", db.FindShop(51001).BillingCode);
			Assert.Null(db.FindStarCard(9999));
		}

		[Theory]
		[InlineData(0, 1)]
		[InlineData(999, 1)]
		[InlineData(1000, 2)]
		[InlineData(3499, 3)]
		[InlineData(8000, 5)]
		[InlineData(1000000, 5)]
		public void LevelFromExperience(int exp, int lv)
		{
			Assert.Equal(lv, Load().CalculateAccountLv(exp));
		}

		[Fact]
		public void LevelSpansFromPreviousMax()
		{
			GameDB db = Load();
			List<int> table = null;
			db.GetAccountExpTable(ref table);

			Assert.Equal(0, db.GetAccountExp_Min(1));
			// A level starts where the previous one ends.
			Assert.Equal(db.GetAccountExp_Max(2), db.GetAccountExp_Min(3));
			Assert.Equal(new[] { 1000, 2000, 3500, 5500, 8000 }, table);
			// The number of table entries is the highest level.
			Assert.Equal(table.Count, db.GetAccountMaxLevel());
		}

		[Fact]
		public void DualPriceListIsTheKeysCurrencies()
		{
			GameDB db = Load();
			List<GDS_ClientDefine.GDS_DualPrice> list = db.FindDualPriceList(db.FindCharacter(2).Price);

			Assert.Equal(new[] { GDE_PriceType.GOLD, GDE_PriceType.DIA }, list.Select(x => x.PriceType));
			// An unknown price key gives null, not an empty list.
			Assert.Null(db.FindDualPriceList(99));
		}

		[Fact]
		public void CollectionGroupsHoldTheirCards()
		{
			GameDB db = Load();

			Assert.Equal(new[] { 1001, 1002 }, db.FindCollection_GroupList(1).Select(x => x.StarCardID));
			Assert.Equal((GDE_StarGroup)2, db.FindCollection_Group(2).StarGroup);
			Assert.Null(db.FindCollection_GroupList(99));
			Assert.Equal(GDE_RewardType.LOBBY_BGM, db.FindCollection(3).RewardType);
			Assert.Equal(db.DB_CollectionList.DataList.Count, db.GetCollectionList().Count);
		}

		[Fact]
		public void RangeAndKeyLookups()
		{
			GameDB db = Load();

			// The grade comes from the range the value falls into: 999 the lowest, 20000 the
			// highest.
			Assert.Equal(GDE_UserGrade.UG_FREE, db.FindUserGrase(999).UserGrade);
			Assert.Equal(GDE_UserGrade.HG_5, db.FindUserGrase(20000).UserGrade);
			Assert.Equal(2, db.GetRankingReward(1).Count);
			Assert.Equal(30, db.GetRankingReward(10).Single().RewardValue);
			Assert.Equal("SK_Move_Any", db.FindStarCardSkill_UIMain(102).Name);
			// One card can hold several skills; the trigger picks among them, while the UI lookup
			// gives SK_Move_Any.
			Assert.Equal("SK_Move_Friend", db.FindStarCardSkill(102, GDE_SCSK_TriggerType.TRIG_MOVE_FRIENDLY_CHAR).Name);
			Assert.Equal(300, db.FindStarCardUpgrade(1, GDE_StarCardGrade.Grade_1).UpgradeGold);
			Assert.Null(db.FindStarCardEvolve(0));
			Assert.Equal(GDE_ItemGrade.S, db.FindItem(100, GDE_ItemGrade.S).Grade);
			Assert.Equal(3, db.FindConstance("WinGiftBox_WinCount"));
			// An unknown constant reads as 0 instead of throwing.
			Assert.Equal(0, db.FindConstance("NoSuchKey"));
		}
	}
}
