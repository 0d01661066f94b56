// Chapter 1: the board, the order cards, the dice, hosting a concert hall and its admission, the world tour.

public class TutorialStep_Ch1_Step01 : TutorialStep_ReadyGame
{
}

public class TutorialStep_Ch1_Step02 : TutorialStep_Talk
{
	public TutorialStep_Ch1_Step02() : base("TUTORIAL_CH1_WELCOME")
	{
	}
}

public class TutorialStep_Ch1_Step03 : TutorialStep_SelectOrder
{
}

public class TutorialStep_Ch1_Step04 : TutorialStep_StartGame
{
}

public class TutorialStep_Ch1_Step05 : TutorialStep_Talk
{
	public TutorialStep_Ch1_Step05() : base("TUTORIAL_CH1_ROLL_DICE")
	{
	}
}

public class TutorialStep_Ch1_Step06 : TutorialStep_TurnStart
{
	/// <summary>
	/// Turn starts followed by RollDice pass true. The one followed by RollDice_AI, in Step11,
	/// passes false.
	/// </summary>
	public TutorialStep_Ch1_Step06() : base(true, 1)
	{
	}
}

public class TutorialStep_Ch1_Step07 : TutorialStep_RollDice
{
	/// <summary>
	/// The arguments are constants, so every run of this throw is the same.
	/// </summary>
	public TutorialStep_Ch1_Step07() : base(3, 1)
	{
	}
}

public class TutorialStep_Ch1_Step08 : TutorialStep_Talk
{
	public TutorialStep_Ch1_Step08() : base("TUTORIAL_CH1_CONCERTHALL")
	{
	}
}

public class TutorialStep_Ch1_Step09 : TutorialStep_HostConcertHall
{
}

public class TutorialStep_Ch1_Step10 : TutorialStep_Talk
{
	public TutorialStep_Ch1_Step10() : base("TUTORIAL_CH1_RIVAL_TURN")
	{
	}
}

public class TutorialStep_Ch1_Step11 : TutorialStep_TurnStart
{
	/// <summary>
	/// The second argument goes 1, 1, 2 over Step06, Step11 and Step15.
	/// </summary>
	public TutorialStep_Ch1_Step11() : base(false, 1)
	{
	}
}

public class TutorialStep_Ch1_Step12 : TutorialStep_RollDice_AI
{
	public TutorialStep_Ch1_Step12() : base(2, 2)
	{
	}
}

public class TutorialStep_Ch1_Step13 : TutorialStep_PayAdmission
{
	/// <summary>
	/// Sits between the AI throw of Step12 and the admission talk of Step14. Moving it changes what
	/// that talk follows.
	/// </summary>
	public TutorialStep_Ch1_Step13() : base(false)
	{
	}
}

public class TutorialStep_Ch1_Step14 : TutorialStep_Talk
{
	public TutorialStep_Ch1_Step14() : base("TUTORIAL_CH1_ADMISSION")
	{
	}
}

public class TutorialStep_Ch1_Step15 : TutorialStep_TurnStart
{
	public TutorialStep_Ch1_Step15() : base(true, 2)
	{
	}
}

public class TutorialStep_Ch1_Step16 : TutorialStep_RollDice
{
	public TutorialStep_Ch1_Step16() : base(5, 3)
	{
	}
}

public class TutorialStep_Ch1_Step17 : TutorialStep_EndGame
{
}

public class TutorialStep_Ch1_Step18 : TutorialStep_ChapterComplete
{
}
