/*
 * Declares the messages sent under the cm2c name: an id enum plus one nested class per message.
 * Each class derives from header and carries a message_attribute with its id and
 * transaction.singular. The extensions in msg.header.cs read that attribute to map a class to its
 * id and an id back to a class. Every class has a parameterless constructor and a copy constructor
 * that calls base(value) to copy result, then copies its own members. List and object members are
 * copied by reference, so a copy and its source share them.
 */
using System;
using System.Collections.Generic;
using common.protocol;
using common.dto.web;
using common;
using common.net;

namespace common
{
namespace net
{
namespace msg
{
namespace game
{
public class cm2c
{
	/// <summary>
	/// Only the first three values are written out (450, 451, 452). Each later member takes the
	/// previous value plus one, so rep_move_channel is 453 and ntf_notice is 480. Inserting or
	/// reordering a member renumbers every member after it, and with it the id that each later
	/// class reports through its attribute.
	/// </summary>
	public enum id : System.UInt16
	{
		 ntf_start_authentication = 450,
		 rep_authentication = 451,
		 rep_enter_channel = 452,
		 rep_move_channel,
		 rep_send_message,
		 rep_notice_message,
		 rep_user_profile,
		 rep_friend_is_online,
		 rep_friend_search,
		 rep_request_friend,
		 ntf_response_friend,
		 rep_delete_friend,
		 ntf_delete_friend,
		 rep_accept_friend,
		 ntf_accept_friend,
		 rep_reject_friend,
		 ntf_reject_friend,
		 rep_recommend_friend_list,
		 rep_present,
		 rep_all_present,
		 rep_reward_dia,
		 req_make_party,
		 rep_make_party,
		 ntf_cancel_party,
		 ntf_destroy_party,
		 rep_join_party_match,
		 ntf_succeed_party_match,
		 ntf_timeout_party_match,
		 ntf_error_party_match,
		 rep_cancel_party_match,
		 ntf_notice,
		
		 /// <summary>
		 /// end is pinned to 500, so new members added after ntf_notice take 481 upward. Adding 19
		 /// members reaches 499, and a 20th would take 500, the same value as end.
		 /// </summary>
		 end = 500
	};
	
	/// <summary>
	/// The attribute ties this class to 450: get_message_id on an instance returns 450, and
	/// get_message_type(450) searches for this class.
	/// </summary>
	[message_attribute((ushort)id.ntf_start_authentication, transaction.singular)]
	public class ntf_start_authentication : header
	{
		/// <summary>
		/// Has no members of its own, so only the inherited result travels with it.
		/// </summary>
		public ntf_start_authentication() : base() { }
		
		// 복제자
		public ntf_start_authentication(ntf_start_authentication value) : base(value) { }
	}
	
	[message_attribute((ushort)id.rep_authentication, transaction.singular)]
	public class rep_authentication : header
	{
		public rep_authentication() : base() { }
		
		public rep_authentication(rep_authentication value) : base(value)
        {
		}
	}
	
	[message_attribute((ushort)id.rep_enter_channel, transaction.singular)]
	public class rep_enter_channel : header
	{
		public int channel_uid = 0;
		
		/// <summary>
		/// Starts at none, which is -1, so an unset group reads as -1 rather than normal (0). The
		/// initializer spells out the full namespace because inside this class the bare name
		/// chat_group_type means this field, not the enum's class.
		/// </summary>
		public chat_group_type.id chat_group_type = common.net.msg.game.chat_group_type.id.none;
		
		public rep_enter_channel() : base() {}
		
		public rep_enter_channel(rep_enter_channel value) : base(value)
		{
			channel_uid = value.channel_uid;	
			this.chat_group_type = value.chat_group_type;
		}
	}
	
	[message_attribute((ushort)id.rep_move_channel, transaction.singular)]
	public class rep_move_channel : header
	{
		public int channel_uid = 0;
		
		public rep_move_channel() : base() {}
		
		public rep_move_channel(rep_move_channel value) : base(value)
		{
			channel_uid = value.channel_uid;
		}
	}
	
	[message_attribute((ushort)id.rep_send_message, transaction.singular)]
	public class rep_send_message : header
	{
		/// <summary>
		/// Unlike the field-based messages above, these are auto-properties without initializers,
		/// so nickname and message_str stay null until assigned.
		/// </summary>
		public int channel_uid { get; set; }
		public long account_uid { get; set; }
		public string nickname { get; set; }
		public chat_data_type.id chat_data_type { get; set; }
		public int object_id { get; set; }
		public string message_str { get; set; }
		
		public rep_send_message() : base()
		{
		}
		
		public rep_send_message(rep_send_message value) : base(value)
		{
			channel_uid = value.channel_uid;	
			account_uid = value.account_uid;
			nickname = value.nickname;
			chat_data_type = value.chat_data_type;
			object_id = value.object_id;
			message_str = value.message_str;
		}
	}
	
	[message_attribute((ushort)id.rep_notice_message, transaction.singular)]
	public class rep_notice_message : header
	{
		public common.def.notice_type type { get; set; }
		public List<string> notice_msg_List { get; set; }
		
		
		public rep_notice_message() : base() {}
		
		public rep_notice_message(rep_notice_message value) : base(value)
		{
			type = value.type;
			// The list itself is not duplicated, so adding to the copy's notice_msg_List also
			// changes the source's list.
			notice_msg_List = value.notice_msg_List;
		}
	}
		
	[message_attribute((ushort)id.rep_user_profile, transaction.singular)]
	public class rep_user_profile : header
	{
		/// <summary>
		/// All three members are web DTO references copied as is; starcard_list stays null unless
		/// the sender sets it.
		/// </summary>
		public common.dto.web.ACCOUNT target_account_info { get; set; }
		public common.dto.web.CHARACTER target_user_character_info { get; set; }
		public List<common.dto.web.STARCARD> starcard_list { get; set; }
		
		public rep_user_profile() : base() {}
		
		public rep_user_profile(rep_user_profile value) : base(value)
		{
			target_account_info = value.target_account_info;
			target_user_character_info = value.target_user_character_info;
			starcard_list = value.starcard_list;
		}
	}
	
	[message_attribute((ushort)id.rep_friend_is_online, transaction.singular)]
	public class rep_friend_is_online : header
	{
		/// <summary>
		/// A list of pairs rather than a dictionary, so nothing stops the same long key from
		/// appearing twice, and order is whatever the sender built.
		/// </summary>
		public List<KeyValuePair<long, bool>> friend_is_online_list { get; set; }
		
		public rep_friend_is_online() : base() { }
		
		public rep_friend_is_online(rep_friend_is_online value) : base(value)
        {
			friend_is_online_list = value.friend_is_online_list;
		}
	}
	
	[message_attribute((ushort)id.rep_friend_search, transaction.singular)]
	public class rep_friend_search : header
	{
		public common.dto.web.FRIEND_RECOMMEND search_friend_info { get; set; }
		
		public rep_friend_search() : base() { }
		
		public rep_friend_search(rep_friend_search value) : base(value)
        {
			search_friend_info = value.search_friend_info;
		}
	}
	
	[message_attribute((ushort)id.rep_recommend_friend_list, transaction.singular)]
	public class rep_recommend_friend_list : header
	{
		public List<common.dto.web.FRIEND_RECOMMEND> recommend_list { get; set; }
		
		public rep_recommend_friend_list() : base() { }
		
		public rep_recommend_friend_list(rep_recommend_friend_list value) : base(value)
        {
			recommend_list = value.recommend_list;
		}
	}
	
	[message_attribute((ushort)id.rep_request_friend, transaction.singular)]
	public class rep_request_friend : header
	{
		/// <summary>
		/// friend_request_count is a byte, so it can only hold 0 to 255.
		/// </summary>
		public byte friend_request_count { get; set; }
		public common.dto.web.FRIEND request_frined_info { get; set; } 
		
		public rep_request_friend() : base() { }
		
		public rep_request_friend(rep_request_friend value) : base(value)
        {
			friend_request_count = value.friend_request_count;
			request_frined_info = value.request_frined_info;
		}
	}
	
	[message_attribute((ushort)id.ntf_response_friend, transaction.singular)]
	public class ntf_response_friend : header
	{
		/// <summary>
		/// is_new is the only payload. The same single-bool shape recurs in ntf_accept_friend,
		/// ntf_reject_friend and ntf_delete_friend.
		/// </summary>
		public bool is_new { get; set; }
		
		public ntf_response_friend() : base() { }
		
		public ntf_response_friend(ntf_response_friend value) : base(value)
        {
			is_new = value.is_new;
		}
	}
	
	[message_attribute((ushort)id.rep_accept_friend, transaction.singular)]
	public class rep_accept_friend : header
	{
		public byte friend_count { get; set; }
		public common.dto.web.FRIEND friend_info { get; set; }
		
		public rep_accept_friend() : base() { }
		
		public rep_accept_friend(rep_accept_friend value) : base(value)
        {
			friend_count = value.friend_count;
			friend_info = value.friend_info;
		}
	}
	
	[message_attribute((ushort)id.ntf_accept_friend, transaction.singular)]
	public class ntf_accept_friend : header
	{
		public bool is_new { get; set; }
		
		public ntf_accept_friend() : base() { }
		
		public ntf_accept_friend(ntf_accept_friend value) : base(value)
        {
			is_new = value.is_new;
		}
	}
	
	[message_attribute((ushort)id.rep_reject_friend, transaction.singular)]
	public class rep_reject_friend : header
	{
		public byte friend_response_count { get; set; }
		public long delete_friend_account_uid { get; set; }
		
		public rep_reject_friend() : base() { }
		
		public rep_reject_friend(rep_reject_friend value) : base(value)
        {
			delete_friend_account_uid = value.delete_friend_account_uid;
			friend_response_count = value.friend_response_count;
		}
	}
	
	[message_attribute((ushort)id.ntf_reject_friend, transaction.singular)]
	public class ntf_reject_friend : header
	{
		public bool is_new { get; set; }
		
		public ntf_reject_friend() : base() { }
		
		public ntf_reject_friend(ntf_reject_friend value) : base(value)
        {
			is_new = value.is_new;
		}
	}
	
	[message_attribute((ushort)id.rep_delete_friend, transaction.singular)]
	public class rep_delete_friend : header
	{
		/// <summary>
		/// Two byte counts, each limited to 0 to 255, sit beside the long uid of the removed
		/// account.
		/// </summary>
		public byte friend_delete_count { get; set; }
		public long delete_friend_account_uid { get; set; }
		public byte friend_count { get; set; }
		
		public rep_delete_friend() : base() { }
		
		public rep_delete_friend(rep_delete_friend value) : base(value)
        {
			friend_delete_count = value.friend_delete_count;
			delete_friend_account_uid = value.delete_friend_account_uid;
			friend_count = value.friend_count;
		}
	}
	
	[message_attribute((ushort)id.ntf_delete_friend, transaction.singular)]
	public class ntf_delete_friend : header
	{
		public bool is_new { get; set; }
		
		public ntf_delete_friend() : base() { }
		
		public ntf_delete_friend(ntf_delete_friend value) : base(value)
        {
			is_new = value.is_new;
		}
	}
		
	[message_attribute((ushort)id.rep_present, transaction.singular)]
	public class rep_present : header
	{
		public long friend_account_uid { get; set; }
		public byte present_count { get; set; }
		public long gold { get; set; }
		public long delta_gold { get; set; }
		/// <summary>
		/// DateTime is a struct, so an instance whose date was never set carries DateTime.MinValue.
		/// </summary>
		public DateTime last_present_date { get; set; }
		
		public rep_present() : base() { }
		
		public rep_present(rep_present value) : base(value)
        {
			friend_account_uid = value.friend_account_uid;
			present_count = value.present_count;
			gold = value.gold;
			delta_gold = value.delta_gold;
			last_present_date = value.last_present_date;
		}
	}

	[message_attribute((ushort)id.rep_all_present, transaction.singular)]
	public class rep_all_present : header
	{
		/// <summary>
		/// Each pair holds a long and a byte. As with the other pair lists, keys are not checked
		/// for uniqueness.
		/// </summary>
		public List<KeyValuePair<long, byte>> present_list { get; set; }
		public long gold { get; set; }
		public long delta_gold { get; set; }
		public DateTime last_present_date { get; set; }
		
		public rep_all_present() : base() { }

		public rep_all_present(rep_all_present value) : base(value)
        {
			result = value.result;
			present_list = value.present_list;
			gold = value.gold;
			delta_gold = value.delta_gold;
			last_present_date = value.last_present_date;
        }
    }

	[message_attribute((ushort)id.rep_reward_dia, transaction.singular)]
	public class rep_reward_dia : header
	{
		public long friend_account_uid { get; set; }
		public byte present_count { get; set; }
		/// <summary>
		/// free_dia and delta_free_dia are int, whereas the gold members of rep_present and
		/// rep_all_present are long.
		/// </summary>
		public int free_dia { get; set; }
		public int delta_free_dia { get; set; }
		
		public rep_reward_dia() : base() { }
		
		public rep_reward_dia(rep_reward_dia value) : base(value)
        {
			friend_account_uid = value.friend_account_uid;
			present_count = value.present_count;
			free_dia = value.free_dia;
			delta_free_dia = value.delta_free_dia;
		}
	}

	[message_attribute((ushort)id.req_make_party, transaction.singular)]
	public class req_make_party : header
	{
		public long friend_account_uid { get; set; }
		/// <summary>
		/// request_time holds DateTime.MinValue until set. FRIEND resolves through the using of
		/// common.dto.web.
		/// </summary>
		public DateTime request_time { get; set; }
		public FRIEND friend_info { get; set; }
		
		public req_make_party() : base() { }
		
		public req_make_party(req_make_party value) : base(value)
        {
			friend_account_uid = value.friend_account_uid;
			request_time = value.request_time;
			friend_info = value.friend_info;
		}
	}
	
	[message_attribute((ushort)id.rep_make_party, transaction.singular)]
	public class rep_make_party : header
	{
		public long friend_account_uid { get; set; }
		public bool accept { get; set; }
		public DateTime response_time { get; set; }
		
		public rep_make_party() : base() { }
		
		public rep_make_party(rep_make_party value) : base(value)
        {
			friend_account_uid = value.friend_account_uid;
			accept = value.accept;
			response_time = value.response_time;
		}
	}
	
	[message_attribute((ushort)id.ntf_cancel_party, transaction.singular)]
	public class ntf_cancel_party : header
	{
		public long friend_account_uid { get; set; }
		
		public ntf_cancel_party() : base() { }
		
		public ntf_cancel_party(ntf_cancel_party value) : base(value)
        {
			friend_account_uid = value.friend_account_uid;
		}
	}

	[message_attribute((ushort)id.ntf_destroy_party, transaction.singular)]
	public class ntf_destroy_party : header
	{
		public long friend_account_uid { get; set; }
		public long party_uid { get; set; }
		
		public ntf_destroy_party() : base() { }
		
		public ntf_destroy_party(ntf_destroy_party value) : base(value)
        {
			friend_account_uid = value.friend_account_uid;
			party_uid = value.party_uid;
		}
	}

	[message_attribute((ushort)id.rep_join_party_match, transaction.singular)]
	public class rep_join_party_match : header
	{
		/// <summary>
		/// Starts at TimeSpan.MinValue rather than TimeSpan.Zero, so an estimate left unset remains
		/// distinguishable from a zero-length one, including after copying.
		/// </summary>
		public TimeSpan estimate_time = TimeSpan.MinValue;

		public rep_join_party_match() : base() { }

		public rep_join_party_match(rep_join_party_match value) : base(value)
		{
			estimate_time = value.estimate_time;
		}
	}
	
	[message_attribute((ushort)id.ntf_succeed_party_match, transaction.singular)]
	public class ntf_succeed_party_match : header
	{
		/// <summary>
		/// ip is kept as a plain string; nothing here parses or checks it before it is sent with
		/// port.
		/// </summary>
		public string ip { get; set; }
		public ushort port { get; set; }
		public long stage_uid { get; set; }

		public ntf_succeed_party_match() : base() { }
		
		/// <summary>
		/// Builds a filled instance in one call. It chains to base(), so result keeps its default
		/// of succeed.
		/// </summary>
		public ntf_succeed_party_match(string ip, ushort port, long stage_uid) : base()
		{
			this.ip = ip;					
			this.port = port;
			this.stage_uid = stage_uid;	
		}

		public ntf_succeed_party_match(ntf_succeed_party_match value) : base(value)
		{
			ip = value.ip;
			port = value.port;
			stage_uid = value.stage_uid;
		}
	}

	[message_attribute((ushort)id.ntf_timeout_party_match, transaction.singular)]
	public class ntf_timeout_party_match : header
	{
		/// <summary>
		/// The timeout, error and cancel-match messages carry only the inherited result.
		/// </summary>
		public ntf_timeout_party_match() : base() { }
		public ntf_timeout_party_match(ntf_timeout_party_match value) : base(value) { }
	}

	[message_attribute((ushort)id.ntf_error_party_match, transaction.singular)]
	public class ntf_error_party_match : header
	{
		public ntf_error_party_match() : base() { }
		public ntf_error_party_match(ntf_error_party_match value) : base(value) { }
	}

	[message_attribute((ushort)id.ntf_notice, transaction.singular)]
	public class ntf_notice : header
	{
		/// <summary>
		/// Carries a single string, where rep_notice_message carries a list of strings under the
		/// same notice_type.
		/// </summary>
		public common.def.notice_type type { get; set; }
		public string notice_msg { get; set; }
	
		public ntf_notice() : base() {}
		
		public ntf_notice(ntf_notice value) : base(value)
		{
			type = value.type;
			notice_msg = value.notice_msg;
		}
	}

	[message_attribute((ushort)id.rep_cancel_party_match, transaction.singular)]
	public class rep_cancel_party_match : header
	{
		public rep_cancel_party_match() : base() { }
		public rep_cancel_party_match(rep_cancel_party_match value) : base(value) { }
	}
}

}
}
}
}
