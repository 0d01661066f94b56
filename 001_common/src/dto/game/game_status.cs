using System.Collections.Generic;

using ProtoBuf;

namespace common.dto.game
{
	/// <summary>
	/// One player of a game as the game server sends it in ntf_ready_game.
	/// </summary>
	[ProtoContract]
	public class user_info
	{
		/// <summary>
		/// The ProtoMember numbers, not the field names, identify each field on the wire. Both
		/// sides must agree on them, and a number must not be reused for a different field.
		/// </summary>
		[ProtoMember(1)] public long account_uid;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int mcc_code;
		[ProtoMember(4)] public int account_exp;
		[ProtoMember(5)] public long poly;
		[ProtoMember(6)] public bool bankruptcy;
		[ProtoMember(7)] public bool is_auto_play;
		[ProtoMember(8)] public bool is_real_user;
		[ProtoMember(9)] public GDE_TeamColor team_color;
		[ProtoMember(10)] public int star_point;
		[ProtoMember(11)] public int win_count;
		[ProtoMember(12)] public bool buying_voice;
		[ProtoMember(13)] public int character_id;
		[ProtoMember(14)] public Dictionary<GDE_Option, int> character_options = new Dictionary<GDE_Option, int>();
		[ProtoMember(15)] public int dice_id;
		[ProtoMember(16)] public int dice_lvl;
		[ProtoMember(17)] public Dictionary<GDE_Option, int> dice_options = new Dictionary<GDE_Option, int>();
		[ProtoMember(18)] public int starcard_back_id;
		[ProtoMember(19)] public List<star_card> all_star_cards = new List<star_card>();

		public user_info()
		{
		}

		/// <summary>
		/// The dictionaries and the list are new containers, but the star_card objects in
		/// all_star_cards are shared with value. Editing a card through the copy changes the
		/// original too. value and its three collections must not be null.
		/// </summary>
		public user_info(user_info value)
		{
			account_uid = value.account_uid;
			name = value.name;
			mcc_code = value.mcc_code;
			account_exp = value.account_exp;
			poly = value.poly;
			bankruptcy = value.bankruptcy;
			is_auto_play = value.is_auto_play;
			is_real_user = value.is_real_user;
			team_color = value.team_color;
			star_point = value.star_point;
			win_count = value.win_count;
			buying_voice = value.buying_voice;
			character_id = value.character_id;
			character_options = new Dictionary<GDE_Option, int>(value.character_options);
			dice_id = value.dice_id;
			dice_lvl = value.dice_lvl;
			dice_options = new Dictionary<GDE_Option, int>(value.dice_options);
			starcard_back_id = value.starcard_back_id;
			all_star_cards = new List<star_card>(value.all_star_cards);
		}
	}

	public static class user_info_extension
	{
		// The copies that go into a message, so later changes to the game's own users don't reach it.
		public static List<user_info> export_to_protocol(this List<user_info> users)
		{
			// Each user becomes a new user_info, but the star cards inside stay shared, as in the
			// copy constructor.
			return users.ConvertAll(user => new user_info(user));
		}
	}

	[ProtoContract]
	public class star_card
	{
		[ProtoMember(1)] public long id_instance;
		[ProtoMember(2)] public int id_db;
		[ProtoMember(3)] public GDE_StarCardGrade grade;
		[ProtoMember(4)] public Dictionary<GDE_StarCardOption, int> options = new Dictionary<GDE_StarCardOption, int>();
		[ProtoMember(5)] public int remain_cool_turn_active_skill;
	}

	[ProtoContract]
	public class char_item
	{
		[ProtoMember(1)] public int id_db;
		[ProtoMember(2)] public GDE_ItemGrade grade;
	}

	/// <summary>
	/// A buff on a player or a block; starcard_uid is set for a block's passive buff.
	/// </summary>
	[ProtoContract]
	public class game_status_buff
	{
		[ProtoMember(1)] public long caster_id;
		[ProtoMember(2)] public int buff_id;
		[ProtoMember(3)] public int buff_grade;
		[ProtoMember(4)] public int parameter;
		[ProtoMember(5)] public int remain_turn;
		[ProtoMember(6)] public long starcard_uid;
	}

	[ProtoContract]
	public class player_passive_buff
	{
		[ProtoMember(1)] public int buff_id;
		[ProtoMember(2)] public int host_block_id;
	}

	[ProtoContract]
	public class game_status_player
	{
		[ProtoMember(1)] public long user_id;
		[ProtoMember(2)] public GDE_TeamColor team_color;
		[ProtoMember(3)] public long money;
		[ProtoMember(4)] public long money_total;
		[ProtoMember(5)] public int current_block_id;
		/// <summary>
		/// Starts as a new buff, so current_buff is not null on a freshly built player.
		/// </summary>
		[ProtoMember(6)] public game_status_buff current_buff = new game_status_buff();
		[ProtoMember(7)] public List<player_passive_buff> current_passive_buff = new List<player_passive_buff>();
		[ProtoMember(8)] public List<long> hold_star_card = new List<long>();
		[ProtoMember(9)] public int hold_sm_card;
		[ProtoMember(10)] public int world_tour_count;
	}

	[ProtoContract]
	public class game_status_block
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public long owner_user_id;
		[ProtoMember(3)] public GDE_ConcertHallGrade current_grade;
		[ProtoMember(4)] public long star_card_instance_id;
		[ProtoMember(5)] public bool is_monopoly;
		[ProtoMember(6)] public int award_count;
		[ProtoMember(7)] public int resort_visit_count;
		[ProtoMember(8)] public int resort_power_up_count;
		[ProtoMember(9)] public game_status_buff current_buff = new game_status_buff();
		[ProtoMember(10)] public game_status_buff current_passive_buff = new game_status_buff();
	}

	[ProtoContract]
	public class game_status_global
	{
		[ProtoMember(1)] public int tax_free_chance_stage_dice_no;
		[ProtoMember(2)] public long tax_bank_money;
		[ProtoMember(3)] public int tax_bank_pay_count;
		[ProtoMember(4)] public long minigame_attacker;
		[ProtoMember(5)] public long minigame_defenser;
		[ProtoMember(6)] public long minigame_money;
	}

	/// <summary>
	/// The whole board as ntf_start_game carries it.
	/// </summary>
	[ProtoContract]
	public class game_status
	{
		[ProtoMember(1)] public game_status_global @global = new game_status_global();
		[ProtoMember(2)] public List<game_status_player> players = new List<game_status_player>();
		[ProtoMember(3)] public List<game_status_block> blocks = new List<game_status_block>();

		public game_status export_to_protocol()
		{
			// DeepClone serializes and reads back, so every nested list and buff becomes a
			// separate copy, unlike user_info's copy. Only ProtoMember fields come through.
			return Serializer.DeepClone(this);
		}
	}

	[ProtoContract]
	public class game_operation
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int sequence_no;
		[ProtoMember(3)] public List<long> param_list = new List<long>();
	}
}
