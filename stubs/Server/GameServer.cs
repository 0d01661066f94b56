// Stands in for the game's match and game servers: matchmaking (authenticate, join, cancel) makes a stage, which the game server plays as a short game (turn order, one dice roll each, the end with rewards) over TLS with protobuf bodies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using common;
using common.dto.game;
using common.logic.game;
using common.net.msg.game;
using common.protocol;
using GDS_ClientDefine;
using ProtoBuf;

namespace StandIn.Server
{
	public sealed class GameServer : IDisposable
	{
		// The match server's port in the server list (ServerConfig) and ServerIP.cs.
		public const int MATCH_PORT = 2012;
		public const int GAME_PORT = 2022;
		// The host both servers give out: a loopback name (RFC 6761), as the client refuses an address under 10 characters.
		public const string HOST = "game.localhost";
		private const int STAGE_USERS = 2;

		private readonly object m_lock = new object();
		private readonly Func<string, Owned> m_accounts;
		private readonly TlsListener m_match;
		private readonly TlsListener m_game;
		private readonly protocol_serializer m_serializer = new protocol_serializer();
		private readonly List<Waiting> m_waiting = new List<Waiting>();
		private readonly Dictionary<long, Stage> m_stages = new Dictionary<long, Stage>();
		private readonly Random m_random = new Random();
		private long m_last_stage_uid;
		private long m_last_bot_uid = 900000000;

		public int game_port { get; private set; }

		/// <summary>
		/// How long a player waits for others before the match is filled with computer players.
		/// </summary>
		public TimeSpan match_wait = TimeSpan.FromSeconds(2);

		/// <summary>
		/// How long a player has for an action before the server acts for him.
		/// </summary>
		public TimeSpan action_time = TimeSpan.FromSeconds(10);

		private class Waiting
		{
			public Connection connection;
			public int game_info_id;
		}

		private class Stage
		{
			public long uid;
			public GDS_GameInfo info;
			public List<user_info> users = new List<user_info>();
			public Dictionary<long, Owned> owners = new Dictionary<long, Owned>();
			public Dictionary<long, Connection> joined = new Dictionary<long, Connection>();
			public bool started;
			public bool finished;
			public int sequence_no;
			public int asked;
			public int action_id;
			public List<long> choices;
			public HashSet<long> pending = new HashSet<long>();
			public Dictionary<long, int> cards = new Dictionary<long, int>();
			public List<long> order = new List<long>();
			public int turn;
			public game_status status = new game_status();
			public Dictionary<long, game_status_player> players = new Dictionary<long, game_status_player>();
		}

		public GameServer(int match_port, int game_port, X509Certificate2 certificate, Func<string, Owned> accounts)
		{
			register.registration();
			m_accounts = accounts;
			this.game_port = game_port;
			m_match = new TlsListener(match_port, certificate, m_lock, Greet, Match, Left);
			m_game = new TlsListener(game_port, certificate, m_lock, Greet, Game, Left);
			Console.WriteLine("match server: 127.0.0.1:{0}, game server: 127.0.0.1:{1}", match_port, game_port);
		}

		public static GameServer Start(Func<string, Owned> accounts, X509Certificate2 certificate)
		{
			return new GameServer(MATCH_PORT, GAME_PORT, certificate, accounts);
		}

		public void Dispose()
		{
			m_match.Dispose();
			m_game.Dispose();
		}

		#region Frames
		private void Send(Connection connection, object message)
		{
			if (connection == null)
				return;
			var id = (message_id)message.GetType().GetProperty("msg_id").GetValue(message);
			var body = new MemoryStream();
			m_serializer.SerializeWithLengthPrefix(body, message, message.GetType(), PrefixStyle.Base128, 0);
			connection.Send((ushort)id, body.ToArray());
		}

		private void Greet(Connection connection)
		{
			Send(connection, new sys_connect());
		}

		private object Read(ushort id, byte[] body)
		{
			Type type = register.find((message_id)id);
			return type == null ? null : m_serializer.DeserializeWithLengthPrefix(new MemoryStream(body), null, type, PrefixStyle.Base128, 0);
		}
		#endregion

		#region Match
		private void Match(Connection connection, ushort id, byte[] body)
		{
			switch (Read(id, body))
			{
			case common.protocol.c2m.req_authentication q:
				connection.owner = m_accounts(q.web_session_id);
				Send(connection, new common.protocol.m2c.rep_authentication
				{
					result = (ushort)(connection.owner == null ? result_code.fail : result_code.succeed),
					auth_token = connection.owner == null ? string.Empty : Guid.NewGuid().ToString("N"),
				});
				break;

			case common.protocol.c2m.req_join_match q:
				Send(connection, new common.protocol.m2c.rep_join_match { result = (ushort)Join(connection, q.game_info_id) });
				break;

			case common.protocol.c2m.req_cancel_match _:
				Send(connection, new common.protocol.m2c.rep_cancel_match { result = (ushort)Cancel(connection) });
				break;

			default:
				Console.WriteLine("match server: message {0} ignored", id);
				break;
			}
		}

		private result_code Join(Connection connection, int game_info_id)
		{
			if (connection.owner == null || GameDB.instance.FindGameInfo(game_info_id) == null)
				return result_code.fail;
			long account = connection.owner.account_info.ACCOUNT_UID;
			if (m_waiting.Any(w => w.connection.owner.account_info.ACCOUNT_UID == account) || Playing(account) != null)
				return result_code.already_joined_match_process;

			m_waiting.Add(new Waiting { connection = connection, game_info_id = game_info_id });
			var same = m_waiting.Where(w => w.game_info_id == game_info_id).ToList();
			if (same.Count >= STAGE_USERS)
				MatchMade(same.Take(STAGE_USERS).ToList());
			else
				Later(match_wait, () => MatchMade(m_waiting.Where(w => w.game_info_id == game_info_id).ToList()));
			return result_code.succeed;
		}

		private result_code Cancel(Connection connection)
		{
			if (m_waiting.RemoveAll(w => w.connection == connection) > 0)
				return result_code.succeed;
			return connection.owner != null && Playing(connection.owner.account_info.ACCOUNT_UID) != null
				? result_code.CANCLE_FAILED_CAUSED_MATCH_FINISHED
				: result_code.failed_to_cancel_match;
		}

		private void MatchMade(List<Waiting> match)
		{
			if (match.Count == 0)
				return;
			foreach (var waiting in match)
				m_waiting.Remove(waiting);
			long stage_uid = NewStage(match[0].game_info_id, match.Select(w => w.connection.owner));
			foreach (var waiting in match)
				Send(waiting.connection, new common.protocol.m2c.ntf_succeed_match { result = (ushort)result_code.succeed, ip = HOST, port = game_port, stage_uid = stage_uid });
		}

		private void Left(Connection connection)
		{
			m_waiting.RemoveAll(w => w.connection == connection);
			foreach (var stage in m_stages.Values)
				foreach (var pair in stage.joined.Where(p => p.Value == connection).ToList())
					stage.joined.Remove(pair.Key);
		}

		/// <summary>
		/// Closes the server's side of the player's game connection, as a lost network would.
		/// </summary>
		public void Drop(long account_uid)
		{
			lock (m_lock)
				foreach (var stage in m_stages.Values)
					if (stage.joined.ContainsKey(account_uid))
						stage.joined[account_uid].Close();
		}

		private void Later(TimeSpan delay, Action action)
		{
			TlsListener.Later(m_lock, delay, action);
		}
		#endregion

		#region Stage
		/// <summary>
		/// Makes a stage of the game info for the given players, computer players filling the seats left; each player
		/// pays the entry and the stage becomes the one their account re-enters. A party match comes in here too.
		/// </summary>
		public long MakeStage(int game_info_id, IEnumerable<Owned> owners)
		{
			lock (m_lock)
				return NewStage(game_info_id, owners);
		}

		private long NewStage(int game_info_id, IEnumerable<Owned> owners)
		{
			var stage = new Stage { uid = ++m_last_stage_uid, info = GameDB.instance.FindGameInfo(game_info_id) };
			var db = GameDB.instance;
			foreach (var owner in owners)
			{
				var account = owner.account_info;
				var dice = owner.dice_list.Find(d => d.ISUSE_DICE == 1);
				var back = owner.starcard_back_list.Find(b => b.ISUSE_STARCARD_BACK == 1);
				var deck = owner.deck_list.Find(d => d.DECK_NUM == 1);
				var user = new user_info
				{
					account_uid = account.ACCOUNT_UID,
					name = account.NICKNAME,
					mcc_code = account.MCC,
					account_exp = account.EXP,
					poly = account.POLY,
					is_real_user = true,
					character_id = account.USE_CHARACTER_ID,
					dice_id = dice == null ? 0 : dice.DICE_ID,
					dice_lvl = dice == null ? 0 : dice.LEV,
					starcard_back_id = back == null ? 0 : back.STARCARD_BACK_ID,
				};
				if (deck != null)
					foreach (var card in owner.starcard_list.Where(c => c.STARCARD_UID != 0 && typeof(common.dto.web.DECK).GetProperties().Any(p => p.Name.StartsWith("DECK_SLOT_") && (long)p.GetValue(deck) == c.STARCARD_UID)))
						user.all_star_cards.Add(new star_card { id_instance = card.STARCARD_UID, id_db = card.STARCARD_ID, grade = (GDE_StarCardGrade)card.GRADE });
				stage.users.Add(user);
				stage.owners[account.ACCOUNT_UID] = owner;

				account.POLY -= stage.info.ReqPoly;
				account.STAGE_UID = stage.uid;
				owner.stage_info = new common.dto.web.STAGE { STAGE_UID = stage.uid, IP = HOST, PORT = (ushort)game_port, GAMEINFO_ID = game_info_id };
			}
			while (stage.users.Count < STAGE_USERS)
			{
				long uid = ++m_last_bot_uid;
				stage.users.Add(new user_info
				{
					account_uid = uid,
					name = "CPU " + (uid % 1000),
					poly = stage.info.ReqPoly,
					character_id = db.DB_Character.DataList.Keys.Min(),
					dice_id = db.DB_Dice.DataList.Keys.Min(),
					dice_lvl = 1,
					starcard_back_id = db.DB_StarCardBack.DataList.Keys.Min(),
				});
			}
			for (int i = 0; i < stage.users.Count; i++)
				stage.users[i].team_color = i % 2 == 0 ? GDE_TeamColor.RED : GDE_TeamColor.BLUE;

			m_stages[stage.uid] = stage;
			return stage.uid;
		}

		private Stage Playing(long account_uid)
		{
			return m_stages.Values.FirstOrDefault(s => !s.finished && s.owners.ContainsKey(account_uid));
		}

		private void Game(Connection connection, ushort id, byte[] body)
		{
			object message = Read(id, body);
			if (message is common.protocol.c2g.req_acthentication auth)
			{
				connection.owner = m_accounts(auth.web_session_id);
				Send(connection, new common.protocol.g2c.rep_authentication { result = (ushort)(connection.owner == null ? result_code.fail : result_code.succeed) });
				return;
			}

			long me = connection.owner == null ? 0 : connection.owner.account_info.ACCOUNT_UID;
			Stage stage;
			switch (message)
			{
			case common.protocol.c2g.req_join_stage q:
				m_stages.TryGetValue(q.stage_uid, out stage);
				var joined = StageResult(stage, me);
				if (joined == result_code.succeed && stage.started)
					joined = result_code.try_again_reenter;
				Send(connection, new common.protocol.g2c.rep_join_stage { result = (ushort)joined });
				if (joined == result_code.succeed)
					Enter(stage, me, connection);
				break;

			case common.protocol.c2g.req_validate_stage q:
				m_stages.TryGetValue(q.stage_uid, out stage);
				var valid = StageResult(stage, me);
				Send(connection, new common.protocol.g2c.rep_validate_stage { result = (ushort)(valid == result_code.stage_already_finished ? result_code.SUCCESS_FINISH : valid) });
				break;

			case common.protocol.c2g.req_reenter_stage q:
				m_stages.TryGetValue(q.stage_uid, out stage);
				var reentered = StageResult(stage, me);
				var again = new common.protocol.g2c.rep_reenter_stage { result = (ushort)reentered };
				if (reentered == result_code.succeed)
				{
					again.map_index = stage.info.ID;
					again.all_users.AddRange(stage.users.export_to_protocol());
					again.game_status = stage.status.export_to_protocol();
				}
				Send(connection, again);
				if (reentered == result_code.succeed)
				{
					Enter(stage, me, connection);
					if (stage.pending.Contains(me))
						Send(connection, Ask(stage));
				}
				break;

			case common.protocol.c2g.rep_player_action q:
				stage = Playing(me);
				if (stage != null && stage.pending.Contains(me) && q.action_id == stage.action_id)
					Acted(stage, me, q.user_selection_list);
				break;

			case common.protocol.c2g.req_auto_play q:
				stage = Playing(me);
				if (stage == null)
					break;
				stage.users.Find(u => u.account_uid == me).is_auto_play = q.bAuto;
				Broadcast(stage, new common.protocol.g2c.ntf_auto_play { user_id = me, is_auto_play = q.bAuto });
				if (q.bAuto && stage.pending.Contains(me))
					Acted(stage, me, null);
				break;

			case common.protocol.c2g.req_exit_game _:
				stage = Playing(me);
				if (stage == null)
					break;
				Broadcast(stage, new common.protocol.g2c.ntf_exit_game { user_id = me });
				stage.joined.Remove(me);
				stage.users.Find(u => u.account_uid == me).is_auto_play = true;
				if (stage.pending.Contains(me))
					Acted(stage, me, null);
				break;

			default:
				Console.WriteLine("game server: message {0} ignored", id);
				break;
			}
		}

		private static result_code StageResult(Stage stage, long me)
		{
			if (stage == null || !stage.owners.ContainsKey(me))
				return result_code.does_not_exists_stage;
			return stage.finished ? result_code.stage_already_finished : result_code.succeed;
		}

		/// <summary>
		/// The game begins once every player of the stage is in; until then the ones in wait.
		/// </summary>
		private void Enter(Stage stage, long me, Connection connection)
		{
			stage.joined[me] = connection;
			if (stage.started)
				return;
			if (stage.owners.Keys.Any(uid => !stage.joined.ContainsKey(uid)))
			{
				Send(connection, new common.protocol.g2c.ntf_loading_wait());
				return;
			}

			stage.started = true;
			var ready = new common.protocol.g2c.ntf_ready_game { map_index = stage.info.ID, is_team_game = false };
			ready.all_users.AddRange(stage.users.export_to_protocol());
			Broadcast(stage, ready);
			Broadcast(stage, new common.protocol.g2c.ntf_show_all_player());
			Request(stage, PlayerActionID.PLAYORDER_CARD_SELECT, PlayerActionParam.MakeParam_PLAYORDER_CARD_SELECT(DateTime.UtcNow.Ticks, stage.users.Select(u => u.account_uid).ToList()), stage.users.Select(u => u.account_uid));
		}

		private void Broadcast(Stage stage, object message)
		{
			foreach (var connection in stage.joined.Values.ToList())
				Send(connection, message);
		}

		/// <summary>
		/// Asks the players for an action; computer players, players on auto play and those who let the time run out
		/// act at once or when it ends.
		/// </summary>
		private void Request(Stage stage, PlayerActionID action, List<long> choices, IEnumerable<long> who)
		{
			stage.action_id = (int)action;
			stage.choices = new List<long>(choices);
			int asked = ++stage.asked;
			var users = who.ToList();
			stage.pending.UnionWith(users);
			foreach (long uid in users)
			{
				foreach (var other in stage.joined.Where(p => p.Key != uid))
					Send(other.Value, new common.protocol.g2c.ntf_player_action { user_id = uid, action_id = stage.action_id });
				if (stage.owners.ContainsKey(uid) && !stage.users.Find(u => u.account_uid == uid).is_auto_play)
				{
					Connection connection;
					stage.joined.TryGetValue(uid, out connection);
					Send(connection, Ask(stage));
				}
				else
					Acted(stage, uid, null);
			}
			Later(action_time, () =>
			{
				foreach (long uid in stage.pending.ToList())
					if (stage.asked == asked && stage.pending.Contains(uid))
						Acted(stage, uid, null);
			});
		}

		private common.protocol.g2c.req_player_action Ask(Stage stage)
		{
			var ask = new common.protocol.g2c.req_player_action { action_id = stage.action_id, action_expired_time_utc = DateTime.UtcNow.Add(action_time).Ticks };
			ask.user_choice_list.AddRange(stage.choices);
			return ask;
		}

		/// <summary>
		/// The player's answer (UserSelectionParam), or none when the server acts for him: the order card he took, or
		/// the total his dice gauge stopped at.
		/// </summary>
		private void Acted(Stage stage, long uid, List<long> selection)
		{
			stage.pending.Remove(uid);
			Connection actor;
			if (stage.joined.TryGetValue(uid, out actor) && selection != null)
				Send(actor, new common.protocol.g2c.rep_player_action_result { result = (ushort)result_code.succeed });
			foreach (var other in stage.joined.Where(p => p.Key != uid))
				Send(other.Value, new common.protocol.g2c.ntf_player_action_result { user_id = uid });

			int chosen = 0, skill_block = 0;
			long who = 0;
			if ((PlayerActionID)stage.action_id == PlayerActionID.PLAYORDER_CARD_SELECT)
			{
				if (selection != null && selection.Count >= 2)
					UserSelectionParam.ParseParam_SelectOrderCard(selection, ref who, ref chosen);
				SelectCard(stage, uid, chosen);
			}
			else
			{
				if (selection != null && selection.Count >= 2)
					UserSelectionParam.ParseParam_DiceResult(selection, ref chosen, ref skill_block);
				Roll(stage, uid, chosen);
			}
		}

		private void SelectCard(Stage stage, long uid, int chosen)
		{
			var free = Enumerable.Range(1, stage.users.Count).Except(stage.cards.Values).ToList();
			stage.cards[uid] = free.Contains(chosen) ? chosen : free[m_random.Next(free.Count)];
			Broadcast(stage, new common.protocol.g2c.ntf_select_player_turn_order { user = uid, card_no = stage.cards[uid] });
			if (stage.cards.Count < stage.users.Count)
				return;

			stage.order = stage.cards.OrderBy(p => p.Value).Select(p => p.Key).ToList();
			var result = new common.protocol.g2c.ntf_select_player_turn_order_result();
			result.user_order.AddRange(stage.order);
			Broadcast(stage, result);

			int start = GameDB.instance.DB_Block.DataList.Values.First(b => b.BlockType == GDE_BlockType.START_POS).ID;
			foreach (long user in stage.order)
			{
				var player = new game_status_player { user_id = user, team_color = stage.users.Find(u => u.account_uid == user).team_color, money = stage.info.StartMoney, money_total = stage.info.StartMoney, current_block_id = start };
				stage.players[user] = player;
				stage.status.players.Add(player);
			}
			foreach (int block in GameDB.instance.DB_Block.DataList.Keys.OrderBy(k => k))
				stage.status.blocks.Add(new game_status_block { id = block });
			Broadcast(stage, new common.protocol.g2c.ntf_start_game { game_start_time_utc = DateTime.UtcNow.Ticks, game_status = stage.status.export_to_protocol() });
			NextTurn(stage);
		}

		private void Operation(Stage stage, GameOperationID id, List<long> param_list)
		{
			var operation = new game_operation { id = (int)id, sequence_no = ++stage.sequence_no };
			operation.param_list.AddRange(param_list);
			Broadcast(stage, new common.protocol.g2c.ntf_game_operation { game_operation = operation });
		}

		private void NextTurn(Stage stage)
		{
			if (stage.turn == stage.order.Count)
			{
				End(stage);
				return;
			}
			long who = stage.order[stage.turn];
			Operation(stage, GameOperationID.PLAYER_TURN_START, GameOperationParam.MakeParam_PLAYER_TURN_START(who, stage.turn + 1));
			Request(stage, PlayerActionID.ROLLING_DICE, PlayerActionParam.MakeParam_ROLLING_DICE(new List<int>(), new List<BlockWarningInfo>()), new[] { who });
		}

		/// <summary>
		/// The dice show the total the player aimed at (2 to 12), or a random throw; the piece goes round the board in
		/// block order, and passing or landing on the start square completes a world tour, which pays a tenth of the
		/// start money.
		/// </summary>
		private void Roll(Stage stage, long who, int total)
		{
			if (total < 2 || total > 12)
				total = m_random.Next(1, 7) + m_random.Next(1, 7);
			int dice1 = m_random.Next(Math.Max(1, total - 6), Math.Min(6, total - 1) + 1);
			Operation(stage, GameOperationID.ROLLING_DICE, GameOperationParam.MakeParam_ROLLING_DICE(who, dice1, total - dice1, false, false, 1));

			var blocks = GameDB.instance.DB_Block.DataList.Keys.OrderBy(k => k).ToList();
			var player = stage.players[who];
			int from = blocks.IndexOf(player.current_block_id);
			player.current_block_id = blocks[(from + total) % blocks.Count];
			Operation(stage, GameOperationID.MOVEPLAYER, GameOperationParam.MakeParam_MOVEPLAYER(WhyMove.ROLLING_DICE, who, player.current_block_id, new List<MovePassEvent>()));
			if (from + total >= blocks.Count)
			{
				Operation(stage, GameOperationID.SET_WORLD_TOUR_COUNT, GameOperationParam.MakeParam_SET_WORLD_TOUR_COUNT(who, ++player.world_tour_count));
				long bonus = stage.info.StartMoney / 10;
				player.money += bonus;
				player.money_total += bonus;
				Operation(stage, GameOperationID.GIVE_MONEY, GameOperationParam.MakeParam_GIVE_MONEY(WhatMoney.INCENTIVE, new List<TakeGiveMoneyInfo> { new TakeGiveMoneyInfo(who, bonus, player.money, player.money_total) }));
			}
			stage.turn++;
			NextTurn(stage);
		}

		/// <summary>
		/// The richest player wins (the first in turn order among equals) and takes every entry paid.
		/// </summary>
		private void End(Stage stage)
		{
			stage.finished = true;
			var winners = stage.order.OrderByDescending(uid => stage.players[uid].money_total).ToList();
			var money = winners.Select(uid => stage.players[uid].money_total).ToList();
			var concerts = winners.Select(uid => 0).ToList();
			Operation(stage, GameOperationID.ENDGAME_RESULT, GameOperationParam.MakeParam_ENDGAME_RESULT(winners, money, concerts));

			foreach (var pair in stage.owners)
			{
				var reward = new common.protocol.g2c.ntf_game_reward
				{
					account_uid = pair.Key,
					reward_poly = pair.Key == winners[0] ? stage.info.ReqPoly * stage.users.Count : 0,
					tour_start_poly = stage.info.ReqPoly,
				};
				reward.WinnerList.AddRange(winners);
				reward.MoneyList.AddRange(money);
				reward.ConcertList.AddRange(concerts);
				Connection connection;
				stage.joined.TryGetValue(pair.Key, out connection);
				Send(connection, reward);

				pair.Value.account_info.POLY += reward.reward_poly;
				pair.Value.account_info.STAGE_UID = 0;
				pair.Value.stage_info = new common.dto.web.STAGE();
			}
		}
		#endregion
	}
}
