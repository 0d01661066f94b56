using System;
using System.Collections.Concurrent;
using System.Linq;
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
		private readonly SslStream m_ssl;

		public Peer(Servers servers, string nickname)
		{
			owned.account_info.ACCOUNT_UID = 2;
			owned.account_info.NICKNAME = nickname;
			servers.community.others["peer"] = owned;
			m_ssl = new SslStream(m_tcp.GetStream(), false, (s, c, chain, errors) => true);
			m_ssl.AuthenticateAsClient("127.0.0.1");
			Task.Run(Read);
			Send(new c2cm.req_authentication { web_session_id = "peer" });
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

		static void Lobby(Servers servers)
		{
			servers.web.owned.account_info.NICKNAME = "First";
			servers.ToLobby();
			Assert.True(Servers.Until(() => ChatDataMgr.IsEnterdChannel()));
		}

		// The search finds the other player by nickname and opens his profile.
		[Fact]
		public void A_nickname_found_opens_the_profile()
		{
			using (var servers = new Servers())
			{
				Lobby(servers);
				using (new Peer(servers, "Second"))
				{
					Status.TryFriend_Search("Second");

					var profile = Window<UI_PopupWindow_Profile>(WindowID.POPUP_WINDOW_PROFILE);
					Assert.True(Servers.Until(() => profile.IsShown));
					Assert.Equal("Second", profile.txtNickName.text);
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

		// The other player asks; the request is accepted, and both are friends.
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

					Status.TryFriend_Accept(2, "Second");

					Assert.True(Servers.Until(() => Status.HasFriend(2)));
					Assert.True(Servers.Until(() => peer.Got<cm2c.ntf_accept_friend>() != null));
					Assert.Contains(peer.owned.friend_list, f => f.FRIEND_ACCOUNT_UID == 1);
				}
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
