using UnityEngine;

public static class GameDefine
{
	// A player's seat on the board; the seat buttons pass 1 to 4.
	public enum BoardPosition
	{
		SYSTEM = 0,
		POS_1P = 1,
		POS_2P = 2,
		POS_3P = 3,
		POS_4P = 4,
	}

	// Sprite name suffixes by team colour, read at (int)color - 1.
	public static readonly SArray SPRITE_NAMES_TAG_TEAMCOLOR = new SArray("_Red", "_Blue");

	// The seat's tag in object names: Player_Glow_1P ... Player_Glow_4P.
	public static string GetBoardPosTag(BoardPosition pos)
	{
		return string.Format("{0}P", (int)pos);
	}

	// Screens of 18:9 and longer (the S8's 18.5:9), laid out by width rather than height.
	public static bool IsS8()
	{
		return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height) >= 2f;
	}
}

public static class DataDefine
{
	public const long INVALID_VALUE_LONG = -1;
	public const int DEFAULT_COUNT = 0;
}
