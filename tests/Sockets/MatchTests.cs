using System;
using System.Collections.Generic;
using System.Linq;
using Network.Game;
using Xunit;

namespace Tests.Sockets
{
	[Collection("Engine")]
	public class MatchTests
	{
		static T Window<T>(RenneRa.Window.WindowID id) where T : WindowBase
		{
			return (T)WindowOutGameManager.Get().GetWindow(id);
		}

		// The world tour button (the player holding the poly a match asks) opens the matching scheme, and its first
		// game mode's button starts the match.
		static void MatchFromTheScheme()
		{
			Window<UI_Window_Swipe_WorldTour>(RenneRa.Window.WindowID.SWIPE_WINDOW_WORLDTOUR).OnBtnClick_WorldTour();
			var scheme = Window<UI_Window_RelatedWorldTour_MatchingScheme>(RenneRa.Window.WindowID.RELATED_WORLDTOUR_MATCHING_SCHEME);
			Assert.True(Servers.Until(() => scheme.IsShown));
			scheme.OnBtnClick_GameMode(scheme.gameModes[0].ID);
		}

		// From the lobby's matching scheme: the web gate gives the match server's address, the match server signs the
		// player in, matches him and names the game server and stage, and the game scene joins the stage, whose game
		// begins (the players shown).
		[Fact]
		public void Gate_match_server_and_the_game_server_join()
		{
			using (var servers = new Servers())
			{
				servers.web.owned.account_info.POLY = 10000;
				servers.ToLobby();

				MatchFromTheScheme();

				Assert.True(Servers.Until(() => GameManager.Get() != null && GameManager.Get().GameStatus != null, 20));
				long stage = servers.web.owned.account_info.STAGE_UID;
				Assert.True(stage > 0);
				Assert.Equal(stage, SceneSharedData.Instance.GameSrvInfo.StageUID);
				Assert.Contains(GameManager.Get().GameStatus.AllUsers, u => u.account_uid == servers.web.owned.account_info.ACCOUNT_UID);
				Assert.IsType<NetProcessor_Game>(NetProcessorManager.Instance.CurrentProcessor);
			}
		}

		// The loading window's cancel while the match is awaited: the match server takes the player out of its queue
		// and answers, the client leaves the match server and the window, and no stage is made nor game server named.
		[Fact]
		public void A_match_cancelled_while_waiting_makes_no_stage()
		{
			using (var servers = new Servers())
			{
				servers.web.owned.account_info.POLY = 10000;
				var log = servers.ToLobby();
				servers.game.match_wait = TimeSpan.FromSeconds(5);
				MatchFromTheScheme();
				var loading = Window<UI_Window_RelatedWorldTour_MatchingLoading>(RenneRa.Window.WindowID.RELATED_WORLDTOUR_MATCHING_LOADING);
				Assert.True(Servers.Until(() => loading.IsShown));

				loading.OnBtnClick_Cancel();

				Assert.True(Servers.Until(() => log.Exists(l => l.Contains("<<Match Cancled>>"))));
				Assert.False(loading.IsShown);
				Servers.Until(() => false, 5);
				Assert.Equal(0, servers.web.owned.account_info.STAGE_UID);
				Assert.Null(SceneSharedData.Instance.GameSrvInfo);
				Assert.False(GameHandler.Instance.connected);
			}
		}

		// A game left unfinished (the app closed mid-stage): the next login finds the stage on the account, the game
		// server validates it, and the game scene re-enters it with its players.
		[Fact]
		public void Login_resumes_an_unfinished_game()
		{
			using (var servers = new Servers())
			{
				servers.ToLobby();
				servers.game.action_time = TimeSpan.FromSeconds(60);
				LobbyManager.Get().GoToInGame(1, NetProcessorManager.NetProcessorType.Match);
				Assert.True(Servers.Until(() => GameManager.Get() != null && GameManager.Get().IsGameStarted, 20));
				// The app closes mid-stage.
				GameHandler.Instance.close();
				servers.web.owned.account_info.NICKNAME = "Player1";
				// A returning player: named, his tutorial done and rewarded.
				servers.web.owned.tutorial_chapter_list = servers.web.owned.tutorial_chapter_rewarded_list = servers.web.owned.tutorial_chapter_list.ConvertAll(c => new KeyValuePair<int, bool>(c.Key, true));

				var log = servers.ToLobby();

				Assert.True(Servers.Until(() => log.Exists(l => l.Contains("(GAME - RC) ReenterStage")) && GameManager.Get() != null && GameManager.Get().IsGameStarted, 20));
				Assert.Contains(log, l => l.Contains("[common.protocol.c2g.req_validate_stage]"));
				Assert.Equal(servers.web.owned.account_info.STAGE_UID, SceneSharedData.Instance.GameSrvInfo.StageUID);
				Assert.Contains(GameManager.Get().GameStatus.AllUsers, u => u.account_uid == servers.web.owned.account_info.ACCOUNT_UID);
			}
		}

		// The server's side of the game connection closed mid-stage: the connection error's box comes up, its Retry
		// reconnects, signs in again and re-enters the stage.
		[Fact]
		public void A_dropped_connection_is_retried_and_the_stage_reentered()
		{
			using (var servers = new Servers())
			{
				var log = servers.ToLobby();
				servers.game.action_time = TimeSpan.FromSeconds(60);
				LobbyManager.Get().GoToInGame(1, NetProcessorManager.NetProcessorType.Match);
				Assert.True(Servers.Until(() => GameManager.Get() != null && GameManager.Get().IsGameStarted, 20));

				servers.game.Drop(servers.web.owned.account_info.ACCOUNT_UID);

				Assert.True(Servers.Until(() => UnityEngine.Object.FindObjectOfType<UICommon_Popup>() != null));
				UnityEngine.Object.FindObjectOfType<UICommon_Popup>().OnClick_Ok();
				Assert.True(Servers.Until(() =>
				{
					int reentered = log.FindIndex(l => l.Contains("(GAME - RC) ReenterStage"));
					return reentered >= 0 && log.FindLastIndex(l => l.Contains("<<Enter Running>>")) > reentered;
				}));
				Assert.True(GameHandler.Instance.connected);
				Assert.True(GameManager.Get().IsGameStarted);
			}
		}

		// A game played to its end, its reward confirmed, takes the player back to the lobby (its login window) and
		// closes the game connection: the next match from the scheme joins its game at the first try, with no
		// connection error's box.
		[Fact]
		public void A_second_match_after_a_finished_game_joins_at_the_first_try()
		{
			using (var servers = new Servers())
			{
				servers.web.owned.account_info.POLY = 10000;
				var log = servers.ToLobby();
				MatchFromTheScheme();
				var result = RenneRa.Window.WindowID.GAMESTEP_ENDGAME_SHOW_RESULT;
				Assert.True(Frames.Until(() => WindowInGameManager.Get() != null && GameController.initialized && WindowInGameManager.Get().GetWindow(result).IsShown, 30, 5, Tests.InGame.TutorialTests.PlayAsUser));
				var reward = WindowInGameManager.Get().GetWindow(result).GetComponentInChildren<UI_SubWindow_EndGameResult_Reward>(true);
				Assert.True(Servers.Until(() => reward.IsOpen));
				reward.OnBtnClick_Confirm();
				Assert.True(Servers.Until(() => log.Count(l => l.Contains("LobbyController::IEnumInitialize() End.")) == 2, 20));
				Window<UI_Window_Main_Login>(RenneRa.Window.WindowID.MAIN_WINDOW_LOGIN).OnBtnClick_Login();
				Assert.True(Servers.Until(() => LobbyManager.Get().LobbyStatus.GetAccountPoly() > 0 && !Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse));
				int connects = log.Count(l => l.Contains("(MATCH) Connecting"));

				MatchFromTheScheme();

				Assert.True(Servers.Until(() => GameManager.Get() != null && GameManager.Get().IsGameStarted, 20));
				Assert.Equal(connects + 1, log.Count(l => l.Contains("(MATCH) Connecting")));
				Assert.DoesNotContain(log, l => l.Contains("gate disconnect"));
				Assert.Null(UnityEngine.Object.FindObjectOfType<UICommon_Popup>());
			}
		}
	}
}
