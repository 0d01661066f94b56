using System;
using Network.Game;
using Xunit;

namespace Tests.Sockets
{
	[Collection("Engine")]
	public class MatchTests
	{
		// From the lobby, the match button's call: the web gate gives the match server's address, the match server
		// signs the player in, matches him and names the game server and stage, and the game scene joins the stage,
		// whose game begins (the players shown).
		[Fact]
		public void Gate_match_server_and_the_game_server_join()
		{
			using (var servers = new Servers())
			{
				servers.ToLobby();

				LobbyManager.Get().GoToInGame(1, NetProcessorManager.NetProcessorType.Match);

				Assert.True(Servers.Until(() => GameManager.Get() != null && GameManager.Get().GameStatus != null, 20));
				long stage = servers.web.owned.account_info.STAGE_UID;
				Assert.True(stage > 0);
				Assert.Equal(stage, SceneSharedData.Instance.GameSrvInfo.StageUID);
				Assert.Contains(GameManager.Get().GameStatus.AllUsers, u => u.account_uid == servers.web.owned.account_info.ACCOUNT_UID);
				Assert.IsType<NetProcessor_Game>(NetProcessorManager.Instance.CurrentProcessor);
			}
		}

		// A cancel while the match is awaited: the match server takes the player out of its queue and answers, the
		// client leaves the match server, and no stage is made nor game server named.
		[Fact]
		public void A_match_cancelled_while_waiting_makes_no_stage()
		{
			using (var servers = new Servers())
			{
				var log = servers.ToLobby();
				servers.game.match_wait = TimeSpan.FromSeconds(5);

				LobbyManager.Get().GoToInGame(1, NetProcessorManager.NetProcessorType.Match);
				Assert.True(Servers.Until(() => log.Exists(l => l.Contains("(MATCH) JoinMatch"))));
				// The join's answer puts the processor in its wait, where a cancel is sent.
				Servers.Until(() => false, 1);

				((NetProcessor_Match)NetProcessorManager.Instance.CurrentProcessor).RequestCancleMatch();

				Assert.True(Servers.Until(() => log.Exists(l => l.Contains("<<Match Cancled>>"))));
				Servers.Until(() => false, 5);
				Assert.Equal(0, servers.web.owned.account_info.STAGE_UID);
				Assert.Null(SceneSharedData.Instance.GameSrvInfo);
				Assert.False(GameHandler.Instance.connected);
			}
		}
	}
}
