/// <summary>
/// The round a minigame's round window shows: one against each defender in turn.
/// </summary>
public enum MiniGame_ProgressRound
{
	ROUND_1,
	ROUND_2,
}

/// <summary>
/// A hand's outcome for the attacker (GameFormula.CalWinResult_Minigame gives 1, 0, -1).
/// </summary>
public enum MiniGame_RockPaperScissor_Result
{
	LOSE = -1,
	DRAW = 0,
	WIN = 1,
}
