// The game data's rows, one class a table; GameDB reads them by ID from the data file.

namespace GDS_ClientDefine
{
	public class GDS_Row
	{
		public int ID;
	}

	public class GDS_StarCard : GDS_Row
	{
		public string Name;
		public string Title;
		public GDE_StarCardType CardType;
		public GDE_StarGroup Group;
		public GDE_Gender Gender;
		public int SkillID;
		public int AbilityID;
		public int EvolveID;
		public int UpgradeID;
		public string ImgName;
		public string Group_Img_Path;
		// Offered as the tutorial's final reward.
		public bool Tutorial;
	}

	public class GDS_StarCardSkill : GDS_Row
	{
		// Rows of one skill share SkillID; the first is its main row, UIMain marks the one the UI shows.
		public int SkillID;
		public bool UIMain;
		public string Name;
		public string SkillIcon;
		public GDE_SCSK_TriggerType TriggerType;
		public int TriggerRate_1, TriggerRate_2, TriggerRate_3, TriggerRate_4, TriggerRate_5, TriggerRate_6, TriggerRate_7;
		public int Param1_1, Param1_2, Param1_3, Param1_4, Param1_5, Param1_6, Param1_7;
		public int Param2;
	}

	// An option's value at the first grade (Base) and at the last (Max).
	public class GDS_StarCardAbility : GDS_Row
	{
		public System.Collections.Generic.Dictionary<GDE_StarCardOption, int> Base, Max;
	}

	// Rows of one EvolveID are the card's evolve steps.
	public class GDS_StarCardEvolve : GDS_Row
	{
		public int EvolveID;
		public int StarCardID;
		public int StackCount;
		public int EvolveGold;
	}

	public class GDS_StarCardUpgrade : GDS_Row
	{
		public int UpgradeID;
		public GDE_StarCardGrade Grade;
		public int UpgradeStack;
		public int UpgradeGold;
	}

	public class GDS_StarCardBack : GDS_Row
	{
		public string InName;
		public string StarCardBack;
		public string BlackCardBack;
		public GDE_PriceType PriceType;
		public int Price;
	}

	public class GDS_StarGroup : GDS_Row
	{
		public GDE_StarGroup Group;
		public string LogoPath;
	}

	// A deck's set effect. With Group GROUP_0 it needs MaleCount male and FemaleCount female cards of CardType;
	// else CardCount cards of CardType in Group (with Title, only cards of that title). Effects of one GroupID
	// exclude each other by SetBuff_Grade.
	public class GDS_SetBuff : GDS_Row
	{
		public string InName;
		public int GroupID;
		public int SetBuff_Grade;
		public GDE_StarGroup Group;
		public GDE_StarCardType CardType;
		public string Title;
		public int CardCount;
		public int MaleCount;
		public int FemaleCount;
		public int Param;
	}

	public class GDS_SMCard : GDS_Row
	{
		public GDE_SMCardType CardType;
		public int SkillID;
	}

	public class GDS_SMCardSkill : GDS_Row
	{
		public string Name;
		public int Param1;
		public int Param2;
	}

	public class GDS_Character : GDS_Row
	{
		public string Name;
		public string ArtistPrefix;
		public string ModelName;
		public string FullbodyImgName;
		public string LobbyIconName;
		public int AbilityID;
		public int ItemSlot;
		// With PriceType DUAL, Price is the key of the character's dual price rows.
		public GDE_PriceType PriceType;
		public int Price;
		public GDE_PriceType VoicePriceType;
		public int VoicePrice;
	}

	// An option's value at the first account level (Base) and at the last (Max).
	public class GDS_CharacterAbility : GDS_Row
	{
		public System.Collections.Generic.Dictionary<GDE_Option, int> Base, Max;
	}

	public class GDS_CharacterAni : GDS_Row
	{
		public int CharacterID;
		public string ArtistVoiceFile;
		public string LocalizeKey;
	}

	// An item kind (GroupID, the ITEM_ID of owned items) has one row a grade.
	public class GDS_CharacterItem : GDS_Row
	{
		public int GroupID;
		public GDE_ItemGrade Grade;
		public string InName;
		public string ItemIcon;
		public int UnlockCost;
		public int EvolvePrice;
		public int SellPrice;
		public int Prob;
		public int Param;
	}

	public class GDS_Dice : GDS_Row
	{
		public string Name;
		public string ArtistPrefix;
		public string ModelName;
		public string IconName;
		public GDE_PriceType PriceType;
		public int Price;
		public int UpgradeMax;
		// The key of the dice's upgrade price rows.
		public int UpgradePrice;
		public GDE_Option Ability_1, Ability_2, Ability_3, Ability_4;
		public int AbilityValBase_1, AbilityValBase_2, AbilityValBase_3, AbilityValBase_4;
		public int AbilityValMax_1, AbilityValMax_2, AbilityValMax_3, AbilityValMax_4;
	}

	public class GDS_DiceUpgradePrice : GDS_Row
	{
		public int GroupID;
		public int Level;
		public int UpgradePrice;
	}

	public class GDS_DualPrice : GDS_Row
	{
		public int GroupID;
		public GDE_PriceType PriceType;
		public int Price;
	}

	public class GDS_Shop : GDS_Row
	{
		public string InName;
		public string Icon;
		public string BillingCode;
		public GDE_ShopSubCategoryType SubCategoryType;
		public GDE_GoodsType GoodsType;
		public int GoodsValue;
		public int GoodsBonusValue;
		public GDE_PriceType PriceType;
		public int Price;
		public float Price_USD;
		public int AccountLimit;
		public GDE_SaleType SaleType;
		public bool Disable;
	}

	public class GDS_GachaList : GDS_Row
	{
		public GDE_ShopGachaType GachaType;
		public int RandomListID;
		public int Gold_Min;
		public int Gold_Max;
		public int StarCard_Stack;
	}

	public class GDS_GachaRandomList : GDS_Row
	{
		public int RandomListID;
		public GDE_GoodsType GoodsType;
		public int Prob;
		public string LocalKey;
	}

	public class GDS_Mission : GDS_Row
	{
		public string InName;
		public GDE_Mission_Category MissionCategory;
		public GDE_MissionType MissionType;
		public GDE_MissionRepeatType RepeatType;
		public GDE_Mission_Stat StatEnum;
		public int Count;
		public int Appear_ReqMissionID;
		public GDE_RewardType ClearRewardType;
		public int ClearReward;
	}

	public class GDS_Office : GDS_Row
	{
		public int OfficeType;
		public string Office_Img;
		public GDE_PriceType PriceType;
		public int Price;
	}

	// Rows of one GroupID are one collection: the star cards to collect.
	public class GDS_CollectionList : GDS_Row
	{
		public int GroupID;
		public GDE_StarGroup StarGroup;
		public int StarCardID;
	}

	// A collection group's reward, by the group's ID.
	public class GDS_Collection : GDS_Row
	{
		public GDE_RewardType RewardType;
		public int RewardID;
		public int RewardValue;
	}

	public class GDS_UserGrade : GDS_Row
	{
		public GDE_UserGrade UserGrade;
		public long MinPoly;
		public int CraftStardustUseLimit;
		public int FreeGiftID;
		public int WinGiftID;
	}

	public class GDS_RankingReward : GDS_Row
	{
		public int MinRank;
		public int MaxRank;
		public GDE_RewardType RewardType;
		public int RewardValue;
	}

	// ID is the attendance day.
	public class GDS_Attendence : GDS_Row
	{
		public GDE_RewardType RewardType;
		public int RewardCount;
	}

	// ID is the country's MCC.
	public class GDS_Country : GDS_Row
	{
		public string FlagImage;
	}

	public class GDS_Guide : GDS_Row
	{
		public GDE_GuideType GuideType;
		public string IMG_Path;
		public string Localizestr;
	}

	public class GDS_GameInfo : GDS_Row
	{
		public GDE_UserGrade Grade;
		public long ReqPoly;
		public long StartMoney;
		public bool Is_TeamPlay;
		public int Studio_EscapePrice;
	}

	public class GDS_PlayerBuff : GDS_Row
	{
		public string Name;
		public GDE_PlayerBuffType Type;
		public int Duration_1, Duration_2, Duration_3, Duration_4, Duration_5, Duration_6, Duration_7;
		public int Param_1, Param_2, Param_3, Param_4, Param_5, Param_6, Param_7;
	}

	public class GDS_BlockBuff : GDS_Row
	{
		public string Name;
		public int Duration_1, Duration_2, Duration_3, Duration_4, Duration_5, Duration_6, Duration_7;
		public int Param_1, Param_2, Param_3, Param_4, Param_5, Param_6, Param_7;
	}

	// A square of the board; ID is the BlockID the map places.
	public class GDS_Block : GDS_Row
	{
		public string DisplayName;
		public GDE_BlockType BlockType;
		public int MonopolyID;
		public bool IsLeftType;
		public int BlockBaseDepth;
		// The base construct price: a concert hall's grades cost one, two and three times it.
		public long BuildPrice;
	}

	// ID is the level; Exp_Max is the total experience that ends it.
	public class GDS_AccountExp : GDS_Row
	{
		public int Exp_Max;
	}

	public enum GDE_MapObjectType
	{
		CENTER_STAGE_DEFAULT = 1,
		CENTER_STAGE_TAXFREE,
		CENTER_STAGE_MINIGAME,
		PLAYERCARD,
	}
}
