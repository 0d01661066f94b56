using System.Collections.Generic;

using ProtoBuf;

using common.dto.game;

// game server -> client; result is a common.net.msg.game.result_code
namespace common.protocol.g2c
{
	[ProtoContract]
	public class rep_authentication
	{
		public message_id msg_id { get { return message_id.rep_authentication; } }
		/// <summary>
		/// result carries a result_code value narrowed to ushort, so only values from 0 to 65535
		/// survive the trip.
		/// </summary>
		[ProtoMember(1)] public ushort result;
	}

	[ProtoContract]
	public class rep_join_stage
	{
		public message_id msg_id { get { return message_id.rep_join_stage; } }
		[ProtoMember(1)] public ushort result;
	}

	// On success it carries the game as ready_game and the board as start_game would.
	[ProtoContract]
	public class rep_reenter_stage
	{
		public message_id msg_id { get { return message_id.rep_reenter_stage; } }
		[ProtoMember(1)] public ushort result;
		/// <summary>
		/// Same fields as ntf_ready_game but under tags 2 to 4, because tag 1 is result here, so
		/// the bytes of one cannot be read as the other.
		/// </summary>
		[ProtoMember(2)] public int map_index;
		[ProtoMember(3)] public bool is_team_game;
		/// <summary>
		/// all_users stays empty rather than null when no users are sent.
		/// </summary>
		[ProtoMember(4)] public List<user_info> all_users = new List<user_info>();
		[ProtoMember(5)] public game_status game_status;
	}

	[ProtoContract]
	public class rep_validate_stage
	{
		public message_id msg_id { get { return message_id.rep_validate_stage; } }
		[ProtoMember(1)] public ushort result;
	}

	[ProtoContract]
	public class ntf_loading_wait
	{
		/// <summary>
		/// No fields, so the payload serializes to zero bytes and the message is known only by its
		/// msg_id.
		/// </summary>
		public message_id msg_id { get { return message_id.ntf_loading_wait; } }
	}

	[ProtoContract]
	public class ntf_ready_game
	{
		public message_id msg_id { get { return message_id.ntf_ready_game; } }
		[ProtoMember(1)] public int map_index;
		[ProtoMember(2)] public bool is_team_game;
		[ProtoMember(3)] public List<user_info> all_users = new List<user_info>();
	}

	[ProtoContract]
	public class ntf_show_all_player
	{
		public message_id msg_id { get { return message_id.ntf_show_all_player; } }
	}

	[ProtoContract]
	public class ntf_select_player_turn_order
	{
		public message_id msg_id { get { return message_id.ntf_select_player_turn_order; } }
		[ProtoMember(1)] public long user;
		[ProtoMember(2)] public int card_no;
	}

	[ProtoContract]
	public class ntf_select_player_turn_order_result
	{
		public message_id msg_id { get { return message_id.ntf_select_player_turn_order_result; } }
		[ProtoMember(1)] public List<long> user_order = new List<long>();
	}

	[ProtoContract]
	public class ntf_start_game
	{
		public message_id msg_id { get { return message_id.ntf_start_game; } }
		[ProtoMember(1)] public long game_start_time_utc;
		[ProtoMember(2)] public game_status game_status;
	}

	// The server asks the player to act (PlayerActionID) by the expiry, in UTC ticks; c2g.rep_player_action answers.
	[ProtoContract]
	public class req_player_action
	{
		public message_id msg_id { get { return message_id.req_player_action; } }
		[ProtoMember(1)] public int action_id;
		/// <summary>
		/// A tick is 100 ns, so a limit 10 seconds after sending is 100,000,000 ticks later.
		/// </summary>
		[ProtoMember(2)] public long action_expired_time_utc;
		/// <summary>
		/// protobuf-net writes nothing for an empty list; the initializer leaves the receiver with
		/// an empty list rather than null.
		/// </summary>
		[ProtoMember(3)] public List<long> user_choice_list = new List<long>();
	}

	[ProtoContract]
	public class rep_player_action_result
	{
		public message_id msg_id { get { return message_id.rep_player_action_result; } }
		[ProtoMember(1)] public ushort result;
	}

	[ProtoContract]
	public class ntf_player_action
	{
		public message_id msg_id { get { return message_id.ntf_player_action; } }
		[ProtoMember(1)] public long user_id;
		[ProtoMember(2)] public int action_id;
	}

	[ProtoContract]
	public class ntf_player_action_result
	{
		public message_id msg_id { get { return message_id.ntf_player_action_result; } }
		[ProtoMember(1)] public long user_id;
	}

	[ProtoContract]
	public class ntf_auto_play
	{
		public message_id msg_id { get { return message_id.ntf_auto_play; } }
		[ProtoMember(1)] public long user_id;
		[ProtoMember(2)] public bool is_auto_play;
	}

	[ProtoContract]
	public class ntf_emoticon
	{
		public message_id msg_id { get { return message_id.ntf_emoticon; } }
		[ProtoMember(1)] public long user_id;
		[ProtoMember(2)] public int emoticon_id;
	}

	[ProtoContract]
	public class ntf_exit_game
	{
		public message_id msg_id { get { return message_id.ntf_exit_game; } }
		[ProtoMember(1)] public long user_id;
	}

	[ProtoContract]
	public class ntf_game_operation
	{
		public message_id msg_id { get { return message_id.ntf_game_operation; } }
		[ProtoMember(1)] public game_operation game_operation;
	}

	[ProtoContract]
	public class ntf_verify_gamestatus
	{
		public message_id msg_id { get { return message_id.ntf_verify_gamestatus; } }
		[ProtoMember(1)] public game_status game_status;
	}

	[ProtoContract]
	public class ntf_system_message
	{
		public message_id msg_id { get { return message_id.ntf_system_message; } }
		[ProtoMember(1)] public int system_message_id;
	}

	[ProtoContract]
	public class ntf_system_message_cheat
	{
		public message_id msg_id { get { return message_id.ntf_system_message_cheat; } }
		[ProtoMember(1)] public string msg;
	}

	[ProtoContract]
	public class ntf_system_message_error
	{
		public message_id msg_id { get { return message_id.ntf_system_message_error; } }
		[ProtoMember(1)] public string msg;
	}

	[ProtoContract]
	public class ntf_cheat_list
	{
		public message_id msg_id { get { return message_id.ntf_cheat_list; } }
	}

	// MoneyList and ConcertList hold one entry for each WinnerList entry, in its order.
	[ProtoContract]
	public class ntf_game_reward
	{
		public message_id msg_id { get { return message_id.ntf_game_reward; } }
		[ProtoMember(1)] public long account_uid;
		[ProtoMember(2)] public int endgametype;
		/// <summary>
		/// WinnerList, MoneyList and ConcertList are read together by index; adding to one without
		/// the others shifts the pairing for every later winner.
		/// </summary>
		[ProtoMember(3)] public List<long> WinnerList = new List<long>();
		[ProtoMember(4)] public List<long> MoneyList = new List<long>();
		[ProtoMember(5)] public List<int> ConcertList = new List<int>();
		[ProtoMember(6)] public long reward_poly;
		[ProtoMember(7)] public int reward_character_exp;
		[ProtoMember(8)] public int reward_dia;
		[ProtoMember(9)] public long reward_gold;
		[ProtoMember(10)] public int reward_starcard_db_id;
		[ProtoMember(11)] public int reward_starcard_stack_count;
		[ProtoMember(12)] public int reward_item_id;
		[ProtoMember(13)] public int reward_item_grade;
		[ProtoMember(14)] public int reward_item_count;
		[ProtoMember(15)] public long tour_profit_poly;
		[ProtoMember(16)] public long tour_start_poly;
		[ProtoMember(17)] public long loan_poly;
		[ProtoMember(18)] public long extra_poly_line_monopoly_count;
		[ProtoMember(19)] public long extra_poly_resort_count;
		[ProtoMember(20)] public long extra_poly_global_tv_owner;
		[ProtoMember(21)] public long extra_poly_award_count;
		[ProtoMember(22)] public long extra_poly_game_bonus;
		[ProtoMember(23)] public long extra_poly_monopoly_3;
		[ProtoMember(24)] public long extra_poly_dome_6;
		[ProtoMember(25)] public long extra_poly_monopoly_resort;
	}

	[ProtoContract]
	public class rep_pong
	{
		public message_id msg_id { get { return message_id.rep_pong; } }
	}
}
