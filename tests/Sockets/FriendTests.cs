using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using common.dto.web;
using common.net.msg.game;
using Newtonsoft.Json;
using RenneRa.Window;
using StandIn.Server;
using Xunit;

namespace Tests.Sockets
{
	// A second player's community client, signed in as another account: the frames CommunityHandler sends and reads
	// (body size, message id, JSON) over TLS.
	sealed class Peer : IDisposable
	{
		public readonly Owned owned = Owned.Fresh();
		public readonly ConcurrentQueue<header> got = new ConcurrentQueue<header>();
		private readonly TcpClient m_tcp = new TcpClient("127.0.0.1", Community.PORT);
		private SslStream m_ssl;

		public Peer(Servers servers, string nickname)
		{
			owned.account_info.ACCOUNT_UID = 2;
			owned.account_info.NICKNAME = nickname;
			servers.community.others["peer"] = owned;
			SignIn("peer");
		}

		// A player signed in on the web API (web_session): the community server takes his account from it.
		public Peer(string web_session)
		{
			SignIn(web_session);
		}

		private void SignIn(string web_session)
		{
			m_ssl = new SslStream(m_tcp.GetStream(), false, (s, c, chain, errors) => true);
			m_ssl.AuthenticateAsClient("127.0.0.1");
			Task.Run(Read);
			Send(new c2cm.req_authentication { web_session_id = web_session });
			Assert.True(Servers.Until(() => Got<cm2c.rep_authentication>() != null));
		}

		public T Got<T>() where T : header
		{
			return got.OfType<T>().LastOrDefault();
		}

		public void Send(header message)
		{
			byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
			m_ssl.Write(BitConverter.GetBytes((ushort)body.Length).Concat(BitConverter.GetBytes(message.get_message_id())).Concat(body).ToArray());
		}

		private void Read()
		{
			var head = new byte[common.constant.header.total_size];
			try
			{
				while (Fill(head))
				{
					var body = new byte[BitConverter.ToUInt16(head, 0)];
					Fill(body);
					var type = extentions.get_message_type(BitConverter.ToUInt16(head, common.constant.header.body_size));
					got.Enqueue((header)JsonConvert.DeserializeObject(Encoding.UTF8.GetString(body), type));
				}
			}
			catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
			{
			}
		}

		private bool Fill(byte[] buffer)
		{
			for (int at = 0, n; at < buffer.Length; at += n)
				if ((n = m_ssl.Read(buffer, at, buffer.Length - at)) == 0)
					return false;
			return true;
		}

		public void Dispose()
		{
			m_tcp.Dispose();
		}
	}

	// The friend and party jobs in the lobby, through ClientLobbyStatus and CommunityHandler to the community
	// stand-in, with a second player on it.
	[Collection("Engine")]
	public class FriendTests
	{
		static ClientLobbyStatus Status => LobbyManager.Get().LobbyStatus;

		static T Window<T>(WindowID id) where T : WindowBase
		{
			return (T)WindowOutGameManager.Get().GetWindow(id);
		}

		static UI_Window_RelatedWorldTour_Friend Friends => Window<UI_Window_RelatedWorldTour_Friend>(WindowID.RELATED_WORLDTOUR_FRIEND);

		// The friend window from the world tour's button, on one of its pages (its tab tapped by the player's line).
		static void OpenFriends(UI_Window_RelatedWorldTour_Friend.FriendListType page)
		{
			Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR).OnBtnClick_Friend();
			Assert.True(Servers.Until(() => Friends.IsShown));
			UserInput.Perform("tap UI_Window_RelatedWorldTour_Friend.toggleGroup " + (int)page);
			// The add page asks for its recommendations first.
			Assert.True(Servers.Until(() => !Network.Game.CommunityHandler.Instance.IsWaitingResponse));
		}

		// The slots a page's list shows.
		static T[] Slots<T>(UI_ScrollContent_FriendList list) where T : UIComponent_RelatedWorldTour_FriendSlot
		{
			return list.scrollRect.content.GetComponentsInChildren<T>();
		}

		// Another player's sign-in on the web API as the game sends it, with his own member number; his web session
		// comes back.
		static string SignInOnWeb(long member_no, string nickname)
		{
			var cookies = new CookieContainer();
			var address = new Uri("http://127.0.0.1:" + WebApi.PORT);
			using (var http = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = address })
			{
				Func<object, string, common.net.msg.web.result> post = (request, path) => JsonConvert.DeserializeObject<common.net.msg.web.response.header>(
					http.PostAsync(path, new StringContent(JsonConvert.SerializeObject(request))).Result.Content.ReadAsStringAsync().Result).result_code;
				Assert.Equal(common.net.msg.web.result.success, post(new common.net.msg.web.request.account_login { member_no = member_no }, "api/account/login"));
				Assert.Equal(common.net.msg.web.result.success, post(new common.net.msg.web.request.account_nickname_update(nickname), "api/account/nickname_update"));
			}
			return cookies.GetCookies(address)["session"].Value.Substring("session_id=".Length);
		}

		static List<string> Lobby(Servers servers)
		{
			servers.web.owned.account_info.NICKNAME = "First";
			List<string> log = servers.ToLobby();
			Assert.True(Servers.Until(() => ChatDataMgr.IsEnterdChannel()));
			return log;
		}

		// The add page's tab, tapped from the player, shows the other player among its recommendations; look names the
		// window that holds his slot.
		[Fact]
		public void The_add_tab_shows_the_recommendations()
		{
			using (var servers = new Servers())
			{
				List<string> log = Lobby(servers);
				using (new Peer(servers, "Second"))
				{
					OpenFriends(UI_Window_RelatedWorldTour_Friend.FriendListType.Add);

					Assert.True(Servers.Until(() => Slots<RelatedWorldTour_FriendSlot_Add>(Friends.addList.scrollContent_Recommend).Length == 1));
					UserInput.Perform("look RelatedWorldTour_FriendSlot_Add");
					Assert.Contains("[look] RelatedWorldTour_FriendSlot_Add#1 in UI_Window_RelatedWorldTour_Friend", log);
				}
			}
		}

		// Two players, each signed in as his own member (the second as his own program signs in), are two accounts:
		// each finds the other by nickname, the first from the add page's search, which opens the profile.
		[Fact]
		public void Two_members_are_two_accounts_that_find_each_other()
		{
			using (var servers = new Servers())
			{
				Lobby(servers);
				string session = SignInOnWeb(HSPMgr.Instance.GetMemberNo() + 1, "Second");
				Assert.NotEqual(SceneSharedData.Instance.MyID, servers.web.AccountOf(session).account_info.ACCOUNT_UID);
				using (var second = new Peer(session))
				{
					OpenFriends(UI_Window_RelatedWorldTour_Friend.FriendListType.Add);
					Friends.addList.inputText.text = "Second";
					Friends.addList.OnBtnClick_Search();

					var profile = Window<UI_PopupWindow_Profile>(WindowID.POPUP_WINDOW_PROFILE);
					Assert.True(Servers.Until(() => profile.IsShown));
					Assert.Equal("Second", profile.txtNickName.text);

					second.Send(new c2cm.req_friend_search { friend_nickname = "First" });
					Assert.True(Servers.Until(() => second.Got<cm2c.rep_friend_search>() != null));
					Assert.Equal(SceneSharedData.Instance.MyID, second.Got<cm2c.rep_friend_search>().search_friend_info.ACCOUNT_UID);
				}
			}
		}

		// A nickname nobody has: the server refuses, the box says so and no profile opens.
		[Fact]
		public void A_nickname_not_there_is_refused()
		{
			using (var servers = new Servers())
			{
				Lobby(servers);
				var box = Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);
				Assert.False(box.IsShown);

				Status.TryFriend_Search("Nobody");

				Assert.True(Servers.Until(() => box.IsShown));
				string refusal = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_ADDFRIEND_FINDFRIEND_DESC", "Nobody");
				Assert.Contains(box.GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.text == refusal);
				Assert.False(Window<UI_PopupWindow_Profile>(WindowID.POPUP_WINDOW_PROFILE).IsShown);
			}
		}

		// The other player asks; the request is accepted from the request page, and both are friends.
		[Fact]
		public void A_friend_request_accepted()
		{
			using (var servers = new Servers())
			{
				Lobby(servers);
				using (var peer = new Peer(servers, "Second"))
				{
					Assert.False(Status.isNotifyFriendInfo);
					peer.Send(new c2cm.req_request_friend { friend_account_uid = 1 });
					Assert.True(Servers.Until(() => Status.isNotifyFriendInfo));

					OpenFriends(UI_Window_RelatedWorldTour_Friend.FriendListType.Request);
					Slots<RelatedWorldTour_FriendSlot_Request>(Friends.requestList.scrollContent).Single().OnBtnClick_Accept();

					Assert.True(Servers.Until(() => Status.HasFriend(2)));
					Assert.True(Servers.Until(() => peer.Got<cm2c.ntf_accept_friend>() != null));
					Assert.Contains(peer.owned.friend_list, f => f.FRIEND_ACCOUNT_UID == 1);
				}
			}
		}

		// Friends already: the day's present, sent from the friend list, reaches FriendGiftCount (1), and the slot
		// then takes the dia it earns.
		[Fact]
		public void A_friends_dia_taken_once_the_presents_reach_the_count()
		{
			using (var servers = new Servers())
			{
				servers.web.owned.friend_list.Add(new FRIEND { FRIEND_ACCOUNT_UID = 2, NICKNAME = "Second" });
				Lobby(servers);
				OpenFriends(UI_Window_RelatedWorldTour_Friend.FriendListType.List);
				var slot = Slots<RelatedWorldTour_FriendSlot>(Friends.friendList.scrollContent).Single();
				int dia = Status.GetAccountCashSum();

				slot.OnBtnClick_Present();
				Assert.True(Servers.Until(() => Status.FindFriend(2L).PRESENT_COUNT == 1));
				slot.OnBtnClick_ReceiveDia();

				Assert.True(Servers.Until(() => Status.GetAccountCashSum() == dia + 1));
				Assert.Equal(0, Status.FindFriend(2L).PRESENT_COUNT);
				Assert.Equal(dia + 1, servers.web.owned.account_info.FREE_DIA + servers.web.owned.account_info.CASH_DIA);
			}
		}

		// Friends already: a party asked, the friend accepts, and the party's window leaves it again.
		[Fact]
		public void A_party_made_and_broken_up()
		{
			using (var servers = new Servers())
			using (var peer = new Peer(servers, "Second"))
			{
				servers.web.owned.friend_list.Add(new FRIEND { FRIEND_ACCOUNT_UID = 2, NICKNAME = "Second" });
				peer.owned.friend_list.Add(new FRIEND { FRIEND_ACCOUNT_UID = 1, NICKNAME = "First" });
				Lobby(servers);

				Status.TryFriend_PartyMatching(2);
				Assert.True(Servers.Until(() => peer.Got<cm2c.req_make_party>() != null));
				// The asker's window waits for the answer, its bar running over the friend's answer time.
				Servers.Until(() => false, 3);
				Assert.True(Window<UI_PopUpWindow_PartyMatching>(WindowID.POPUP_WINDOW_PARTY_MATCHING).IsShown);
				peer.Send(new c2cm.rep_make_party { friend_account_uid = 1, accept = true });
				Assert.True(Servers.Until(() => Status.isParty));

				Window<UI_Window_RelatedWorldTour_FriendPartyMatchingList>(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST).OnBtnClick_Leave();
				Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Confirm();

				Assert.True(Servers.Until(() => !Status.isParty));
				Assert.True(Servers.Until(() => peer.Got<cm2c.ntf_destroy_party>() != null));
			}
		}

		// The matching scheme's friends button lists the friends online; a slot's tap asks one, who accepts. The
		// party's match, started from its window, is cancelled from the loading window for both; started again, both
		// players are put in one stage, and the client joins it.
		[Fact]
		public void A_party_asked_from_the_party_matching_window_is_matched_together()
		{
			using (var servers = new Servers())
			using (var peer = new Peer(servers, "Second"))
			{
				servers.web.owned.friend_list.Add(new FRIEND { FRIEND_ACCOUNT_UID = 2, NICKNAME = "Second" });
				peer.owned.friend_list.Add(new FRIEND { FRIEND_ACCOUNT_UID = 1, NICKNAME = "First" });
				servers.web.owned.account_info.POLY = 10000;
				Lobby(servers);
				Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR).OnBtnClick_WorldTour();
				var scheme = Window<UI_Window_RelatedWorldTour_MatchingScheme>(WindowID.RELATED_WORLDTOUR_MATCHING_SCHEME);
				Assert.True(Servers.Until(() => scheme.IsShown));

				scheme.OnBtnClick_Friend();
				var online = Window<UI_Window_RelatedWorldTour_FriendPartyMatching>(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING);
				Assert.True(Servers.Until(() => online.IsShown));
				online.GetComponentInChildren<UIComponent_RelatedWorldTour_FriendPartyMatchingSlot>().OnBtnClick_Matching();
				Assert.True(Servers.Until(() => peer.Got<cm2c.req_make_party>() != null));
				peer.Send(new c2cm.rep_make_party { friend_account_uid = 1, accept = true });
				var party = Window<UI_Window_RelatedWorldTour_FriendPartyMatchingList>(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST);
				Assert.True(Servers.Until(() => party.IsShown));

				var loading = Window<UI_Window_RelatedWorldTour_MatchingLoading>(WindowID.RELATED_WORLDTOUR_MATCHING_LOADING);
				party.OnBtnClick_Start(scheme.gameModes[0].ID);
				Assert.True(Servers.Until(() => loading.IsShown));
				loading.OnBtnClick_Cancel();
				Assert.True(Servers.Until(() => !loading.IsShown && peer.Got<cm2c.rep_cancel_party_match>() != null));
				Servers.Until(() => false, 3);
				Assert.Null(peer.Got<cm2c.ntf_succeed_party_match>());

				party.OnBtnClick_Start(scheme.gameModes[0].ID);

				Assert.True(Servers.Until(() => peer.Got<cm2c.ntf_succeed_party_match>() != null && SceneSharedData.Instance.GameSrvInfo != null));
				long stage = peer.Got<cm2c.ntf_succeed_party_match>().stage_uid;
				Assert.Equal(stage, SceneSharedData.Instance.GameSrvInfo.StageUID);
				Assert.Equal(stage, servers.web.owned.account_info.STAGE_UID);
				Assert.Equal(stage, peer.owned.account_info.STAGE_UID);
				Assert.True(Servers.Until(() => NetProcessorManager.Instance.CurrentProcessor is NetProcessor_Game && Network.Game.GameHandler.Instance.connected));
			}
		}
	}
}
