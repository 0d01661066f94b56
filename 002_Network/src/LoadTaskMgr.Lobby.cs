using UnityEngine;

/// <summary>
/// The tasks that go between the lobby and the game, and the restart.
/// </summary>
public partial class LoadTaskMgr
{
	/// <summary>
	/// The first lobby loads on top of the patch scene, whose screen shows the lobby's start-up
	/// until the player enters; later ones replace the game scene.
	/// </summary>
	public void MakeTask_InitLobby()
	{
		LoadTask_Scene_Async scene = new LoadTask_Scene_Async(isFirstLobby);
		scene.AddSceneData(LOBBY_SCENE);

		StartTasks(isFirstLobby ? LoadPageType.None : LoadPageType.LoadPage_Normal, scene, new LoadTask_WaitInLobby());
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
