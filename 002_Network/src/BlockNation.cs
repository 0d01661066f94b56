using common.logic.game;
using common.dto.game;

/// <summary>
/// A concert hall square. Its prices follow the board's money formulas from the block's base
/// construct price; a grade costs that many times the base.
/// </summary>
public class BlockNation : BlockBase
{
	public GDE_ConcertHallGrade CH_Grade
	{
		get { return (Status == null) ? GDE_ConcertHallGrade.None : Status.current_grade; }
	}

	public long CalMoney_HostPrice_NoDicount(GDE_ConcertHallGrade grade)
	{
		return GetDB().BuildPrice * (int)grade;
	}

	public long CalMoney_HostPrice(long UserID, long StarCardInstID, GDE_ConcertHallGrade grade)
	{
		int discount = 0;
		GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(UserID);
		if (player != null)
			discount = player.GetStarCardOptionPoint(StarCardInstID, GDE_StarCardOption.RECV_CONCERT_DISCOUNT);
		return GameFormula.CalMoney_CH_HostPrice(CalMoney_HostPrice_NoDicount(grade), discount, 0, 0);
	}

	// What one more grade costs on top of what is already built here.
	public long CalMoney_HostPrice_ForBuildingSlot(long UserID, long StarCardInstID, GDE_ConcertHallGrade grade)
	{
		if (grade <= CH_Grade)
			return 0;
		return CalMoney_HostPrice(UserID, StarCardInstID, grade) - CalMoney_HostPrice(UserID, StarCardInstID, CH_Grade);
	}

	public long CalMoney_Admission_If_Host_OR_TakeOver(GDE_ConcertHallGrade grade, long StarCardInstID)
	{
		game_status_block status = Status;
		bool monopoly = status != null && status.is_monopoly;
		return GameFormula.CalMoney_CH_AdmissionPrice(CalMoney_HostPrice_NoDicount(grade), award_count, monopoly, GameFormula.RATE_MONOPOLY_INCREASE, 0f, 0f, 0, 0, 0f, 0f, 0, 0f, 0f, 0, 0, 0, 0, 0, 0);
	}

	// A ghost city is revived at its grade's host price for the player reviving it.
	public long CalMoney_GhostCityPrice(long UserID, long GhostCityOwnerID, long GhostCityStarCardInstID, GDE_ConcertHallGrade grade)
	{
		return CalMoney_HostPrice(UserID, GhostCityStarCardInstID, grade);
	}

	public long CalMoney_GhostCityPrice_ForBuildingSlot(long UserID, long GhostCityOwnerID, long GhostCityStarCardInstID, GDE_ConcertHallGrade grade)
	{
		return CalMoney_HostPrice_ForBuildingSlot(UserID, GhostCityStarCardInstID, grade);
	}

	public long CalMoney_Admission_If_Revive(GDE_ConcertHallGrade grade, long GhostCityOwnerID, long GhostCityStarCardInstID)
	{
		return CalMoney_Admission_If_Host_OR_TakeOver(grade, GhostCityStarCardInstID);
	}

	public long CalMoney_Admission()
	{
		return HasOwner() ? CalMoney_Admission_If_Host_OR_TakeOver(CH_Grade, CH_StarCardInstID) : 0;
	}
}
