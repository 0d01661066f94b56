//Start from 1800
namespace common.net.msg.web
{
	/// <summary>
	/// Web request outcomes as int: small hex codes 0x00 to 0x1A cover transport, session and
	/// nickname checks, then decimal ranges are grouped by feature, with 18xx for accounts, 19xx
	/// for exceptions, 2xxx for starcards, 3xxx for dice, 4xxx for betting, 5xxx for the actions
	/// cheat_num names, 6xxx for characters, 7xxx for products, 8xxx for mail, 9xxx for gacha and
	/// 10xxx for the rest.
	/// </summary>
	public enum result
	{
		/// <summary>
		/// none (-1) and the alias NONE (0) differ only in case but hold different values, since C#
		/// names are case-sensitive; a check against NONE treats success as no error, while none
		/// stays outside every real code.
		/// </summary>
		none = -1,

		success = 0x00,
		network_error = 0x01,
		address_error = 0x02,
		uri_path_error = 0x03,
		httpstatus_error = 0x04,
		invalid_parameter = 0x05,
		internal_logic_error = 0x06,
		database_error = 0x07,
		timeout_error = 0x08,
		render_error = 0x09,

		/// <summary>
		/// The names the client reads: success under its other spellings (NONE is "no error"),
		/// the transport errors the web handler reports, and the nickname refusals.
		/// </summary>
		SUCCESS = success,
		/// <summary>
		/// Six names share 0, so ToString on success may print any of them; compare values, not
		/// strings.
		/// </summary>
		Success = success,
		OK = success,
		c_success = success,
		NONE = success,
		ERROR_NETWORK = network_error,
		ERROR_INVALID_ADDRESS = address_error,
		ERROR_INVALID_URI = uri_path_error,
		ERROR_TIMEOUT = timeout_error,
		ERROR_RENDER = render_error,
		/// <summary>
		/// Aliases may point at members declared further down, because C# resolves enum
		/// initializers by value, so NICKNAME_MISS is 0x14.
		/// </summary>
		NICKNAME_MISS = invalid_nickname,
		/// <summary>
		/// NUMERIC_ONLY is the only name for 0x15, which fills the gap between invalid_nickname and
		/// nick_space.
		/// </summary>
		NUMERIC_ONLY = 0x15,
		FORMAT_INVALID = nick_special,
		MIN_LEN_NICKNAME_IN_MARGIN = nick_is_too_short,
		MAX_LEN_NICKNAME_IN_MARGIN = nick_is_too_long,
		/// <summary>
		/// OVERLAP_NICKNAME is 1802, so it sits with the decimal account codes, not the 0x1x
		/// nickname checks.
		/// </summary>
		OVERLAP_NICKNAME = failed_to_update_duplicate_nickname,

		/// <summary>
		/// Numbering continues at 0x0A right after render_error, keeping the hex run unbroken up to
		/// 0x14.
		/// </summary>
		failed_to_registration = 0x0A,
		failed_to_login = 0x0B,
		blocked_account = 0x0C,
		duplicate_login = 0x0D,
		session_expired = 0x0E,
		invalid_cache = 0x0F,
		invalid_cookie = 0x10,
		invalid_session_id = 0x11,
		invalid_mdb = 0x12,
		failed_to_in_the_game = 0x13,
		invalid_nickname = 0x14,

		/// <summary>
		/// The nickname format codes run from 0x16 to 0x1A.
		/// </summary>
		nick_space = 0x16,
		nick_special = 0x17,
		nick_disallowed = 0x18,
		nick_is_too_long = 0x19,
		nick_is_too_short = 0x1A,





		/// <summary>
		/// Decimal codes begin here at 1801, and each feature block starts at a fresh thousand,
		/// leaving room after each block.
		/// </summary>
		failed_to_login_not_match_pwd = 1801,
		failed_to_update_duplicate_nickname = 1802,
		falied_to_update_dia_not_enough = 1803,
		failed_to_recharge_poly = 1804,
		cannot_find_member_from_gamedb = 1805,

		/// <summary>
		/// Codes 1901 to 1904 mirror the 18xx block for the exception_usp names.
		/// </summary>
		exception_usp_account_login = 1901,
		exception_usp_account_nickname_update = 1902,
		exception_usp_start_item_insert = 1903,
		exception_usp_starcard_upgrade = 1904,





		/// <summary>
		/// Codes 2001 to 2016 cover starcard lists, deck slots, upgrade and evolve, with each
		/// outcome taking its own number.
		/// </summary>
		failed_to_starcard_get_list = 2001,
		failed_to_starcard_deck_get_list = 2002,
		failed_to_starcard_deck_slot_update = 2003,
		failed_to_starcard_deck_slot_update_invalid_starcard_uid = 2004,
		failed_to_starcard_deck_slot_update_duplicate_starcard_uid = 2005,
		failed_to_starcard_upgrade_invalid_starcard = 2006,
		failed_to_starcard_upgrade_not_enough_gold = 2007,
		failed_to_starcard_upgrade_not_enough_stack_count = 2008,
		failed_to_starcard_upgrade_not_exists_starcard_uid = 2009,
		failed_to_starcard_upgrade_max_grade = 2010,
		failed_to_starcard_evolve_invalid_starcard = 2011,
		failed_to_starcard_evolve_not_enough_gold = 2012,
		failed_to_starcard_evolve_invalid_grade = 2013,
		failed_to_starcard_evolve_invalid_card_type = 2014,
		failed_to_starcard_evolve_invalid_evolve_starcard = 2015,
		failed_to_starcard_evolve_not_enough_stack_count = 2016,






		/// <summary>
		/// Codes 3001 to 3015 cover dice; 3015 sits apart but still follows 3014.
		/// </summary>
		failed_to_dice_get_list = 3001,
		failed_to_dice_upgrade_max_lev = 3002,
		failed_to_dice_upgrade_not_enough_gold = 3003,
		failed_to_dice_upgrade_invalid_dice = 3004,
		failed_to_use_dice_invalid_curr_dice = 3005,
		failed_to_use_dice_invalid_prev_dice = 3006,
		failed_to_use_dice_equal_curr_prev = 3007,
		failed_to_buy_dice_invaild_dice_id = 3008,
		failed_to_buy_dice_cannot_find_account_info = 3009,
		failed_to_buy_dice_invalid_price_type = 3010,
		failed_to_buy_dice_not_enough_dia = 3011,
		failed_to_buy_dice_not_enough_gold = 3012,
		failed_to_buy_dice_not_enough_poly = 3013,
		failed_to_buy_dice_database_error = 3014,

		failed_to_buy_dice_aleady_buy_dice = 3015,






		/// <summary>
		/// Codes 4001 and 4002 make up the whole betting block.
		/// </summary>
		failed_to_betting_not_enough_poly = 4001,
		failed_to_betting_invalid_user_grade = 4002,






		/// <summary>
		/// Codes 5001 to 5019 are failures of the actions whose names match cheat_num, such as
		/// create_gold and char_level_up; the block comment below notes two of them.
		/// </summary>
		failed_to_starcard_reset_invalid_starcard_id = 5001,
		failed_to_starcard_all_reset = 5002,
		failed_to_starcard_create_invalid_param = 5003,
		failed_to_starcard_clear_invalid_starcard_id = 5004,
		failed_to_starcard_clear_use_deck_uid = 5005,
		failed_to_create_gold = 5006,
		failed_to_create_dia = 5007,
		failed_to_create_poly = 5008,
		failed_to_clear_wallet = 5009,
		failed_to_char_level_up = 5010,
		failed_to_char_level_up_caching_character_info = 5011,
		failed_to_char_level_up_invalid_level = 5012,
		failed_to_char_level_up_invalid_character = 5013,
		failed_to_dice_level_up = 5014,
		failed_to_dice_level_up_caching_dice_info = 5015,


		/// <summary>
		/// The numbering resumes at 5016 after the blank lines, so no value is skipped.
		/// </summary>
		failed_to_create_item_invalid_grade = 5016,
		failed_to_create_item_invalid_item_id = 5017,
		failed_to_create_item = 5018,
		failed_to_create_item_caching_item_info = 5019,






		failed_to_use_character_invalid_character = 6001,
		failed_to_use_character_equal_curr_prev = 6002,


		/// <summary>
		/// Codes 6003 to 6005 follow 6001 and 6002 without a gap.
		/// </summary>
		failed_to_buy_character_not_enough_gold = 6003,
		failed_to_buy_character_not_enough_dia = 6004,
		failed_to_buy_character_not_enough_poly = 6005,






		/// <summary>
		/// Codes 7001 to 7015 cover product purchases, with the receipt, delivery and cash-product
		/// failures appended in order.
		/// </summary>
		failed_to_buy_product_invalid_product_id = 7001,
		failed_to_buy_product_invalid_account_info = 7002,
		failed_to_buy_product_invalid_package_id = 7003,
		failed_to_buy_product_invalid_package_in_goods_type = 7004,
		failed_to_buy_product_invalid_gacha = 7005,
		failed_to_buy_product_invalid_gacha_card = 7006,
		failed_to_buy_product_price_setup_error = 7007,
		failed_to_buy_product_not_enough_dia = 7008,
		failed_to_buy_product_not_enough_gold = 7009,
		failed_to_buy_product_real_cash = 7010,
		failed_to_buy_product_invalid_member_no = 7011,

		failed_to_buy_product_receipt_validation_failure = 7012,
		failed_to_buy_product_does_not_exist_delivery_item_data = 7013,

		failed_to_buy_cash_product_invalid_product_id = 7014,

		failed_to_buy_product_item_delivery_finish_failure = 7015,






		/// <summary>
		/// Codes 8001 to 8008 cover mail receipt.
		/// </summary>
		failed_to_mail_receive_invalid_mail_uid = 8001,
		failed_to_mail_receive_database_error = 8002,
		failed_to_mail_receive_exists_character = 8003,
		failed_to_mail_receive_exists_dice = 8004,
		failed_to_mail_receive_invalid_character_id = 8005,
		failed_to_mail_receive_invalid_dice_id = 8006,
		failed_to_mail_receive_invalid_starcard_id = 8007,

		failed_to_mail_all_receive_mail_count_0 = 8008,






		/// <summary>
		/// Codes 9001 to 9005 cover gacha opening.
		/// </summary>
		failed_to_open_gacha_not_enough_count = 9001,
		failed_to_open_gacha_invalid_gacha_type = 9002,
		failed_to_open_gacha_cannot_find_starcard_list = 9003,
		failed_to_open_gacha_get_gacha_info = 9004,
		failed_to_open_gacha_result_error = 9005,





		/// <summary>
		/// The 10xxx block runs to 10036 and holds items, missions, ranking, office, collection,
		/// coupons and match lookup in one sequence.
		/// </summary>
		failed_to_item_sell_invalid_account = 10001,
		failed_to_item_sell_invalid_item_uid = 10002,
		failed_to_item_sell_cannot_find_mdb = 10003,
		failed_to_item_upgrade = 10004,
		failed_to_item_upgrade_invalid_item_uid = 10005,
		failed_to_item_upgrade_max_grade = 10006,
		failed_to_item_upgrade_cannot_find_mdb = 10007,
		failed_to_item_upgrade_not_enough_material_count = 10008,
		failed_to_item_upgrade_not_enough_gold = 10009,
		failed_to_item_euqip = 10010,
		failed_to_item_equip_invalid_item_uid = 10011,
		failed_to_item_equip_invalid_character_uid = 10012,
		failed_to_item_equip_invalid_equip_slot_id = 10013,

		failed_to_item_equip_not_enough_level = 10014,

		failed_to_item_unequip = 10015,
		failed_to_item_unequip_cannot_find_account_info = 10016,
		failed_to_item_unequip_invalid_item_uid = 10017,
		failed_to_item_unequip_invalid_character_uid = 10018,
		failed_to_item_unequip_invalid_info = 10019,
		failed_to_item_unequip_not_enough_gold = 10020,


		failed_to_mission_completion = 10021,
		failed_to_recieve_reward = 10022,
		failed_to_reset_mission_item = 10023,

		failed_to_get_ranking_data = 10024,
		failed_to_recieve_ranking_reward = 10025,

		not_ranked = 10026,

		failed_to_buy_office_not_enough_dia = 10027,
		failed_to_buy_office_not_enough_gold = 10028,

		failed_to_collection_reward_have_received = 10029,
		failed_to_collection_reward_not_match_cards = 10030,

		failed_to_use_coupon_invalid_time = 10031,
		failed_to_use_coupon_invalid_coupon = 10032,
		failed_to_use_coupon_already_use_coupon = 10033,
		failed_to_use_coupon_already_use = 10034,
		failed_to_use_coupon_error = 10035,

		/// <summary>
		/// eof, declared next with no value, becomes 10037, one above this member, and is not a
		/// count of codes.
		/// </summary>
		failed_to_find_match_server = 10036,


		/* 
			5002 : uspStarcardAllReset 투병합 지정된 순서대로 되지 않는 오류
			5003 : uspStarcardCreate 카드 생성 부분 오류
		*/






		eof
	}
}
