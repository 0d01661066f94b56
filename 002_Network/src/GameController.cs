using System.Collections;
using UnityEngine;

using Singleton.Data;
using Singleton.Component;

/// <summary>
/// The game scene's controller: it builds the board, its managers and windows, then joins the
/// game on the game server, or starts the offline tutorial chapter the lobby chose.
/// LoadTask_WaitInGame waits on initialized and isReadyAllPlayers.
/// </summary>
public class GameController : ControllerInstance<GameController>
{
	public const string MAP_NAME = "map_1";

	public static bool initialized = false;
	public static bool isReadyAllPlayers = false;

	public static new GameController Instance
	{
		get { return (GameController)ControllerInstance.baseInstance; }
	}

	protected override void InitController()
	{
		initialized = false;
		isReadyAllPlayers = false;

		common.log.initialize(new Core.Logger());
		// The game scene may be the first to run (a re-entered game); it needs the game data too.
		if (!common.util.singleton<common.GameDB>.instance.initialized)
			common.util.singleton<common.GameDB>.instance.initialize(new GameDB_Loader());
	}

	protected override void StartController()
	{
		StartCoroutine(IEnumInitialize());
	}

	protected override void UpdateController()
	{
	}

	protected override void DestroyContoller()
	{
		initialized = false;
	}

	IEnumerator IEnumInitialize()
	{
		GameCamera.CreateInstance();
		GameDiceManager.CreateInstance();
		GameMapManager.CreateInstance();
		AbstractGlobalInstance<GameMapManager>.Get().CreateMap(MAP_NAME);
		GamePlayerManager.CreateInstance();
		yield return null;

		WindowInGameManager.CreateInstance();
		AbstractGlobalInstance<WindowInGameManager>.Get().Initialize();
		MostTopWindowRoot.CreateMostTopWindows_ForGame();
		GameUI.CreateInstance();
		GameManager.CreateInstance();
		yield return null;

		if (SingletonData<SceneSharedData>.Instance.IsTutorial)
		{
			// The tutorial plays the server's part itself, from its first step on.
			TutorialManager.CreateInstance();
			TutorialManager.Get().InitChapter((TutorialManager.Chapter)SingletonData<SceneSharedData>.Instance.TutorialChapter);
		}
		else
		{
			// A game resumed from login comes with the connection its validation left open and signed in.
			Network.Game.ConnectionInfo info = SingletonData<SceneSharedData>.Instance.GameSrvInfo;
			SingletonComponent<NetProcessorManager>.Instance.StartNetProcess(NetProcessorManager.NetProcessorType.Game, OnComplete_NetProcessor_Game, info != null && info.Reenter ? NetProcessor.NetStateID.GAME_REENTERSTAGE : NetProcessor.NetStateID.GAME_CONNECT);
		}

		initialized = true;
	}

	void OnComplete_NetProcessor_Game(int result)
	{
		common.log.info("GameController: the game connection ended, result {0}", result);
	}
}
