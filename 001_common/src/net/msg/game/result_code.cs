/*
 * Game-side status codes stored as ushort: the named results run without gaps from succeed at 0 to
 * 0x1D, an end marker follows, and the client-facing aliases reuse those same values rather than
 * adding new ones.
 */
namespace common.net.msg.game
{
	public enum result_code : ushort
	{
		/// <summary>
		/// The ushort backing type limits codes to 0 through 65535, and casting a larger int wraps
		/// without error in unchecked code.
		/// </summary>
		succeed = 0x0000,
		fail = 0x0001,
		player_action_timeout = 0x0002,

		already_joined_match_process = 0x0003,

		failed_to_find_correspond_core = 0x0004,
		failed_to_join_match_core = 0x0005,

		matching_time_out = 0x0006,
		matching_error = 0x0007,

		try_again_reenter = 0x0008,
		does_not_exists_stage = 0x0009,
		stage_already_finished = 0x000A,

		failed_to_cancel_match = 0x000B,
		failed_to_cancel_match_count_is_over = 0x000C,

		failed_to_enter_channel_cannot_find_starcard_list = 0x000D,
		failed_to_move_channel_invalid_channel_id = 0x000E,
		failed_to_move_channel_not_enough_space = 0x000F,

		failed_to_get_user_profile_target_logout = 0x0010,
		failed_to_request_friend_request_count_limit = 0x0011,
		failed_to_request_friend_response_count_limit = 0x0012,
		failed_to_request_friend_today_delete_friend = 0x0013,
		failed_to_accept_friend_max_limit = 0x0014,
		failed_to_friend_search_invalid_nickname = 0x0015,
		failed_to_friend_search_it_is_me = 0x0016,
		failed_to_friend_request_it_is_me = 0x0017,
		failed_to_friend_request_it_is_friend = 0x0018,

		/// <summary>
		/// 0x19 is the same value as 0x0019, so the shorter spelling keeps the sequence unbroken.
		/// </summary>
		failed_to_stage_reward = 0x19,

		failed_to_make_party_not_a_friend = 0x1A,

		failed_to_make_party_friend_not_online = 0x1B,

		failed_to_make_party_friend_already_join_party = 0x1C,

		failed_to_make_party = 0x1D,

		//끝은 항상 문서에 있는 번호보다 높아야 함
		end,

		// The names the client reads these codes by.
		success = succeed,
		/// <summary>
		/// Aliases take explicit values, so end stays at 0x1E, and ToString on a shared value may
		/// return either name.
		/// </summary>
		SUCCESS = succeed,
		ERROR = fail,
		/// <summary>
		/// Because it shares 0x09 with does_not_exists_stage, a switch cannot list both as separate
		/// case labels.
		/// </summary>
		SUCCESS_FINISH = does_not_exists_stage,
		end_game = stage_already_finished,
		CANCLE_FAILED_CAUSED_MATCH_FINISHED = failed_to_cancel_match_count_is_over,
		RESULT_ERR_FREINED_FULL_LIST = failed_to_request_friend_request_count_limit,
		RESULT_ERR_TARGET_FRIEND_FULL_LIST = failed_to_request_friend_response_count_limit,
		RESULT_ERR_FREINED_NICK_NAME = failed_to_friend_search_invalid_nickname,
		RESULT_ERR_FREINED_SELF = failed_to_friend_search_it_is_me,
		RESULT_ERR_FREINED_UID = failed_to_friend_request_it_is_me,
		RESULT_ERR_FRIEND_NOT_FRIEND = failed_to_make_party_not_a_friend,
		RESULT_ERR_FRIEND_NOT_ONLINE = failed_to_make_party_friend_not_online,
		RESULT_ERR_FRIEND_ALREADY_PARTY = failed_to_make_party_friend_already_join_party,
	}
}
