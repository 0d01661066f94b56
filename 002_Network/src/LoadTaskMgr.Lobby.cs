using UnityEngine;

/// <summary>
/// The tasks that go between the lobby and the game, and the restart.
/// </summary>
public partial class LoadTaskMgr
{
	public void MakeTask_InitLobby()
	{
		MakeTask_GotoLobby(isFirstLobby ? LoadPageType.None : LoadPageType.LoadPage_Normal);
	}

	/// <summary>
	/// The first lobby loads on top of the patch scene, whose screen shows the lobby's start-up
	/// until the player enters; back from a game, the lobby replaces the game scene. Either way the
	/// lobby's controller initializes before the tasks end.
	/// </summary>
	public void MakeTask_GotoLobby(LoadPageType _page_type)
	{
		LoadTask_Scene_Async scene = new LoadTask_Scene_Async(isFirstLobby);
		scene.AddSceneData(LOBBY_SCENE);

		StartTasks(_page_type, scene, new LoadTask_WaitInLobby());
	}

	public void MakeTask_GotoGame(LoadPageType _page_type)
	{
		isFirstLobby = false;

		LoadTask_Scene_Async scene = new LoadTask_Scene_Async();
		scene.AddSceneData(GAME_SCENE);

		StartTasks(_page_type, scene, new LoadTask_WaitInGame());
	}

	/// <summary>
	/// RestartApp tears every singleton down and starts again from the Logo scene.
	/// </summary>
	public static void Restart()
	{
		Debug.Log("LoadTaskMgr::Restart()");
		new GameObject("RestartApp").AddComponent<RestartApp>();
	}
}
