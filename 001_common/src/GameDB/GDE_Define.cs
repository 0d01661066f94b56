// Game-data enums that common names in the global namespace (global::GDE_UserGrade ...). Where the
// callers spell one value two ways, the second spelling is the same value.

public enum GDE_UserGrade
{
	_NONE = 0,
	UG_FREE = 1,
	HG_5 = 5,
}

public enum GDE_StarCardGrade
{
	NONE = 0,

	// The option formula scales a card from Grade_1 (base) to Grade_7 (max): its numbers are fixed.
	Grade_1 = 1,
	Grade_2 = 2,
	Grade_3 = 3,
	Grade_4 = 4,
	Grade_5 = 5,
	Grade_6 = 6,
	Grade_7 = 7,

	GRADE_1 = Grade_1,
	GDE_STARCARD_GRADE_01 = Grade_1,
	Normal_1 = Grade_1,
	BASIC_GRADE = Grade_1,
	N = Grade_1,

	// The card frames pair the grades as C (1, 2), B (3, 4), A (5, 6) and S (7).
	NORMAL = Grade_1,
	BRONZE = Grade_2,
	SILVER = Grade_3,
	GOLD = Grade_4,
	SAPPHIRE = Grade_5,
	RUBY = Grade_6,
	DIAMOND = Grade_7,
	GoldCard = GOLD,

	StarCardGrade_1_B = Grade_1,
	StarCardGrade_2_S = Grade_2,
	StarCardGrade_3_B = Grade_3,
	StarCardGrade_4_S = Grade_4,
	StarCardGrade_5_B = Grade_5,
	StarCardGrade_6_S = Grade_6,
	StarCardGrade_7_S = Grade_7,
	SSR = Grade_7,

	// A black card's options run through the same formula, from Black (base) to BlackMax (max).
	Black = Grade_1,
	BlackMax = Grade_7,
	RARE = Black,
	STAR_GRADE_RARE = Black,
}

// Ordered from the lowest hall to the highest: a ghost city of a grade can be revived up to it.
public enum GDE_ConcertHallGrade
{
	None = 0,
	ONAIR = 1,
	CONCERT = 2,
	SMNATION = 3,

	NONE = None,
	OnAir = ONAIR,
	Concert = CONCERT,
	SMNation = SMNATION,
}

public enum GDE_SkillActionType
{
	NONE = 0,
	APPLY_BUFF_TO_BLOCK,
	APPLY_BUFF_TO_PLAYER,
	APPLY_PASSIVEBUFF_TO_BLOCK,
	BONUS_MONEY,
	DISPOSAL_CONCERT,
	DOWNGRADE_CONCERT,
	EXCHANGE_CONCERT,
	HOTLINE,
	KNOCKBACK,
	MOVE_CONCERT,
	PULLPLAYER,
	REMOVE_ALLTYPE_BUFF_FROM_BLOCK,
	REMOVE_BUFF_FROM_BLOCK,
	REMOVE_DEBUFF_FROM_BLOCK,
	REMOVE_PASSIVE_BUFF_FROM_BLOCK,
	REMOVE_ALLTYPE_BUFF_FROM_PLAYER,
	REMOVE_BUFF_FROM_PLAYER,
	REMOVE_DEBUFF_FROM_PLAYER,
	STEALBLOCK,
	STEALBUFF_CONCERT,
	STEALMONEY,
	TAX_EVASION,
	TRANSFER_CONCERT,
}

// Item grades rise from c to S; callers compare with >= S.
public enum GDE_ItemGrade
{
	c = 0,
	S = 3,
}

public enum GDE_PriceType
{
	NONE = 0,
	GOLD = 1,
	DIA = 2,
	POLY = 3,
	REAL = 4,
	DUAL = 5,
	BATTLE_POINT = 6,

	// Cash is the diamond balance (callers compare it with the account's cash sum).
	DIAMOND = DIA,
	CASH = DIA,
	Cash = DIA,
	POLT = POLY,
	// Real money: the store's own price text is shown and billing is asked.
	REAL_CASH = REAL,
	USD = REAL,
	eUSD = REAL,
	Dev_Cash = REAL,
	GDE_PRICE_TYPE_05 = DUAL,
}

public enum GDE_Mission_Stat
{
	STAT_NONE = 0,
	STAT_USE_SKILLGAUGEPOINT,
	STAT_DAILY_USE_SKILL,
	STAT_MISSION_COUNT_SKILL,
	STAT_DAILY_USE_SUPERSPECIALMOVE,
	STAT_MISSION_COUNT_SUPER,
	STAT_DAILY_HIT_SKILL,
	STAT_MISSION_COUNT_HITSKILL,
	STAT_DAILY_HIT_DODGE,
	STAT_MISSION_COUNT_HITDODGE,
	STAT_KILL_SHOOTING,
	STAT_DAILY_UTILITYHIT,
	STAT_MISSION_COUNT_UTILITY,
	STAT_WIN,
	STAT_KILL_SKILL,
	STAT_RANKING,
	STAT_BOSSWIN_STAGE,
	STAT_BOSSDEAL,
	STAT_COLLECTOR,
	STAT_LEVELUP,
	STAT_DANGER_KILL,
	STAT_DANGER_WIN,
	STAT_BACKRUSH_HIT,
	STAT_BACKRUSH_COLLECTOR,
	STAT_ROLLINGRUSH_COLLECTOR,
	STAT_ROLLINGRUSH_PIGKILL,
	STAT_ROLLINGRUSH_PIGRESCUE,
	STAT_ROLLINGRUSH_SCORE,
	STAT_GORILLAGOLF_GORILLA_GROUND,
	STAT_GORILLAGOLF_GORILLA_AIR,
	STAT_GORILLAGOLF_GORILLA_ENEMY,
	STAT_GORILLAGOLF_CHARGE,
	STAT_GORILLAGOLF_HITHARD,
	STAT_GORILLAGOLF_HITBUNKER,
	STAT_GORILLAGOLF_HOLEINONE,
	STAT_GORILLAGOLF_BIRDIE,
	STAT_GORILLAGOLF_WIN,
	STAT_GORILLAGOLF_PLAY,
	STAT_GORILLAGOLF_ITEM,
	STAT_GORILLAGOLF_SCORE,
}

// No caller names a gacha type; the account's gacha list carries them as numbers.
public enum GDE_ShopGachaType
{
}
