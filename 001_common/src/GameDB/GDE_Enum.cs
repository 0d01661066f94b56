// The game data's enums besides the eight in GDE_Define.cs. Values the callers spell two ways are one value.

public enum GDE_RewardType
{
	NONE = 0,
	GOLD = 1, Gold = GOLD, COIN_GOLD = GOLD,
	DIA = 2, Cash = DIA, eRUBY = DIA,
	POLY = 3, Poly = POLY,
	UID_CHARACTER = 4,
	UID_DICE = 5, Dice = UID_DICE,
	UID_STARCARD = 6, STARCARD = UID_STARCARD,
	UID_EQUIP = 7, ITEM = UID_EQUIP,
	UID_STARCARD_BACK = 8,
	UID_USER_ACHIEVE = 9,
	UID_REVISION = 10,
	UID_BOX = 11,
	UID_BOXSET = 12,
	UID_LUCKYBOX = 13,
	UID_LUCKYBOXSET = 14,
	UID_SELECTBOX = 15,
	UID_SELECTBOXSET = 16,
	STAMINA = 17,
	VIPPoint = 18,
	Block = 19,
	Character_Exp = 20,
	Carddeck_Exp = 21,
	Card_ItemBox = 22,
	LOBBY_BGM = 23,
	HAIR = 24,
	Dev_Cash = 25,
	StarCard_N = 26,
	StarCard_R = 27,
	GACHA_LIMIT = 28,
	GACHA_SCOUT = 29,
	GACHA_JCOM = 30,
	GACHA_FRIEND = 31,
	GACHA_EVENT = 32,
}

// Option slots are numbered from 1 (callers cast slot index + 1).
public enum GDE_Option
{
	NONE = 0, STAT_NONE = NONE,
	Option_Money = 1,
	Option_Poly,
	Option_RaceMove,
	Option_RaceMaxMove,
	Option_RollDice,
	Option_ExRollDice,
	Option_PaymentRate,
	Option_PaymentCutRate,
}

public enum GDE_StarCardOption
{
	el_move = 1,
	el_roll_dice,
	cut_race_fate,
	cut_race_rand,
	star_bonus,
	RECV_CONCERT_DISCOUNT,
	ADMISSION_R,
}

public enum GDE_StarCardType
{
	ENUM_STARCARD_TYPE_NORMAL = 1,
	BLACK = 2, Black = BLACK, StarCardType_Black = BLACK,
	SKILL = 3, STARSKILL = SKILL,
	RCARD = 4,
	LAYER = 5,
	BOARD = 6,
}

public enum GDE_SMCardType
{
	NORMAL = 1,
	CEO = 2,
	LUCKY = 3, LUCKEY = LUCKY, FORTUNE = LUCKY,
	UNLUCKY = 4, UNLUCKEY = UNLUCKY, MISFORTUNE = UNLUCKY,
}

// Groups run from 1 to 8; 0 is no group.
public enum GDE_StarGroup
{
	unknown = 0, GROUP_0 = unknown,
	STAR_GROUP_MUTANT = 1,
}

// Values start at 1: the sprite suffix table is read at (int)color - 1.
public enum GDE_TeamColor
{
	RED = 1,
	BLUE = 2,
}

public enum GDE_Gender
{
	MALE = 1,
	FEMALE = 2,
}

// Concert halls are the board's star (land) squares; resorts are its stations.
public enum GDE_BlockType
{
	START_POS = 1,
	TAX,
	GLOBAL_TV_STATION,
	AWARD,
	STUDIO,
	AIRPLANE_PORT,
	CONCERT_HALL, CONCERTHALL = CONCERT_HALL, BT_LAND = CONCERT_HALL, BLOCK_STAR = CONCERT_HALL,
	VACATION_SPOT, VOCATIONALCAMP = VACATION_SPOT, BLOCK_RESORT = VACATION_SPOT, BT_STATION = VACATION_SPOT,
}

public enum GDE_ShopSubCategoryType
{
	UNKNOWN = -1,
	NONE = 0,
	// The store page's currency groups: DICE (the dice's shortfall) is the gold group, STAMINA the dia one.
	GOLD = 1, DICE = GOLD,
	DIA = 2, CASH = DIA, STAMINA = DIA,
	STAR = 3,
	GASA = 4,
	SHOP_ITEM_UNLOCK = 7,
}

public enum GDE_GoodsType
{
	GOLD = 1,
	DIA = 2,
	STARCARD = 3,
}

// The sale badge shown is (int)type - 1; 0 shows none.
public enum GDE_SaleType
{
}

// Tabs are cast straight to the type, so the order is the tab order.
public enum GDE_GuideType
{
	Gameplay = 0,
	RANDOM_CARD = 1,
}

public enum GDE_PlayerBuffType
{
}

public enum GDE_SCSK_TriggerType
{
	TRIG_MOVE_FRIENDLY_CHAR = 1,
	TRIG_MOVE_FRIENDLY_OTHER,
	TRIG_MOVE_ENEMY_CHAR,
	TRIG_MOVE_ENEMY_OTHER,
	TRIG_MOVE_ANY,
}

// The mission window's tabs are cast as index + 1.
public enum GDE_Mission_Category
{
	MISSIONCATEGORY_NONE = 0, Undefined = MISSIONCATEGORY_NONE,
	WEEKLY = 1,
	DAILY = 2, MISSIONCATEGORY_DAILYMISSION = DAILY,
	TUTORIAL = 3,
}

// Missions of any other repeat type (0) count once.
public enum GDE_MissionRepeatType
{
	MISSIONREPEATTYPE_ETERNITY = 1,
}

public enum GDE_MissionType
{
	MISSIONTYPE_USE_SKILLGAUGEPOINT = 1,
	MISSIONTYPE_USE_SKILL,
	MISSIONTYPE_USE_SUPERSPECIALMOVE,
	MISSIONTYPE_HIT_SKILL,
	MISSIONTYPE_HIT_DODGE,
	MISSIONTYPE_SHOOTINGKILL,
	MISSIONTYPE_UTILITYHIT,
	MISSIONTYPE_WIN,
	MISSIONTYPE_KILL,
	MISSIONTYPE_RANKING,
	MISSIONTYPE_BOSSWIN,
	MISSIONTYPE_BOSSHP,
	MISSIONTYPE_COLLECTOR,
	MISSIONTYPE_LEVELUP,
	MISSIONTYPE_DANGERKILL,
	MISSIONTYPE_DANGERWIN,
	MISSIONTYPE_BACKRUSH_HIT,
	MISSIONTYPE_BACKRUSH_COLLECTOR,
	MISSIONTYPE_ROLLINGRUSH_COLLECTOR,
	MISSIONTYPE_ROLLINGRUSH_PIGKILL,
	MISSIONTYPE_ROLLINGRUSH_PIGRESCUE,
	MISSIONTYPE_ROLLINGRUSH_SCORE,
	MISSIONTYPE_GORILLAGOLF_GORILLA_GROUND,
	MISSIONTYPE_GORILLAGOLF_GORILLA_AIR,
	MISSIONTYPE_GORILLAGOLF_GORILLA_ENEMY,
	MISSIONTYPE_GORILLAGOLF_CHARGE,
	MISSIONTYPE_GORILLAGOLF_HITHARD,
	MISSIONTYPE_GORILLAGOLF_HITBUNKER,
	MISSIONTYPE_GORILLAGOLF_HOLEINONE,
	MISSIONTYPE_GORILLAGOLF_BIRDIE,
	MISSIONTYPE_GORILLAGOLF_WIN,
	MISSIONTYPE_GORILLAGOLF_PLAY,
	MISSIONTYPE_GORILLAGOLF_ITEM,
	MISSIONTYPE_GORILLAGOLF_SCORE,
}

// Key classes of the game data editor: its keys as the enum values they name.
public static class GDEItemKeys
{
	public const GDE_RewardType RewardType___GOLD = GDE_RewardType.GOLD;
	public const GDE_RewardType RewardType__DIAMOND = GDE_RewardType.DIA;
}

public static class GDEGuideTypeKeys
{
	public const GDE_GuideType GuideType__RANDOM_CARD = GDE_GuideType.RANDOM_CARD;
}

public static class GDEPriceTypeKeys
{
	public const GDE_PriceType PriceType___NONE = GDE_PriceType.NONE;
}
