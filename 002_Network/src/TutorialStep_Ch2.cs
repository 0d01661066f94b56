// Chapter 2: resorts and the tax office.

public class TutorialStep_Ch2_Step01 : TutorialStep_ReadyGame
{
}

public class TutorialStep_Ch2_Step02 : TutorialStep_SelectOrder
{
}

public class TutorialStep_Ch2_Step03 : TutorialStep_StartGame
{
}

public class TutorialStep_Ch2_Step04 : TutorialStep_Talk
{
	public TutorialStep_Ch2_Step04() : base("TUTORIAL_CH2_RESORT")
	{
	}
}

public class TutorialStep_Ch2_Step05 : TutorialStep_TurnStart
{
	public TutorialStep_Ch2_Step05() : base(true, 1)
	{
	}
}

public class TutorialStep_Ch2_Step06 : TutorialStep_RollDice
{
	public TutorialStep_Ch2_Step06() : base(4, 2)
	{
	}
}

public class TutorialStep_Ch2_Step07 : TutorialStep_BuildResort
{
}

public class TutorialStep_Ch2_Step08 : TutorialStep_TurnStart
{
	/// <summary>
	/// False, as before every RollDice_AI step; the throw in Step06 follows a true turn start in
	/// Step05.
	/// </summary>
	public TutorialStep_Ch2_Step08() : base(false, 1)
	{
	}
}

public class TutorialStep_Ch2_Step09 : TutorialStep_RollDice_AI
{
	public TutorialStep_Ch2_Step09() : base(6, 5)
	{
	}
}

/// <summary>
/// Follows the AI throw of Step09 directly and takes false, like chapter 1's PayAdmission step.
/// </summary>
public class TutorialStep_Ch2_Step10 : TutorialStep_PayTax
{
	public TutorialStep_Ch2_Step10() : base(false)
	{
	}
}

public class TutorialStep_Ch2_Step11 : TutorialStep_EndGame
{
}

public class TutorialStep_Ch2_Step12 : TutorialStep_ChapterComplete
{
}
