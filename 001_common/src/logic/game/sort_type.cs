namespace common.logic.game
{
	/// <summary>
	/// How the lobby's owned lists are ordered: star cards by group, grade or type, items by grade
	/// (up or down) or by when they were got.
	/// </summary>
	public enum SortType
	{
		GROUP,
		GRADE,
		Grade = GRADE,
		Grade_Down,
		Type,
		Get,
	}
}
