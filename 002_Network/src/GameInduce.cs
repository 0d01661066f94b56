using UnityEngine;

/// <summary>
/// Nudges to the store's review page: the games a player has started are counted on the device,
/// and the review popup sends the player to the app's store page.
/// </summary>
public static class GameInduce
{
	private const string KEY_STARTED_GAME_COUNT = "induce_started_game_count";
	private const string STORE_PAGE_URL = "market://details?id=";

	private static int StartedGameCount { get { return PlayerPrefs.GetInt(KEY_STARTED_GAME_COUNT, 0); } }

	public static void StartedInGame()
	{
		PlayerPrefs.SetInt(KEY_STARTED_GAME_COUNT, StartedGameCount + 1);
		PlayerPrefs.Save();
	}

	public static void GoGameReviewPage()
	{
		Application.OpenURL(STORE_PAGE_URL + AppInfo.RunTime.curAppID);
	}
}

/// <summary>
/// A game flow's answer: above zero the game can be entered, FINISH when it has already ended.
/// </summary>
public enum EGAME_FLOWPROC_RET_VAL
{
	FINISH = 0,
	SUCCESS = 1,
}
