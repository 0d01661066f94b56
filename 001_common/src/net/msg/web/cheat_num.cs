/*
 * Numbers the cheat commands 0 through 13; none is -1, and eof, 14, equals their count and sits
 * one past the last.
 */
namespace common.net.msg.web
{
	public enum cheat_num
	{
		none = -1,
		show_info = 0,

		reset_starcard = 1,
		reset_all_starcard = 2,
		create_starcard = 3,
		clear_starcard = 4,

		create_gold = 5,
		create_dia = 6,
		create_poly = 7,
		clear_all_money = 8,

		char_level_up = 9,
		create_item = 10,
		buy_product = 11,
		add_stat = 12,

		reset_mission = 13,

		eof = 14
	}
}
