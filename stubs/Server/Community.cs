// Stands in for the game's community server: chat channels, profiles, friends and party matching among the accounts signed in to it, over TLS with JSON bodies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using common;
using common.def;
using common.dto.web;
using common.module;
using common.net.msg.game;
using Newtonsoft.Json;

namespace StandIn.Server
{
	public sealed class Community : IDisposable
	{
		// The chat server's port in the server list (ServerConfig) and ServerIP.cs.
		public const int PORT = 2031;
		public const int CHANNELS = 10;
		public const int CHANNEL_SIZE = 100;
		private const int RECOMMENDS = 10;
		// A present earns its sender one gold; FriendGiftCount presents to one friend earn him one free dia.
		private const int PRESENT_GOLD = 1;
		private const int PRESENT_DIA = 1;

		private readonly object m_lock = new object();
		private readonly Func<string, Owned> m_accounts;
		private readonly GameServer m_game;
		private readonly TlsListener m_listener;
		// Everyone who has signed in since the start: whom search, recommendation and profiles find.
		private readonly Dictionary<long, Owned> m_known = new Dictionary<long, Owned>();
		private readonly Dictionary<long, Connection> m_online = new Dictionary<long, Connection>();
		private readonly Dictionary<long, int> m_channel_of = new Dictionary<long, int>();
		private readonly Dictionary<Tuple<long, long>, DateTime> m_invites = new Dictionary<Tuple<long, long>, DateTime>();
		private readonly Dictionary<long, Party> m_parties = new Dictionary<long, Party>();
		private readonly List<string> m_notices = new List<string>();
		private long m_last_party_uid;

		/// <summary>
		/// How long a party waits for its match.
		/// </summary>
		public TimeSpan match_wait = TimeSpan.FromSeconds(2);

		/// <summary>
		/// Accounts besides the web API's, by session: other players, signed in elsewhere.
		/// </summary>
		public readonly Dictionary<string, Owned> others = new Dictionary<string, Owned>();

		private class Party
		{
			public long uid;
			public long organizer;
			public long member;
			public int matching;
			public int asked;

			public long Other(long uid)
			{
				return uid == organizer ? member : organizer;
			}
		}

		public Community(int port, X509Certificate2 certificate, Func<string, Owned> accounts, GameServer game)
		{
			m_accounts = accounts;
			m_game = game;
			m_listener = new TlsListener(port, certificate, m_lock, c => Send(c, new cm2c.ntf_start_authentication()), Received, Closed);
			Console.WriteLine("community server: 127.0.0.1:{0}", port);
		}

		public static Community Start(Func<string, Owned> accounts, GameServer game, X509Certificate2 certificate)
		{
			return new Community(PORT, certificate, accounts, game);
		}

		public void Dispose()
		{
			m_listener.Dispose();
		}

		private static void Send(Connection connection, header message)
		{
			connection.Send(message.get_message_id(), Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message)));
		}

		private void Tell(long account_uid, header message)
		{
			Connection connection;
			if (m_online.TryGetValue(account_uid, out connection))
				Send(connection, message);
		}

		private static int Constant(string key)
		{
			return GameDB.instance.FindConstance(key);
		}

		private static FRIEND Row(Owned owned)
		{
			var account = owned.account_info;
			return new FRIEND { FRIEND_ACCOUNT_UID = account.ACCOUNT_UID, NICKNAME = account.NICKNAME, USER_GRADE_ID = account.USER_GRADE_ID, USE_CHARACTER_ID = account.USE_CHARACTER_ID, POLY = account.POLY, LAST_LOGIN_DATE = account.LAST_LOGIN_DATE };
		}

		private static FRIEND_RECOMMEND Recommend(Owned owned)
		{
			return new FRIEND_RECOMMEND { ACCOUNT_UID = owned.account_info.ACCOUNT_UID, USE_CHARACTER_ID = owned.account_info.USE_CHARACTER_ID, LAST_LOGIN_DATE = owned.account_info.LAST_LOGIN_DATE };
		}

		private void Received(Connection connection, ushort id, byte[] body)
		{
			Type type = extentions.get_message_type(id);
			var message = type == null ? null : JsonConvert.DeserializeObject(Encoding.UTF8.GetString(body), type) as header;
			if (message is c2cm.req_authentication)
			{
				SignIn(connection, (c2cm.req_authentication)message);
				return;
			}
			if (message == null || connection.owner == null)
			{
				Console.WriteLine("community server: message {0} ignored", id);
				return;
			}

			Owned me = connection.owner;
			long my_uid = me.account_info.ACCOUNT_UID;
			switch (message)
			{
			case c2cm.req_enter_channel q:
				if (q.chat_group_type != chat_group_type.id.normal && q.chat_group_type != chat_group_type.id.club)
				{
					Send(connection, new cm2c.rep_enter_channel { result = result_code.fail, chat_group_type = q.chat_group_type, channel_uid = -1 });
					break;
				}
				if (q.channel_uid != Channel(my_uid))
					Entered(connection, my_uid, Room(q.channel_uid) ? q.channel_uid : Room());
				break;

			case c2cm.req_move_channel q:
				var moved = new cm2c.rep_move_channel();
				if (q.channel_uid < 1 || q.channel_uid > CHANNELS)
					moved.result = result_code.failed_to_move_channel_invalid_channel_id;
				else if (q.channel_uid != Channel(my_uid) && !Room(q.channel_uid))
					moved.result = result_code.failed_to_move_channel_not_enough_space;
				moved.channel_uid = moved.result == result_code.succeed ? q.channel_uid : Channel(my_uid);
				Send(connection, moved);
				if (moved.result == result_code.succeed)
					Entered(connection, my_uid, q.channel_uid, chat_group_type.id.club);
				break;

			case c2cm.req_send_message q:
				Say(connection, me, q);
				break;

			case c2cm.req_notice_message _:
				Send(connection, new cm2c.rep_notice_message { type = notice_type.CHAT, notice_msg_List = new List<string>(m_notices) });
				break;

			case c2cm.req_user_profile q:
				Owned target;
				if (!m_known.TryGetValue(q.account_uid, out target))
				{
					Send(connection, new cm2c.rep_user_profile { result = result_code.failed_to_get_user_profile_target_logout });
					break;
				}
				var deck = target.deck_list.Find(d => d.DECK_NUM == 1);
				Send(connection, new cm2c.rep_user_profile
				{
					target_account_info = target.account_info,
					target_user_character_info = target.character_list.Find(c => c.CHARACTER_ID == target.account_info.USE_CHARACTER_ID),
					starcard_list = target.starcard_list.Where(card => deck != null && typeof(DECK).GetProperties().Any(p => p.Name.StartsWith("DECK_SLOT_") && (long)p.GetValue(deck) == card.STARCARD_UID)).ToList(),
				});
				break;

			case c2cm.req_friend_is_online _:
				Send(connection, new cm2c.rep_friend_is_online { friend_is_online_list = me.friend_list.Select(f => new KeyValuePair<long, bool>(f.FRIEND_ACCOUNT_UID, m_online.ContainsKey(f.FRIEND_ACCOUNT_UID))).ToList() });
				break;

			case c2cm.req_friend_search q:
				var found = m_known.Values.FirstOrDefault(o => !string.IsNullOrEmpty(q.friend_nickname) && o.account_info.NICKNAME == q.friend_nickname);
				if (found == null)
					Send(connection, new cm2c.rep_friend_search { result = result_code.failed_to_friend_search_invalid_nickname });
				else if (found == me)
					Send(connection, new cm2c.rep_friend_search { result = result_code.failed_to_friend_search_it_is_me });
				else
					Send(connection, new cm2c.rep_friend_search { search_friend_info = Recommend(found) });
				break;

			case c2cm.req_recommend_friend_list _:
				var linked = new HashSet<long>(me.friend_list.Concat(me.request_list).Concat(me.response_list).Select(f => f.FRIEND_ACCOUNT_UID)) { my_uid };
				Send(connection, new cm2c.rep_recommend_friend_list
				{
					recommend_list = m_known.Values.Where(o => !linked.Contains(o.account_info.ACCOUNT_UID))
						.OrderBy(o => Math.Abs(o.account_info.LEV - me.account_info.LEV)).Take(RECOMMENDS).Select(Recommend).ToList(),
				});
				break;

			case c2cm.req_request_friend q:
				RequestFriend(connection, me, q.friend_account_uid);
				break;

			case c2cm.req_accept_friend q:
				AcceptFriend(connection, me, q.friend_account_uid);
				break;

			case c2cm.req_reject_friend q:
				Owned other;
				m_known.TryGetValue(q.friend_account_uid, out other);
				var rejected = new cm2c.rep_reject_friend { delete_friend_account_uid = q.friend_account_uid };
				// The same answer declines a request received and takes back one sent.
				if (other != null && (me.response_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == q.friend_account_uid) + other.request_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == my_uid) > 0
					|| me.request_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == q.friend_account_uid) + other.response_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == my_uid) > 0))
					Tell(q.friend_account_uid, new cm2c.ntf_reject_friend { is_new = true });
				else
					rejected.result = result_code.fail;
				rejected.friend_response_count = (byte)me.response_list.Count;
				Send(connection, rejected);
				break;

			case c2cm.req_delete_friend q:
				DeleteFriend(connection, me, q.friend_account_uid);
				break;

			case c2cm.req_present q:
				var row = me.friend_list.Find(f => f.FRIEND_ACCOUNT_UID == q.friend_account_uid);
				if (row == null || !Present(me, row))
				{
					Send(connection, new cm2c.rep_present { result = result_code.fail, friend_account_uid = q.friend_account_uid });
					break;
				}
				Send(connection, new cm2c.rep_present { friend_account_uid = row.FRIEND_ACCOUNT_UID, present_count = row.PRESENT_COUNT, gold = me.account_info.GOLD, delta_gold = PRESENT_GOLD, last_present_date = row.LAST_PRESENT_DATE });
				break;

			case c2cm.req_all_present _:
				var sent = me.friend_list.Where(f => Present(me, f)).ToList();
				Send(connection, new cm2c.rep_all_present
				{
					result = sent.Count == 0 ? result_code.fail : result_code.succeed,
					present_list = sent.Select(f => new KeyValuePair<long, byte>(f.FRIEND_ACCOUNT_UID, f.PRESENT_COUNT)).ToList(),
					gold = me.account_info.GOLD,
					delta_gold = sent.Count * PRESENT_GOLD,
					last_present_date = DateTime.Now,
				});
				break;

			case c2cm.req_reward_dia q:
				var gifted = me.friend_list.Find(f => f.FRIEND_ACCOUNT_UID == q.friend_account_uid);
				var taken = new cm2c.rep_reward_dia { friend_account_uid = q.friend_account_uid };
				if (gifted == null || gifted.PRESENT_COUNT < Constant("FriendGiftCount"))
					taken.result = result_code.fail;
				else
				{
					gifted.PRESENT_COUNT = 0;
					me.account_info.FREE_DIA += PRESENT_DIA;
					taken.present_count = gifted.PRESENT_COUNT;
					taken.delta_free_dia = PRESENT_DIA;
				}
				taken.free_dia = me.account_info.FREE_DIA;
				Send(connection, taken);
				break;

			case c2cm.req_make_party q:
				MakeParty(connection, me, q.friend_account_uid);
				break;

			case c2cm.rep_make_party q:
				AnswerParty(connection, me, q.friend_account_uid, q.accept);
				break;

			case c2cm.ntf_cancel_party q:
				if (m_invites.Remove(Tuple.Create(my_uid, q.friend_account_uid)))
					Tell(q.friend_account_uid, new cm2c.ntf_cancel_party { friend_account_uid = my_uid });
				break;

			case c2cm.ntf_destroy_party _:
				Disband(my_uid);
				break;

			case c2cm.req_join_party_match q:
				PartyMatch(connection, my_uid, q.game_info_id);
				break;

			case c2cm.req_cancel_party_match _:
				Party party;
				if (!m_parties.TryGetValue(my_uid, out party) || party.matching == 0)
				{
					Send(connection, new cm2c.rep_cancel_party_match { result = result_code.fail });
					break;
				}
				party.matching = 0;
				Tell(party.organizer, new cm2c.rep_cancel_party_match());
				Tell(party.member, new cm2c.rep_cancel_party_match());
				break;

			default:
				Console.WriteLine("community server: message {0} ignored", id);
				break;
			}
		}

		#region Sign-in and channels
		private void SignIn(Connection connection, c2cm.req_authentication q)
		{
			Owned owner;
			if (!others.TryGetValue(q.web_session_id ?? string.Empty, out owner))
				owner = m_accounts(q.web_session_id);
			if (owner == null)
			{
				Send(connection, new cm2c.rep_authentication { result = result_code.fail });
				return;
			}

			long uid = owner.account_info.ACCOUNT_UID;
			Connection before;
			if (m_online.TryGetValue(uid, out before) && before != connection)
				before.Close();
			connection.owner = owner;
			m_known[uid] = owner;
			m_online[uid] = connection;
			Send(connection, new cm2c.rep_authentication());

			// The client asks for no channel: the server puts it in one.
			Entered(connection, uid, Room());
		}

		private void Closed(Connection connection)
		{
			if (connection.owner == null)
				return;
			long uid = connection.owner.account_info.ACCOUNT_UID;
			Connection now;
			if (!m_online.TryGetValue(uid, out now) || now != connection)
				return;

			m_online.Remove(uid);
			m_channel_of.Remove(uid);
			foreach (var invite in m_invites.Keys.Where(k => k.Item1 == uid || k.Item2 == uid).ToList())
			{
				m_invites.Remove(invite);
				if (invite.Item1 == uid)
					Tell(invite.Item2, new cm2c.ntf_cancel_party { friend_account_uid = uid });
			}
			Disband(uid);
		}

		private int Channel(long uid)
		{
			int channel;
			return m_channel_of.TryGetValue(uid, out channel) ? channel : -1;
		}

		private bool Room(int channel)
		{
			return channel >= 1 && channel <= CHANNELS && m_channel_of.Values.Count(c => c == channel) < CHANNEL_SIZE;
		}

		/// <summary>
		/// The first channel with room; the last one takes the overflow.
		/// </summary>
		private int Room()
		{
			for (int channel = 1; channel < CHANNELS; channel++)
				if (Room(channel))
					return channel;
			return CHANNELS;
		}

		/// <summary>
		/// One channel holds both of a player's chat groups: the normal one and the club one, which the chat window
		/// sends through.
		/// </summary>
		private void Entered(Connection connection, long uid, int channel, params chat_group_type.id[] groups)
		{
			m_channel_of[uid] = channel;
			foreach (var group in groups.Length == 0 ? new[] { chat_group_type.id.normal, chat_group_type.id.club } : groups)
				Send(connection, new cm2c.rep_enter_channel { chat_group_type = group, channel_uid = channel });
		}

		/// <summary>
		/// A chat line goes to everyone in the sender's channel, the sender too; an achievement (the all-message range)
		/// to everyone signed in, worded by the server.
		/// </summary>
		private void Say(Connection connection, Owned me, c2cm.req_send_message q)
		{
			long uid = me.account_info.ACCOUNT_UID;
			var line = new cm2c.rep_send_message { channel_uid = q.channel_uid, account_uid = uid, nickname = me.account_info.NICKNAME, chat_data_type = q.chat_data_type, object_id = q.object_id, message_str = q.message_str };
			IEnumerable<long> to;
			if (q.chat_data_type >= chat_data_type.id.start_all_msg && q.chat_data_type < chat_data_type.id.end_all_msg)
			{
				line.message_str = new make_chat_msg_impl().make_all_send_msg(q.chat_data_type, line.nickname, q.object_id);
				to = m_online.Keys;
			}
			else if ((q.chat_data_type == chat_data_type.id.normal_chat || q.chat_data_type == chat_data_type.id.guild_chat) && q.channel_uid == Channel(uid) && !string.IsNullOrWhiteSpace(q.message_str))
				to = m_channel_of.Where(p => p.Value == q.channel_uid).Select(p => p.Key);
			else
				to = Enumerable.Empty<long>();

			if (string.IsNullOrEmpty(line.message_str) || !to.Any())
			{
				Send(connection, new cm2c.rep_send_message { result = result_code.fail, channel_uid = q.channel_uid, chat_data_type = chat_data_type.id.none });
				return;
			}
			foreach (long listener in to.ToList())
				Tell(listener, line);
		}
		#endregion

		#region Notices
		/// <summary>
		/// An operator's console line, "notice chat|top|popup text": the notice goes to every player signed in, and a
		/// chat notice is kept for the chat window's notice list. Says what was done, or why the line was not read.
		/// </summary>
		public string Notice(string line)
		{
			string[] words = (line ?? string.Empty).Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0] != "notice")
				return "console: unknown command (notice chat|top|popup text)";
			string name = words.Length > 1 ? Enum.GetNames(typeof(notice_type)).FirstOrDefault(n => n.Equals(words[1], StringComparison.OrdinalIgnoreCase)) : null;
			if (name == null)
				return "console: a notice is chat, top or popup (notice chat|top|popup text)";
			if (words.Length < 3)
				return "console: the notice has no text (notice chat|top|popup text)";

			var notice = new cm2c.ntf_notice { type = (notice_type)Enum.Parse(typeof(notice_type), name), notice_msg = words[2] };
			lock (m_lock)
			{
				if (notice.type == notice_type.CHAT)
					m_notices.Add(notice.notice_msg);
				foreach (var connection in m_online.Values.ToList())
					Send(connection, notice);
				return string.Format("community server: {0} notice sent to {1} player(s)", name.ToLowerInvariant(), m_online.Count);
			}
		}
		#endregion

		#region Friends
		private void RequestFriend(Connection connection, Owned me, long friend_uid)
		{
			long uid = me.account_info.ACCOUNT_UID;
			int limit = Constant("Friend_List_Request_Count");
			Owned other;
			var answer = new cm2c.rep_request_friend();
			if (!m_known.TryGetValue(friend_uid, out other))
				answer.result = result_code.fail;
			else if (friend_uid == uid)
				answer.result = result_code.failed_to_friend_request_it_is_me;
			else if (me.friend_list.Exists(f => f.FRIEND_ACCOUNT_UID == friend_uid) || me.request_list.Exists(f => f.FRIEND_ACCOUNT_UID == friend_uid))
				answer.result = result_code.failed_to_friend_request_it_is_friend;
			else if (me.delete_list.Exists(f => f.FRIEND_ACCOUNT_UID == friend_uid))
				answer.result = result_code.failed_to_request_friend_today_delete_friend;
			else if (me.request_list.Count >= limit)
				answer.result = result_code.failed_to_request_friend_request_count_limit;
			else if (other.response_list.Count >= limit)
				answer.result = result_code.failed_to_request_friend_response_count_limit;
			else
			{
				answer.request_frined_info = Row(other);
				me.request_list.Add(answer.request_frined_info);
				other.response_list.Add(Row(me));
				Tell(friend_uid, new cm2c.ntf_response_friend { is_new = true });
			}
			answer.friend_request_count = (byte)me.request_list.Count;
			Send(connection, answer);
		}

		private void AcceptFriend(Connection connection, Owned me, long friend_uid)
		{
			long uid = me.account_info.ACCOUNT_UID;
			Owned other;
			var answer = new cm2c.rep_accept_friend();
			if (!m_known.TryGetValue(friend_uid, out other) || !me.response_list.Exists(f => f.FRIEND_ACCOUNT_UID == friend_uid))
				answer.result = result_code.fail;
			else if (me.friend_list.Count >= Constant("Friend_List_Max") || other.friend_list.Count >= Constant("Friend_List_Max"))
				answer.result = result_code.failed_to_accept_friend_max_limit;
			else
			{
				me.response_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == friend_uid);
				other.request_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == uid);
				answer.friend_info = Row(other);
				me.friend_list.Add(answer.friend_info);
				other.friend_list.Add(Row(me));
				Tell(friend_uid, new cm2c.ntf_accept_friend { is_new = true });
			}
			answer.friend_count = (byte)me.friend_list.Count;
			Send(connection, answer);
		}

		private void DeleteFriend(Connection connection, Owned me, long friend_uid)
		{
			long uid = me.account_info.ACCOUNT_UID;
			var row = me.friend_list.Find(f => f.FRIEND_ACCOUNT_UID == friend_uid);
			var answer = new cm2c.rep_delete_friend { delete_friend_account_uid = friend_uid };
			if (row == null || me.delete_list.Count >= Constant("FriendsDayDeleteLimit"))
				answer.result = result_code.fail;
			else
			{
				Party party;
				if (m_parties.TryGetValue(uid, out party) && party.Other(uid) == friend_uid)
					Disband(uid);
				me.friend_list.Remove(row);
				me.delete_list.Add(row);
				Owned other;
				if (m_known.TryGetValue(friend_uid, out other))
					other.friend_list.RemoveAll(f => f.FRIEND_ACCOUNT_UID == uid);
				Tell(friend_uid, new cm2c.ntf_delete_friend { is_new = true });
			}
			answer.friend_delete_count = (byte)me.delete_list.Count;
			answer.friend_count = (byte)me.friend_list.Count;
			Send(connection, answer);
		}

		/// <summary>
		/// One present a day to each friend: the sender's row for the friend counts the presents sent, and at
		/// FriendGiftCount (where the client's CheckFriend_AllSend stops) no more go until the dia is taken.
		/// </summary>
		private bool Present(Owned me, FRIEND row)
		{
			if (row.LAST_PRESENT_DATE.Date == DateTime.Today || row.PRESENT_COUNT >= Constant("FriendGiftCount"))
				return false;
			row.LAST_PRESENT_DATE = DateTime.Now;
			row.PRESENT_COUNT++;
			me.account_info.GOLD += PRESENT_GOLD;
			return true;
		}
		#endregion

		#region Party
		private void MakeParty(Connection connection, Owned me, long friend_uid)
		{
			long uid = me.account_info.ACCOUNT_UID;
			var result = result_code.succeed;
			if (!me.friend_list.Exists(f => f.FRIEND_ACCOUNT_UID == friend_uid))
				result = result_code.failed_to_make_party_not_a_friend;
			else if (!m_online.ContainsKey(friend_uid))
				result = result_code.failed_to_make_party_friend_not_online;
			else if (m_parties.ContainsKey(uid) || m_parties.ContainsKey(friend_uid))
				result = result_code.failed_to_make_party_friend_already_join_party;
			if (result != result_code.succeed)
			{
				Send(connection, new cm2c.req_make_party { result = result, friend_account_uid = friend_uid });
				return;
			}

			var now = DateTime.UtcNow;
			m_invites[Tuple.Create(uid, friend_uid)] = now;
			Tell(friend_uid, new cm2c.req_make_party { friend_account_uid = uid, request_time = now, friend_info = Row(me) });
		}

		/// <summary>
		/// The invited friend's answer, within FriendPartyMatching_WaitTime; both sides hear it.
		/// </summary>
		private void AnswerParty(Connection connection, Owned me, long organizer, bool accept)
		{
			long uid = me.account_info.ACCOUNT_UID;
			var invite = Tuple.Create(organizer, uid);
			DateTime asked;
			var result = result_code.succeed;
			if (!m_invites.TryGetValue(invite, out asked) || DateTime.UtcNow - asked > TimeSpan.FromSeconds(Constant("FriendPartyMatching_WaitTime")))
				result = result_code.failed_to_make_party;
			else if (accept && (m_parties.ContainsKey(uid) || m_parties.ContainsKey(organizer)))
				result = result_code.failed_to_make_party_friend_already_join_party;
			m_invites.Remove(invite);
			if (result != result_code.succeed)
			{
				Send(connection, new cm2c.rep_make_party { result = result, friend_account_uid = organizer });
				return;
			}

			if (accept)
				m_parties[uid] = m_parties[organizer] = new Party { uid = ++m_last_party_uid, organizer = organizer, member = uid };
			var now = DateTime.UtcNow;
			Tell(organizer, new cm2c.rep_make_party { friend_account_uid = uid, accept = accept, response_time = now });
			Send(connection, new cm2c.rep_make_party { friend_account_uid = organizer, accept = accept, response_time = now });
		}

		private void Disband(long uid)
		{
			Party party;
			if (!m_parties.TryGetValue(uid, out party))
				return;
			m_parties.Remove(party.organizer);
			m_parties.Remove(party.member);
			Tell(party.organizer, new cm2c.ntf_destroy_party { friend_account_uid = party.member, party_uid = party.uid });
			Tell(party.member, new cm2c.ntf_destroy_party { friend_account_uid = party.organizer, party_uid = party.uid });
		}

		/// <summary>
		/// Both members of the party go into one stage, after the wait unless the match is cancelled first.
		/// </summary>
		private void PartyMatch(Connection connection, long uid, int game_info_id)
		{
			Party party;
			if (!m_parties.TryGetValue(uid, out party) || party.matching != 0 || !m_online.ContainsKey(party.Other(uid)) || GameDB.instance.FindGameInfo(game_info_id) == null)
			{
				Send(connection, new cm2c.rep_join_party_match { result = result_code.fail });
				return;
			}

			int matching = party.matching = ++party.asked;
			Tell(party.organizer, new cm2c.rep_join_party_match { estimate_time = match_wait });
			Tell(party.member, new cm2c.rep_join_party_match { estimate_time = match_wait });
			TlsListener.Later(m_lock, match_wait, () =>
			{
				Party now;
				if (!m_parties.TryGetValue(uid, out now) || now != party || party.matching != matching)
					return;
				party.matching = 0;
				long stage_uid = m_game.MakeStage(game_info_id, new[] { m_known[party.organizer], m_known[party.member] });
				Tell(party.organizer, new cm2c.ntf_succeed_party_match(GameServer.HOST, (ushort)m_game.game_port, stage_uid));
				Tell(party.member, new cm2c.ntf_succeed_party_match(GameServer.HOST, (ushort)m_game.game_port, stage_uid));
			});
		}
		#endregion
	}
}
