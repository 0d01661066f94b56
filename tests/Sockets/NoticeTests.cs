using System.Collections.Generic;
using System.Linq;
using RenneRa.Window;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Sockets
{
	// An operator's notice typed on the servers' console (Community.Notice) reaches the player in the lobby through
	// the community dispatcher.
	[Collection("Engine")]
	public class NoticeTests
	{
		static T Window<T>(WindowID id) where T : WindowBase
		{
			return (T)WindowOutGameManager.Get().GetWindow(id);
		}

		// A player past the tutorial and its rewards, so the login enters the lobby's screens.
		static void Lobby(Servers servers)
		{
			var owned = servers.web.owned;
			owned.account_info.NICKNAME = "First";
			owned.tutorial_chapter_list = owned.tutorial_chapter_rewarded_list = owned.tutorial_chapter_list.Select(c => new KeyValuePair<int, bool>(c.Key, true)).ToList();
			servers.ToLobby();
			Assert.True(Servers.Until(() => LobbyManager.Get().IsEntryLobby));
			Assert.True(Servers.Until(() => ChatDataMgr.IsEnterdChannel()));
		}

		static bool Shows(Component part, string text)
		{
			return part.GetComponentsInChildren<Text>(true).Any(t => t.text.Contains(text));
		}

		// A top notice: the lobby's notice popup shows it, and the lobby's chat line.
		[Fact]
		public void A_top_notice_shows_the_notice_popup_and_a_chat_line()
		{
			using (var servers = new Servers())
			{
				Lobby(servers);
				var notice = Window<UI_PopUpWindow_Notice>(WindowID.POPUP_WINDOW_OUTGAME_NOTICE);
				var tour = Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR);
				Assert.False(notice.IsShown);

				Assert.Contains("sent to 1 player", servers.community.Notice("notice top Maintenance at noon"));

				Assert.True(Servers.Until(() => notice.IsShown && notice.GetComponent<UIComponent_Notice>().noticeText.text == "Maintenance at noon"));
				Assert.True(Servers.Until(() => tour.GetComponent<UILinker>().GetLinked_Text("Chat_Text").text.Contains("Maintenance at noon")));
			}
		}

		// A chat notice kept on the server before the chat window opens is in the window's notice list.
		[Fact]
		public void A_chat_notice_kept_is_in_the_chat_windows_notice_list()
		{
			using (var servers = new Servers())
			{
				Assert.Contains("sent to 0 player", servers.community.Notice("notice chat Double gold this weekend"));
				Lobby(servers);

				Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR).OnBtnClick_Chatting();

				var chat = Window<UI_PopupWindow_Chatting>(WindowID.POPUP_WINDOW_CHATTING);
				Assert.True(chat.IsShown);
				Assert.True(Servers.Until(() => Shows(chat.gmNoticeUI, "Double gold this weekend")));
			}
		}

		// A popup notice brings up the box whose button restarts the game, which the player's look shows and its tap
		// answers; a line the console cannot read is refused.
		[Fact]
		public void A_popup_notice_brings_up_the_restart_box()
		{
			using (var servers = new Servers())
			{
				Lobby(servers);
				Assert.StartsWith("console: a notice is chat, top or popup", servers.community.Notice("notice banner Hello"));
				Assert.StartsWith("console: the notice has no text", servers.community.Notice("notice popup"));

				servers.community.Notice("notice popup The game restarts for an update");

				Assert.True(Servers.Until(() => Object.FindObjectOfType<UICommon_Popup>() != null));
				var log = new List<string>();
				Application.logMessageReceived += (text, stack, type) => log.Add(text);
				UserInput.Perform("look");
				Assert.Contains("[look]   UICommon_Popup txtDesc: The game restarts for an update", log);
				UserInput.Perform("tap UICommon_Popup.OnClick_Ok");
				Assert.True(Servers.Until(() => log.Contains("LoadTaskMgr::Restart()") && StandIn.Engine.LoadedScene == 0));
			}
		}
	}
}
