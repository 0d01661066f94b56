using UnityEngine.SceneManagement;
using Network.Game;
using RenneRa.Window;
using Singleton.Data;

/// <summary>
/// What one scene hands to the next: the servers and stage of the game to join, the player's ids,
/// the tutorial chapter, and whether the web session is up.
/// </summary>
public class SceneSharedData : SingletonData<SceneSharedData>
{
	public ConnectionInfo GameSrvInfo { get; set; }
	public ConnectionInfo MatchSrvInfo { get; set; }
	public int GameInfoID { get; set; }
	public bool IsTutorial { get; set; }
	public int TutorialChapter { get; set; }
	public long MyID { get; set; }
	public bool IsConnected { get; set; }

	public string DeviceID { get { return HSPMgr.GetDeviceID(); } }

	public bool IsLobbyScene { get { return ControllerInstance.baseInstance is LobbyController; } }
	public bool IsGameScene { get { return SceneManager.GetActiveScene().name == LoadTaskMgr.GAME_SCENE; } }

	/// <summary>
	/// Back in the lobby, the last game's servers, stage and tutorial are forgotten; the player's ids stay.
	/// </summary>
	public void ResetForLobby()
	{
		GameSrvInfo = null;
		MatchSrvInfo = null;
		GameInfoID = 0;
		IsTutorial = false;
		TutorialChapter = 0;
	}

	/// <summary>
	/// Shows an operator's notice for the given seconds in the notice popup of the scene in play.
	/// </summary>
	public void SetNotify(string _msg, float _sec)
	{
		if (IsLobbyScene)
		{
			WindowOutGameManager mgr = AbstractGlobalInstance<WindowOutGameManager>.Get();
			UI_PopUpWindow_Notice wnd = (null != mgr) ? mgr.GetWindow(WindowID.POPUP_WINDOW_OUTGAME_NOTICE) as UI_PopUpWindow_Notice : null;
			if (null != wnd)
			{
				mgr.ShowWindowLobby(WindowID.POPUP_WINDOW_OUTGAME_NOTICE);
				wnd.Init(_msg, _sec);
			}
		}
		else if (IsGameScene)
		{
			WindowInGameManager mgr = AbstractGlobalInstance<WindowInGameManager>.Get();
			UI_PopupWindow_InGame_Notice wnd = (null != mgr) ? mgr.GetWindow(WindowID.POPUP_WINDOW_INGAME_NOTICE) as UI_PopupWindow_InGame_Notice : null;
			if (null != wnd)
			{
				mgr.ShowWindowInGame(WindowID.POPUP_WINDOW_INGAME_NOTICE);
				wnd.Init(_msg, _sec);
			}
		}
	}
}
