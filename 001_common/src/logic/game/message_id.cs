namespace common.logic.game
{
	/// <summary>
	/// Members without explicit values count up from NONE = 0, so inserting or reordering shifts
	/// every later value sent over the wire.
	/// </summary>
	public enum WhyMove : int
	{
		NONE = 0,
		ROLLING_DICE,
		SMCARD,
		AIRPLANE,
		OVER_DICE_DOUBLE_MAX,
		GIVE_WORLD_TOUR_BONUS,
		ERROR,
		STARCARD_SKILL,
		SMCARD_SKILL,
		ITEM_SKILL,
	}

	/// <summary>
	/// HOTLINE, KNOCKBACK and PULLPLAYER jump straight to the landing block and skip the blocks in
	/// between.
	/// </summary>
	public enum WhyTeleport : int//본한텔레포트
	{
		NONE = 0,
		HOTLINE,		//핫라인 - 목표보단 가깝고 중간은 건너뛰어 이동
		KNOCKBACK,		//넉백	- 목표보단 멀고 중간은 건너뛰어 이동
		PULLPLAYER,		//당기기- 목표와 바로 옆인지점으로이동

		SKILL_KNOCKBACK = KNOCKBACK,
	}

	/// <summary>
	/// Implicit values follow declaration order, so new IDs belong at the end of their group to
	/// keep existing numbers stable.
	/// </summary>
	public enum SystemMessageID
	{
		NONE = 0,

		CANT_HOST_NOT_ENOUGH_MONEY,
		CANT_HOST_NO_STARCARD,

		CANT_TAKEOVER_NOT_ENOUGH_MONEY,
		CANT_TAKEOVER_NO_STARCARD,
		CANT_TAKEOVER_BUFF_GHOSTCITY,
		CANT_TAKEOVER_BUFF_DISTURBTAKEOVER,
		CANT_TAKEOVER_SKILL_TRIGGER,

		CANT_UPGRADE_NOT_ENOUGH_MONEY,
		CANT_UPGRADE_NOT_ENOUGH_WORDLTOURCOUNT,

		CANT_BUILD_RESORT_NOT_ENOUGH_MONEY,

		ADMISSION_ZERO_BUFF_BLACKOUT,
		ADMISSION_ZERO_GHOSTCITY,
		ADMISSION_ZERO_BLOCK_BUFF_ADMISSION_FREE,

		GOTO_STUDIO_TRIPLE_DOUBLE,
		GOTO_STUDIO_BELOW_6,

		FAILED_ESCAPE_STUDIO,

		NOTIFY_ARRIVE_TAX_BANK,
		NOTIFY_ARRIVE_TAX_BANK_BUT_NOMONEY,
		NOTIFY_TAX_ZERO,

		NOTIFY_ARRIVE_STUDIO,
		NOTIFY_ARRIVE_AIRPLANE,

		NOTIFY_ARRIVE_STARTPOS_NO_UPGRADE_TARGET,

		NOTIFY_ARRIVE_AWARD_NO_CONCERTHALL,
		NOTIFY_ARRIVE_GLOBAL_TV_NO_CONCERTHALL,

		TURNOVER,
		TIMEOVER,

		SKILL_CANT_ROLL_DICE,

		SKILL_VETERAN_DISPOSAL,

		SKILL_ROBBER_FAIL_TAKEOVER_NO_BLOCK,
		SKILL_ROBBER_FAIL_TAKEOVER_NO_CARD,

		SKILL_NO_TARGET_PLAYER,
		SKILL_NO_TARGET_BLOCK,

		SKILL_CANT_NOT_EXCHANGE_CONCERTHALL,
		SKILL_CANT_NOT_TRANSFER_CONCERTHALL,

		SKILL_IGNORED_BY_TRIGGERRATE,

		/// <summary>
		/// BEGIN_PLAYER_TOOLTIP and END_PLAYER_TOOLTIP bracket the tooltip IDs, so a range check
		/// picks up any tooltip added between them.
		/// </summary>
		BEGIN_PLAYER_TOOLTIP,
		TOOLTIP_DOUBLEROLLING,
		TOOLTIP_ADDSTARCARD,
		END_PLAYER_TOOLTIP,
	}


	public enum WhyCantBuild : int
	{
		NONE = 0,
		CAN_NOT_BUILD_SMNATION_DIRECT,
		CAN_NOT_BUILD_CONCERT_DIRECT,
		NOT_WORLDTOUR_COUNT,
		NOT_ENOUGH_MONEY,
		GHOSTCITY,
		// Reviving a ghost city at a grade above the one it had.
		ConcertHall_Revive_IsOverGrade,

		None = NONE,
	}

	public enum WhyCantTakeover : int
	{
		NONE = 0,
		RENNERA,
		NO_STARCARD,
		NOT_ENOUGH_MONEY,
		BUFF_GHOSTCITY,
		BUFF_DISTURBTAKEOVER_PLAYER,
	}

	public enum WhyCanNotLoanMoney : int
	{
		NONE = 0,
		USE_ONCE,
		NO_POLY,
	}

	/// <summary>
	/// Tells the player why a gold amount changed; values are implicit, so append new reasons at
	/// the end.
	/// </summary>
	public enum WhatMoney : int // P2U: 유저(플레이어)메시지 황금 출력 이유
	{
		NONE = 0,
		START_MONEY,
		BONUS,
		LOAN,
		TAX,
		TAX_BANK,
		ADMISSION_CONCERT,
		ADMISSION_RESORT,
		ESCAPE,
		HOST_CONCERTHALL,
		UPGRADE_CONCERTHALL,
		TAKEOVER_CONCERTHALL,
		DISPOSAL_CONCERTHALL,
		TAKEOVER_AND_UPGRADE_CONCERTHALL,
		BUILD_RESORT,
		DISPOSAL_RESORT,
		MINIGAME_REWARD,
		MINIGAME_BONUS,
		LOTTERY_SKILL,
		EXTRAGOLD_SKILL,
		STEALGOLD_SKILL,
		PICKPOCKET_SKILL,
		TAXEVASION_SKILL,

		// The names the client reads these reasons by.
		GIVE_MONEY_START = START_MONEY,
		INCENTIVE = BONUS,
		TAKE_MONEY_TAX = TAX,
		GIVE_MONEY_TAXBANK = TAX_BANK,
		GIVE_MONEY_RESORT_DISPOSAL = DISPOSAL_RESORT,
	}

	/// <summary>
	/// Asks the player to pick a block; the _SECOND entries are for a skill's second target.
	/// </summary>
	public enum WhySelectBlock : int // P2S: 유저가 블락을 선택해야할때 설문지
	{
		NONE = 0,
		AWARD_HOLD,
		AIRPLANE_MOVE,
		UPGRADE_CONCERTHALL,
		SKILL_TARGET_STARCARD,
		SKILL_TARGET_STARCARD_SECOND,
		SKILL_TARGET_SMCARD,
		SKILL_TARGET_SMCARD_SECOND,
		// A skill's target block, by whose block it is and whether the skill helps or harms it.
		SEL_TARGET_MYSELF_PLUS,
		SEL_TARGET_MYSELF_MINUS,
		SEL_TARGET_OPPONENT_PLUS,
		SEL_TARGET_OPPONENT_MINUS,

		SETPOS_AWARD = AWARD_HOLD,
		POS_AIRPLANE_FIXED = AIRPLANE_MOVE,
		UPGRADE_BUILDING = UPGRADE_CONCERTHALL,
	}

	public enum WhySelectPlayer : int // P2S: 유저가 플레이어를 선택해야할때 설문지
	{
		NONE = 0,
		SKILL_TARGET_STARCARD,
		SKILL_TARGET_STARCARD_SECOND,
		SKILL_TARGET_SMCARD,
		SKILL_TARGET_SMCARD_SECOND,

		STARCARD_1_TARGET = SKILL_TARGET_STARCARD,
		STARCARD_2_TARGET = SKILL_TARGET_STARCARD_SECOND,
		SMCARD_1_TARGET = SKILL_TARGET_SMCARD,
		SMCARD_2_TARGET = SKILL_TARGET_SMCARD_SECOND,
	}

	public enum WarningType : int
	{
		NONE = 0,
		MONOPOLY_RESORT,
		MONOPOLY_CONCERT,
		DOME_6,

		RESORT = MONOPOLY_RESORT,
		MONOPOLY = MONOPOLY_CONCERT,
		DOME = DOME_6,
	}

/*
*  선택했던 동의 & 거부
*/
	public enum UserSelectionID : int // P2U: 유저가 선택한 이유
	{
		NONE = 0,
		NO,
		YES,

		ESCAPE_WAY_DICE_DOUBLE,
		ESCAPE_WAY_PAY,

		PAYMENT_METHOD_LOAN,
		PAYMENT_METHOD_DISPOSAL,
		PAYMENT_METHOD_BANKRUPTCY,

		/// <summary>
		/// Pinned at 1000 so that values added above it cannot collide with it.
		/// </summary>
		AUTO_SELECT_PLAYER_ORDER_CARD = 1000,

		// The names the action windows answer by.
		Cancel = NO,
		CANCEL = NO,
		Confirm = YES,
		USE = YES,
		UPGRADE = YES,
		TAKEOVER = YES,
		DIRECTION_ESCAPE_STUDIO_DICE_DOUBLE = ESCAPE_WAY_DICE_DOUBLE,
		DIRECTION_ESCAPE_STUDIO_PAYMENT = ESCAPE_WAY_PAY,
	}
}
