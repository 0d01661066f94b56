// Chapter 3: the award and the concert hall that holds it.

public class TutorialStep_Ch3_Step01 : TutorialStep_ReadyGame
{
}

public class TutorialStep_Ch3_Step02 : TutorialStep_SelectOrder
{
}

public class TutorialStep_Ch3_Step03 : TutorialStep_StartGame
{
}

public class TutorialStep_Ch3_Step04 : TutorialStep_Talk
{
	public TutorialStep_Ch3_Step04() : base("TUTORIAL_CH3_AWARD")
	{
	}
}

public class TutorialStep_Ch3_Step05 : TutorialStep_TurnStart
{
	/// <summary>
	/// True here because a RollDice step follows, as with Step10.
	/// </summary>
	public TutorialStep_Ch3_Step05() : base(true, 1)
	{
	}
}

public class TutorialStep_Ch3_Step06 : TutorialStep_RollDice
{
	public TutorialStep_Ch3_Step06() : base(1, 1)
	{
	}
}

public class TutorialStep_Ch3_Step07 : TutorialStep_HostConcertHall
{
}

public class TutorialStep_Ch3_Step08 : TutorialStep_TurnStart
{
	public TutorialStep_Ch3_Step08() : base(false, 1)
	{
	}
}

public class TutorialStep_Ch3_Step09 : TutorialStep_RollDice_AI
{
	/// <summary>
	/// The two AI steps in the chapters take constant arguments too, so the rival's move repeats on
	/// every run.
	/// </summary>
	public TutorialStep_Ch3_Step09() : base(3, 4)
	{
	}
}

public class TutorialStep_Ch3_Step10 : TutorialStep_TurnStart
{
	/// <summary>
	/// The second argument rises from Step05's 1 to 2 after the rival's turn.
	/// </summary>
	public TutorialStep_Ch3_Step10() : base(true, 2)
	{
	}
}

public class TutorialStep_Ch3_Step11 : TutorialStep_RollDice
{
	public TutorialStep_Ch3_Step11() : base(2, 3)
	{
	}
}

public class TutorialStep_Ch3_Step12 : TutorialStep_Talk
{
	public TutorialStep_Ch3_Step12() : base("TUTORIAL_CH3_HOLD_AWARD")
	{
	}
}

/// <summary>
/// Must stay between the HOLD_AWARD talk and the AWARD_ADMISSION talk that explain it.
/// </summary>
public class TutorialStep_Ch3_Step13 : TutorialStep_OpenAward
{
}

public class TutorialStep_Ch3_Step14 : TutorialStep_Talk
{
	public TutorialStep_Ch3_Step14() : base("TUTORIAL_CH3_AWARD_ADMISSION")
	{
	}
}

public class TutorialStep_Ch3_Step15 : TutorialStep_EndGame
{
}

public class TutorialStep_Ch3_Step16 : TutorialStep_ChapterComplete
{
}
