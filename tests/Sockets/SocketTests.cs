using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Network.Game;
using Network.Web;
using StandIn;
using StandIn.Server;
using Xunit;

namespace Tests.Sockets
{
	// The servers' stand-in in this process: web API, match and game servers, community server.
	sealed class Servers : IDisposable
	{
		public readonly WebApi web;
		public readonly GameServer game;
		public readonly Community community;

		public Servers()
		{
			Engine.Reset();
			web = WebApi.Start(WebApi.PORT);
			var certificate = TlsListener.MakeCertificate();
			game = GameServer.Start(web.AccountOf, certificate);
			web.Gate(GameServer.HOST, GameServer.MATCH_PORT);
			community = Community.Start(web.AccountOf, game, certificate);

			// The server list the patch step loads (ServerConfig.json of the patch resources), its server chosen.
			ServerConfig.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Patch", "Bundle", "Marble", "Real", "ServerConfig.json")));
			ServerConfig.curGameServerType = GameServerType.Global;
		}

		// Frames at the game's pace until done or the time is up.
		public static bool Until(Func<bool> done, double seconds = 10)
		{
			return Frames.Until(done, seconds, 5);
		}

		// The start as a returning guest, signed in at the lobby's login window.
		public List<string> ToLobby()
		{
			List<string> log;
			using (Patch.Start())
				log = Frames.StartAsReturningGuest(pause_ms: 5);
			Assert.Contains("LobbyController::IEnumInitialize() End.", log);
			((UI_Window_Main_Login)WindowOutGameManager.Get().GetWindow(RenneRa.Window.WindowID.MAIN_WINDOW_LOGIN)).OnBtnClick_Login();
			Assert.True(Until(() => web.owned.account_info.LAST_LOGIN_DATE != default(DateTime) && !Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse));
			return log;
		}

		public void SignIn()
		{
			bool signed = false;
			Messenger.Login(string.Empty, string.Empty, (code, resp) => signed = code == common.net.msg.web.result.success);
			Assert.True(Until(() => signed));
		}

		public void Dispose()
		{
			if (CommunityHandler.IsValid())
				CommunityHandler.Instance.close();
			if (GameHandler.IsValid())
				GameHandler.Instance.close();
			community.Dispose();
			game.Dispose();
			web.Dispose();
		}
	}

	[Collection("Engine")]
	public class CommunityTests
	{
		// Signed in on the web, the community handler connects to the chat server of the server list, answers its
		// call to authenticate with the web session, and is put in a chat channel.
		[Fact]
		public void Community_connects_authenticates_and_enters_a_channel()
		{
			using (var servers = new Servers())
			{
				servers.SignIn();
				ChatDataMgr.ResetChannel();
				CommunityHandler.Instance.Initialize();

				Assert.True(Servers.Until(() => ChatDataMgr.IsEnterdChannel()));
				Assert.True(CommunityHandler.Instance.connected);
				Assert.Equal(1, ChatDataMgr.normalChannelID);
			}
		}

		// A line typed in the chat window (opened by the world tour's chat button) and sent goes to the community server
		// through the club channel and comes back to the window's list.
		[Fact]
		public void A_line_sent_to_the_channel_comes_back_to_it()
		{
			using (var servers = new Servers())
			{
				servers.web.owned.account_info.NICKNAME = "Player1";
				servers.ToLobby();
				// The club channel, which the chat window sends through, is told after the normal one.
				Assert.True(Servers.Until(() => ChatDataMgr.GetChannelID(common.net.msg.game.chat_group_type.id.GUILD) > 0));
				var windows = WindowOutGameManager.Get();
				((UI_Window_Swipe_WorldTour)windows.GetWindow(RenneRa.Window.WindowID.SWIPE_WINDOW_WORLDTOUR)).OnBtnClick_Chatting();
				Assert.True(Servers.Until(() => windows.IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_CHATTING)));
				var chat = (UI_PopupWindow_Chatting)windows.GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_CHATTING);
				Func<string[]> lines = () => chat.chatListUI.GetComponentsInChildren<ChatElementGroupUI>().Select(g => string.Concat(g.chatData.elementList.Select(e => e.GetString()))).ToArray();
				Assert.True(chat.goInput.activeSelf);

				chat.chatInputField.text = "hello";
				chat.chatInputField.onEndEdit.Invoke(chat.chatInputField.text);

				Assert.Equal(string.Empty, chat.chatInputField.text);
				Assert.True(Servers.Until(() => lines().Contains("Player1 : hello")));
				var line = ChatDataMgr.Instance.GetChatList(ChatGroupType.Normal).Last();
				Assert.Equal(common.net.msg.game.chat_data_type.id.GUILD, line.chatType);

				// Closed on the guild tab and opened again: the window is back on the normal tab, with the normal list.
				string[] normal = lines().OrderBy(l => l).ToArray();
				UserInput.Perform("tap UI_PopupWindow_Chatting.toggleGroup 1");
				Assert.NotEqual(normal, lines().OrderBy(l => l));
				chat.OnBtnClick_Exit();
				Assert.True(Servers.Until(() => !windows.IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_CHATTING)));
				((UI_Window_Swipe_WorldTour)windows.GetWindow(RenneRa.Window.WindowID.SWIPE_WINDOW_WORLDTOUR)).OnBtnClick_Chatting();
				Assert.True(Servers.Until(() => windows.IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_CHATTING)));
				Assert.Equal(normal, lines().OrderBy(l => l));
			}
		}
	}
}
