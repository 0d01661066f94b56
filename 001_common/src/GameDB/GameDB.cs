using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using GDS_ClientDefine;

namespace common
{
	// Hands GameDB the text of the game data file.
	public interface igamedb_loader
	{
		string load();
	}

	public interface igamedb_table
	{
		void load(JToken rows);
	}

	// One table of the game data: its rows by ID, in file order.
	public class gamedb_table<T> : igamedb_table where T : GDS_Row
	{
		public Dictionary<int, T> DataList = new Dictionary<int, T>();

		public void load(JToken rows)
		{
			// Cleared first so a second load replaces the rows instead of adding to them. Null
			// rows, as clear() passes, leave the table empty.
			DataList.Clear();
			if (rows != null)
				foreach (T row in rows.ToObject<List<T>>())
					DataList.Add(row.ID, row);
		}

		public T find(int id)
		{
			T row;
			DataList.TryGetValue(id, out row);
			// No row with the id gives the type's default.
			return row;
		}

		public List<T> where(Func<T, bool> match)
		{
			// Scans every row. The FirstOrDefault callers below take the first match in
			// enumeration order, so a repeated name or key there picks one row without notice.
			return DataList.Values.Where(match).ToList();
		}
	}

	/// <summary>
	/// The game data. The file is one JSON object: each DB_ table's rows as an array under the table's name
	/// without "DB_", and the named constants as an object under "Constance".
	/// </summary>
	public class GameDB
	{
		public static GameDB instance { get { return util.singleton<GameDB>.instance; } }

		public bool initialized { get; private set; }

		/// <summary>
		/// Field names decide the file keys through reflection in initialize, so renaming a field
		/// changes the key it reads.
		/// </summary>
		public gamedb_table<GDS_StarCard> DB_StarCard = new gamedb_table<GDS_StarCard>();
		public gamedb_table<GDS_StarCardSkill> DB_StarCardSkill = new gamedb_table<GDS_StarCardSkill>();
		public gamedb_table<GDS_StarCardAbility> DB_StarCardAbility = new gamedb_table<GDS_StarCardAbility>();
		public gamedb_table<GDS_StarCardEvolve> DB_StarCardEvolve = new gamedb_table<GDS_StarCardEvolve>();
		public gamedb_table<GDS_StarCardUpgrade> DB_StarCardUpgrade = new gamedb_table<GDS_StarCardUpgrade>();
		public gamedb_table<GDS_StarCardBack> DB_StarCardBack = new gamedb_table<GDS_StarCardBack>();
		public gamedb_table<GDS_StarGroup> DB_StarGroup = new gamedb_table<GDS_StarGroup>();
		public gamedb_table<GDS_SetBuff> DB_SetBuff = new gamedb_table<GDS_SetBuff>();
		public gamedb_table<GDS_SMCard> DB_SMCard = new gamedb_table<GDS_SMCard>();
		public gamedb_table<GDS_SMCardSkill> DB_SMCardSkill = new gamedb_table<GDS_SMCardSkill>();
		public gamedb_table<GDS_Character> DB_Character = new gamedb_table<GDS_Character>();
		public gamedb_table<GDS_CharacterAbility> DB_CharacterAbility = new gamedb_table<GDS_CharacterAbility>();
		public gamedb_table<GDS_CharacterAni> DB_CharacterAni = new gamedb_table<GDS_CharacterAni>();
		public gamedb_table<GDS_CharacterItem> DB_CharacterItem = new gamedb_table<GDS_CharacterItem>();
		public gamedb_table<GDS_Dice> DB_Dice = new gamedb_table<GDS_Dice>();
		public gamedb_table<GDS_DiceUpgradePrice> DB_DiceUpgradePrice = new gamedb_table<GDS_DiceUpgradePrice>();
		public gamedb_table<GDS_DualPrice> DB_DualPrice = new gamedb_table<GDS_DualPrice>();
		public gamedb_table<GDS_Shop> DB_Shop = new gamedb_table<GDS_Shop>();
		public gamedb_table<GDS_GachaList> DB_GachaList = new gamedb_table<GDS_GachaList>();
		public gamedb_table<GDS_GachaRandomList> DB_GachaRandomList = new gamedb_table<GDS_GachaRandomList>();
		public gamedb_table<GDS_Mission> DB_Mission = new gamedb_table<GDS_Mission>();
		public gamedb_table<GDS_Office> DB_Office = new gamedb_table<GDS_Office>();
		public gamedb_table<GDS_CollectionList> DB_CollectionList = new gamedb_table<GDS_CollectionList>();
		public gamedb_table<GDS_Collection> DB_Collection = new gamedb_table<GDS_Collection>();
		public gamedb_table<GDS_UserGrade> DB_UserGrade = new gamedb_table<GDS_UserGrade>();
		public gamedb_table<GDS_RankingReward> DB_RankingReward = new gamedb_table<GDS_RankingReward>();
		/// <summary>
		/// This table reads the key "Attendance", taken from the field name, not from the row
		/// type's spelling.
		/// </summary>
		public gamedb_table<GDS_Attendence> DB_Attendance = new gamedb_table<GDS_Attendence>();
		public gamedb_table<GDS_Country> DB_Country = new gamedb_table<GDS_Country>();
		public gamedb_table<GDS_Guide> DB_Guide = new gamedb_table<GDS_Guide>();
		public gamedb_table<GDS_GameInfo> DB_GameInfo = new gamedb_table<GDS_GameInfo>();
		public gamedb_table<GDS_PlayerBuff> DB_PlayerBuff = new gamedb_table<GDS_PlayerBuff>();
		public gamedb_table<GDS_BlockBuff> DB_BlockBuff = new gamedb_table<GDS_BlockBuff>();
		public gamedb_table<GDS_Block> DB_Block = new gamedb_table<GDS_Block>();
		public gamedb_table<GDS_AccountExp> DB_AccountExp = new gamedb_table<GDS_AccountExp>();

		Dictionary<string, int> m_constance = new Dictionary<string, int>();

		#region initialize
		public void initialize(igamedb_loader loader)
		{
			JObject root = JObject.Parse(loader.load());
			// GetFields() with no arguments returns only public fields, so a table must be a
			// public field named "DB_" plus its file key. For example, DB_StarCard reads
			// "StarCard". Every such field must implement igamedb_table or the cast throws. A key
			// missing from the file leaves that table empty instead of failing.
			foreach (FieldInfo field in GetType().GetFields())
				if (field.Name.StartsWith("DB_"))
					((igamedb_table)field.GetValue(this)).load(root[field.Name.Substring(3)]);
			// A file without "Constance" gives an empty map, not null. Each value must convert to
			// int or this throws.
			m_constance = root["Constance"]?.ToObject<Dictionary<string, int>>() ?? new Dictionary<string, int>();
			// Set last. If parsing or any table throws, initialized stays false, though tables
			// loaded before the failure already hold the new rows.
			initialized = true;
		}

		// Drops the data, so the next lobby start loads it again.
		public void clear()
		{
			foreach (FieldInfo field in GetType().GetFields())
				if (field.Name.StartsWith("DB_"))
					((igamedb_table)field.GetValue(this)).load(null);
			m_constance.Clear();
			initialized = false;
		}

		public int FindConstance(string key)
		{
			int value;
			// A missing key logs and returns 0, so a caller can't tell it from a constant whose
			// value is 0.
			if (!m_constance.TryGetValue(key, out value))
				log.error("GameDB: no constance '{0}'", key);
			return value;
		}
		#endregion

		#region star card
		public GDS_StarCard FindStarCard(int id) { return DB_StarCard.find(id); }
		public GDS_StarCardAbility FindStarCardAbility(int id) { return DB_StarCardAbility.find(id); }
		public GDS_StarCardBack FindStarCardBack(int id) { return DB_StarCardBack.find(id); }
		public GDS_SetBuff FindSetEffect(int id) { return DB_SetBuff.find(id); }
		public GDS_SetBuff FindSetEffect_FromBuffName(string name) { return DB_SetBuff.where(x => x.InName == name).FirstOrDefault(); }
		/// <summary>
		/// These GetAll methods replace the caller's list with a new one; the list passed in is
		/// neither filled nor changed.
		/// </summary>
		public void GetAllSetEffect(ref List<GDS_SetBuff> list) { list = DB_SetBuff.DataList.Values.ToList(); }
		public void GetAllStarCard(ref List<GDS_StarCard> list) { list = DB_StarCard.DataList.Values.ToList(); }

		public GDS_StarGroup FindStarGroup(GDE_StarGroup group)
		{
			return DB_StarGroup.where(x => x.Group == group).FirstOrDefault();
		}

		public void GetAllStarCardIDs(GDE_StarCardType type, ref List<int> ids)
		{
			ids = DB_StarCard.where(x => x.CardType == type).Select(x => x.ID).ToList();
		}

		public void GetAllTutorialBlackCardIDs(ref List<int> ids)
		{
			ids = DB_StarCard.where(x => x.Tutorial && x.CardType == GDE_StarCardType.BLACK).Select(x => x.ID).ToList();
		}

		// The evolve steps of one EvolveID, or null when it has none.
		public List<GDS_StarCardEvolve> FindStarCardEvolve(int evolve_id)
		{
			return null_if_empty(DB_StarCardEvolve.where(x => x.EvolveID == evolve_id));
		}

		public GDS_StarCardUpgrade FindStarCardUpgrade(int upgrade_id, GDE_StarCardGrade grade)
		{
			return DB_StarCardUpgrade.where(x => x.UpgradeID == upgrade_id && x.Grade == grade).FirstOrDefault();
		}

		public GDS_StarCardSkill FindStarCardSkill_Main(int skill_id)
		{
			return DB_StarCardSkill.where(x => x.SkillID == skill_id).FirstOrDefault();
		}

		public GDS_StarCardSkill FindStarCardSkill_UIMain(int skill_id)
		{
			// Falls back to the skill's first row when none of its rows is marked UIMain.
			return DB_StarCardSkill.where(x => x.SkillID == skill_id && x.UIMain).FirstOrDefault() ?? FindStarCardSkill_Main(skill_id);
		}

		public GDS_StarCardSkill FindStarCardSkill(int skill_id, GDE_SCSK_TriggerType trigger)
		{
			return DB_StarCardSkill.where(x => x.SkillID == skill_id && x.TriggerType == trigger).FirstOrDefault();
		}

		public GDS_StarCardSkill FindStarCardSkill_FromSkillName(string name) { return DB_StarCardSkill.where(x => x.Name == name).FirstOrDefault(); }
		public GDS_SMCard FindSMCard(int id) { return DB_SMCard.find(id); }
		public void GetAllSMCard(ref List<GDS_SMCard> list) { list = DB_SMCard.DataList.Values.ToList(); }
		public GDS_SMCardSkill FindSMCardSkill(int id) { return DB_SMCardSkill.find(id); }
		public GDS_SMCardSkill FindSMCardSkill_FromSkillName(string name) { return DB_SMCardSkill.where(x => x.Name == name).FirstOrDefault(); }
		#endregion

		#region character, dice, item
		public GDS_Character FindCharacter(int id) { return DB_Character.find(id); }
		public void GetAllCharacter(ref List<GDS_Character> list) { list = DB_Character.DataList.Values.ToList(); }
		public GDS_CharacterAbility FindCharacterAbility(int id) { return DB_CharacterAbility.find(id); }
		public GDS_CharacterAni FindCharacterAni(int id) { return DB_CharacterAni.find(id); }
		public List<GDS_CharacterAni> GetCharacterAniList(int character_id) { return DB_CharacterAni.where(x => x.CharacterID == character_id); }
		public GDS_Dice FindDice(int id) { return DB_Dice.find(id); }
		public void GetAllDice(ref List<GDS_Dice> list) { list = DB_Dice.DataList.Values.ToList(); }

		public GDS_DiceUpgradePrice FindDiceUpgradePrice(int upgrade_price_id, int level)
		{
			return DB_DiceUpgradePrice.where(x => x.GroupID == upgrade_price_id && x.Level == level).FirstOrDefault();
		}

		// The currencies a DUAL price offers, or null when the key has none.
		public List<GDS_DualPrice> FindDualPriceList(int dual_price_id)
		{
			return null_if_empty(DB_DualPrice.where(x => x.GroupID == dual_price_id));
		}

		public GDS_CharacterItem FindCharacterItem(int id) { return DB_CharacterItem.find(id); }

		public GDS_CharacterItem FindItem(int group_id, GDE_ItemGrade grade)
		{
			return DB_CharacterItem.where(x => x.GroupID == group_id && x.Grade == grade).FirstOrDefault();
		}

		public GDS_CharacterItem FindItem_FromItemName(string name) { return DB_CharacterItem.where(x => x.InName == name).FirstOrDefault(); }
		#endregion

		#region shop, world tour
		public GDS_Shop FindShop(int id) { return DB_Shop.find(id); }
		public GDS_GachaList FindGachaInfo(int id) { return DB_GachaList.find(id); }
		public List<GDS_GachaRandomList> FindGachaRandomList(int random_list_id) { return DB_GachaRandomList.where(x => x.RandomListID == random_list_id); }
		public GDS_Office FindOffice(int id) { return DB_Office.find(id); }
		public void GetAllOffice(ref List<GDS_Office> list) { list = DB_Office.DataList.Values.ToList(); }
		public GDS_Mission GetMissionByID(int id) { return DB_Mission.find(id); }
		public GDS_Attendence FindAttendance(int day) { return DB_Attendance.find(day); }
		public GDS_Country FindCountry(int mcc) { return DB_Country.find(mcc); }
		public GDS_GameInfo FindGameInfo(int id) { return DB_GameInfo.find(id); }
		public GDS_PlayerBuff FindPlayerBuff(int id) { return DB_PlayerBuff.find(id); }
		public GDS_PlayerBuff FindPlayerBuff_FromBuffName(string name) { return DB_PlayerBuff.where(x => x.Name == name).FirstOrDefault(); }
		public GDS_BlockBuff FindBlockBuff_FromBuffName(string name) { return DB_BlockBuff.where(x => x.Name == name).FirstOrDefault(); }
		public GDS_Block FindBlock(int block_id) { return DB_Block.find(block_id); }
		public List<GDS_CollectionList> GetCollectionList() { return DB_CollectionList.DataList.Values.ToList(); }
		public GDS_Collection FindCollection(int group_id) { return DB_Collection.find(group_id); }

		// The star cards of one collection group, or null when the group has none.
		public List<GDS_CollectionList> FindCollection_GroupList(int group_id)
		{
			return null_if_empty(DB_CollectionList.where(x => x.GroupID == group_id));
		}

		public GDS_CollectionList FindCollection_Group(int group_id)
		{
			return DB_CollectionList.where(x => x.GroupID == group_id).FirstOrDefault();
		}

		// The rewards of every row whose rank range holds the rank.
		public List<GDS_RankingReward> GetRankingReward(int rank)
		{
			// Overlapping ranges all match. No match gives an empty list, not null.
			return DB_RankingReward.where(x => x.MinRank <= rank && rank <= x.MaxRank);
		}

		public GDS_UserGrade FindUserGrade(GDE_UserGrade grade)
		{
			return DB_UserGrade.where(x => x.UserGrade == grade).FirstOrDefault();
		}

		// The highest grade whose MinPoly the poly reaches.
		public GDS_UserGrade FindUserGrase(long poly)
		{
			// Example: with MinPoly 0, 1000 and 5000, a poly of 3000 gives the 1000 row. A poly
			// below every MinPoly gives null.
			return DB_UserGrade.where(x => x.MinPoly <= poly).OrderBy(x => x.MinPoly).LastOrDefault();
		}
		#endregion

		#region account level
		// Level lv spans from GetAccountExp_Min(lv) up to, not including, GetAccountExp_Max(lv); level 0 ends at 0.
		public int GetAccountExp_Max(int lv)
		{
			GDS_AccountExp row = DB_AccountExp.find(lv);
			// A level with no row counts as 0.
			return (row != null) ? row.Exp_Max : 0;
		}

		public int GetAccountExp_Min(int lv)
		{
			return GetAccountExp_Max(lv - 1);
		}

		public int GetAccountMaxLevel()
		{
			// Counts rows, so it is the top level only while the IDs run 1 to N without gaps.
			return DB_AccountExp.DataList.Count;
		}

		public int CalculateAccountLv(int exp)
		{
			int max = GetAccountMaxLevel();
			int lv = 1;
			// Example: with Exp_Max 100, 250 and 500 for levels 1 to 3, exp 99 is level 1, exp 100
			// is level 2, and exp 600 stops at level 3. An empty table still returns 1.
			while (lv < max && exp >= GetAccountExp_Max(lv))
				++lv;
			return lv;
		}

		// Each level's Exp_Max, level 1 first.
		public void GetAccountExpTable(ref List<int> table)
		{
			// Sorted by ID, so index i holds level i+1 only when the IDs run from 1 without gaps.
			table = DB_AccountExp.DataList.Values.OrderBy(x => x.ID).Select(x => x.Exp_Max).ToList();
		}
		#endregion

		static List<T> null_if_empty<T>(List<T> list)
		{
			// Callers get null, never an empty list, so they test for null rather than Count.
			return (list.Count > 0) ? list : null;
		}
	}
}
