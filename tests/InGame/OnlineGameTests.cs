using System;
using System.IO;
using common.logic.game;
using Network.Game;
using Network.Web;
using RenneRa.Window;
using Singleton.Component;
using Singleton.Data;
using StandIn;
using StandIn.Server;
using UnityEngine;
using Xunit;

namespace Tests.InGame
{
	// A game against the stand-in game server: the web sign-in gives the session the game server
	// knows the player by, the stage is the one matchmaking would have made, and the game scene
	// joins it as the match's end leaves it.
	[Collection("Engine")]
	public class OnlineGameTests : IDisposable
	{
		const int GAME_INFO_ID = 2;
		const int MATCH_PORT = 2112, GAME_PORT = 2122;

		readonly WebApi Web;
		readonly GameServer Game;

		public OnlineGameTests()
		{
			Environment.SetEnvironmentVariable("GAME_CA", Path.Combine(Path.GetTempPath(), "ingame-tests-ca.cer"));
			Engine.Reset();
			Program.RegisterScenes();
			Web = WebApi.Start(WebApi.PORT);
			Game = new GameServer(MATCH_PORT, GAME_PORT, TlsListener.MakeCertificate(), Web.AccountOf);
		}

		public void Dispose()
		{
			Game.Dispose();
			Web.Dispose();
		}

		// Frames run at the game's pace, so the servers' answers come within the game time that waits on them.
		static bool RunUntil(Func<bool> done, Action eachFrame = null)
		{
			return Frames.Until(done, 30, (int)(Engine.FrameTime * 1000), eachFrame);
		}

		void JoinGame()
		{
			// What the patch and the lobby's start-up do before any game: the server list, the socket client.
			ServerConfig.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Patch/Bundle/Marble/Real/ServerConfig.json")));
			ServerConfig.curGameServerType = GameServerType.Global;
			SingletonComponent<GameHandler>.Instance.Initialize();
			bool signedIn = false;
			SingletonComponent<WebHandler>.Instance.Request(new common.net.msg.web.request.account_login_dev { mcc = 450 }, (code, resp) => signedIn = true);
			Assert.True(RunUntil(() => signedIn));

			long stage = Game.MakeStage(GAME_INFO_ID, new[] { Web.owned });
			SceneSharedData shared = SingletonData<SceneSharedData>.Instance;
			shared.IsTutorial = false;
			shared.GameInfoID = GAME_INFO_ID;
			shared.MyID = Web.owned.account_info.ACCOUNT_UID;
			shared.GameSrvInfo = new ConnectionInfo(GameServer.HOST, GAME_PORT, stage);
			SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);
		}

		static WindowBase Window(WindowID id)
		{
			return WindowInGameManager.Get().GetWindow(id);
		}

		// From the join to the reward: the board is built, the player's throw moves him on the
		// board, and the result screen shows his reward.
		[Fact]
		public void A_game_is_played_from_the_join_to_the_reward()
		{
			JoinGame();

			Assert.True(RunUntil(() => GameController.initialized && Window(WindowID.GAMESTEP_ENDGAME_SHOW_RESULT).IsShown, TutorialTests.PlayAsUser));
			GamePlayer me = GamePlayerManager.Get().GetMe();
			Assert.NotEqual(GameMapManager.Get().GetBlock_StartPos().BlockID, me.current_block_id);
		}

		// Auto play asked for from the system menu while the player is to throw: the server plays
		// his turn and the game goes on to its end with no throw of his.
		[Fact]
		public void Auto_play_from_the_system_menu_lets_the_server_play()
		{
			JoinGame();
			Assert.True(RunUntil(() => GameController.initialized && Window(WindowID.PLAYERACTION_ROLL_DICE).IsShown));

			GameUI.Get().ShowMenu_System();
			((UI_Window_Menu_System)Window(WindowID.MENU_SYSTEM)).OnBtnClick_Auto();

			Assert.True(RunUntil(() => Window(WindowID.GAMESTEP_ENDGAME_SHOW_RESULT).IsShown));
			Assert.True(GamePlayerManager.Get().GetMe().IsAutoPlay);
			Assert.False(Window(WindowID.PLAYERACTION_ROLL_DICE).IsShown);
		}

		// Leaving from the system menu, confirmed in its box, takes the player back to the lobby.
		[Fact]
		public void Exit_from_the_system_menu_goes_back_to_the_lobby()
		{
			JoinGame();
			Assert.True(RunUntil(() => GameController.initialized && Window(WindowID.PLAYERACTION_ROLL_DICE).IsShown));

			GameUI.Get().ShowMenu_System();
			((UI_Window_Menu_System)Window(WindowID.MENU_SYSTEM)).OnBtnClick_Exit();
			UnityEngine.Object.FindObjectOfType<UICommon_Popup>().OnClick_Ok();

			Assert.True(RunUntil(() => Engine.LoadedSceneName == "Lobby"));
		}
	}
}
