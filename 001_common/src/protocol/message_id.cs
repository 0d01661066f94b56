using common.net.msg.game;

namespace common.protocol
{
	/// <summary>
	/// Ids of the match and game server messages, sent as a ushort before each body. The game
	/// dispatcher takes ids below 200 as sign-in and stage messages, 200 and up as in-game ones.
	/// The community ids (400-500) and the client's internal ids are the values of c2cm/cm2c.id and
	/// client_internal.id under the names the dispatchers use.
	/// </summary>
	public enum message_id : System.UInt16
	{
		// The first message either server sends on a new connection; the client then authenticates.
		sys_connect = 1,
		M2C_REDIR_MATCH = sys_connect,
		GP_REDIR_GAME = sys_connect,

		// match server
		C2M_REQ_AUTHENTICATION = 10,
		M2C_REP_AUTHENTICATION,
		C2M_REQ_JOIN_MATCH,
		M2C_REP_JOIN_MATCH,
		M2C_NTF_SUCCEED_MATCH,
		M2C_REP_FAILED_MATCH,
		C2M_REQ_CANCEL_MATCH,
		M2C_REP_CANCEL_MATCH,
		M2C_NTF_CANCEL_MATCH,

		// game server: sign-in and stage
		req_authentication = 100,
		rep_authentication,
		req_join_stage,
		rep_join_stage,
		req_reenter_stage,
		rep_reenter_stage,
		req_validate_stage,
		rep_validate_stage,
		G2C_REP_AUTHENTICATION = rep_authentication,
		G2C_REP_VALIDATE_STAGE = rep_validate_stage,

		// game server: in game
		ntf_loading_wait = 200,
		ntf_ready_game,
		ntf_show_all_player,
		ntf_select_player_turn_order,
		ntf_select_player_turn_order_result,
		ntf_start_game,
		req_player_action,
		rep_player_action,
		rep_player_action_result,
		ntf_player_action,
		ntf_player_action_result,
		req_auto_play,
		ntf_auto_play,
		ntf_emoticon,
		req_exit_game,
		ntf_exit_game,
		ntf_game_operation,
		ntf_verify_gamestatus,
		ntf_system_message,
		ntf_system_message_cheat,
		ntf_system_message_error,
		ntf_cheat_list,
		ntf_game_reward,
		rep_pong,

		// community server: the server's ntf_start_authentication asks for the client's req_authentication
		c2cm_req_authentication = (ushort)cm2c.id.ntf_start_authentication,
		cm2c_rep_authentication = (ushort)cm2c.id.rep_authentication,
		cm2c_rep_enter_channel = (ushort)cm2c.id.rep_enter_channel,
		cm2c_rep_move_channel = (ushort)cm2c.id.rep_move_channel,
		cm2c_rep_send_message = (ushort)cm2c.id.rep_send_message,
		cm2c_rep_notice_message = (ushort)cm2c.id.rep_notice_message,
		cm2c_rep_user_profile = (ushort)cm2c.id.rep_user_profile,
		cm2c_rep_friend_is_online = (ushort)cm2c.id.rep_friend_is_online,
		cm2c_rep_friend_search = (ushort)cm2c.id.rep_friend_search,
		cm2c_rep_request_friend = (ushort)cm2c.id.rep_request_friend,
		cm2c_ntf_request_friend_response = (ushort)cm2c.id.ntf_response_friend,
		cm2c_rep_delete_friend = (ushort)cm2c.id.rep_delete_friend,
		cm2c_ntf_delete_friend = (ushort)cm2c.id.ntf_delete_friend,
		cm2c_rep_accept_friend = (ushort)cm2c.id.rep_accept_friend,
		cm2c_ntf_accept_friend = (ushort)cm2c.id.ntf_accept_friend,
		cm2c_rep_reject_friend = (ushort)cm2c.id.rep_reject_friend,
		cm2c_ntf_reject_friend = (ushort)cm2c.id.ntf_reject_friend,
		cm2c_ret_recommend_friend_list = (ushort)cm2c.id.rep_recommend_friend_list,
		cm2c_rep_present = (ushort)cm2c.id.rep_present,
		cm2c_rep_all_present = (ushort)cm2c.id.rep_all_present,
		cm2c_rep_reward_dia = (ushort)cm2c.id.rep_reward_dia,
		cm2c_req_make_party = (ushort)cm2c.id.req_make_party,
		cm2c_rep_make_party = (ushort)cm2c.id.rep_make_party,
		cm2c_ntf_cancel_party = (ushort)cm2c.id.ntf_cancel_party,
		cm2c_ntf_destroy_party = (ushort)cm2c.id.ntf_destroy_party,
		cm2c_rep_join_party_match = (ushort)cm2c.id.rep_join_party_match,
		cm2c_ntf_succeed_party_match = (ushort)cm2c.id.ntf_succeed_party_match,
		// Both end the wait for a party match; they hold the ids of the timeout and error notices.
		cm2c_ntf_ready_party_match = (ushort)cm2c.id.ntf_timeout_party_match,
		cm2c_ntf_cancel_party_match = (ushort)cm2c.id.ntf_error_party_match,
		cm2c_rep_cancel_party_match = (ushort)cm2c.id.rep_cancel_party_match,
		cm2c_ntf_notice = (ushort)cm2c.id.ntf_notice,

		// client internal: connection events queued by the socket handler
		fn_internal_connect = (ushort)client_internal.id.ntf_connect,
		fn_internal_connected = (ushort)client_internal.id.ntf_connected,
		fn_internal_disconnected = (ushort)client_internal.id.ntf_disconnected,
		fn_internal_error = (ushort)client_internal.id.ntf_error,
		NTF_INERNAL_CONNECTED = fn_internal_connected,
		NTF_DISCONNECTED = fn_internal_disconnected,
		NTF_INTERNAL_ERROR = fn_internal_error,
	}
}

// The parameter codecs import this namespace; the commands in it belong to the game protocol.
namespace common.protocol.cmd
{
}
