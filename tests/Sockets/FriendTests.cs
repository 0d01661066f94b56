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

		// Friends already: a party asked, the friend accepts, and the party broken up again.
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

				Status.TryFriend_PartyDestroy();
				Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Confirm();

				Assert.True(Servers.Until(() => !Status.isParty));
				Assert.True(Servers.Until(() => peer.Got<cm2c.ntf_destroy_party>() != null));
			}
		}
	}
}
