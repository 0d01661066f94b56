using common.dto;
using common.dto.web;
using GDS_ClientDefine;
using System;
using System.Collections.Generic;

namespace common.net.msg.web.response {
    /// <summary>
    /// Every answer of the web server starts with the result of the call. A response carries the
    /// path of the request it answers, which is how the manager pairs the two.
    /// </summary>
    public class header {
        /// <summary>
        /// Defaults to result.none, so a response whose result was never set reads as none.
        /// </summary>
        public result result_code = result.none;
    }

    /// <summary>
    /// Everything the client holds about the player, sent whole at login.
    /// </summary>
    [common.net.msg.uri("api/account/relogin")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class account_relogin : header {
        /// <summary>
        /// Response fields have no initializers. A list or object the server left out stays null,
        /// so receivers check for null before using it.
        /// </summary>
        public ACCOUNT account_info;
        public ACCOUNT_ATTENDANCE attendance_info;
        public DateTime next_withdrawal_date;
        public List<CHARACTER> character_list;
        public List<DICE> dice_list;
        public List<CHARACTER_ITEM> item_list;
        public List<OFFICE> office_list;
        public List<STARCARD> starcard_list;
        public List<DECK> deck_list;
        public List<STARCARD_BACK> starcard_back_list;
        public List<COLLECTION_REWARD> collection_reward_list;
        public List<MAIL> mail_list;
        public List<common.dto.mission.item> mission_items;
        public List<common.dto.mission.stat> mission_stats;
        /// <summary>
        /// A list of pairs rather than a dictionary, so one key may appear more than once and order
        /// is kept.
        /// </summary>
        public List<KeyValuePair<int, bool>> tutorial_chapter_list;
        public List<KeyValuePair<int, bool>> tutorial_chapter_rewarded_list;
        public DateTime local_datetime;
    }

    /// <summary>
    /// A login also tells whether a ranking reward waits and which game the player left unfinished.
    /// </summary>
    [common.net.msg.uri("api/account/login")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class account_login : account_relogin {
        /// <summary>
        /// account_login extends account_relogin, so it carries every relogin field plus these two.
        /// A field added to account_relogin appears in both login answers.
        /// </summary>
        public bool ranking_reward;
        public STAGE stage_info;
    }

    /// <summary>
    /// Extends account_login with nothing added, so an is-check for account_login also matches it
    /// and one handler serves both.
    /// </summary>
    [common.net.msg.uri("api/account/login_dev")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class account_login_dev : account_login {
    }

    [common.net.msg.uri("api/account/logout")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class account_logout : header {
    }

    [common.net.msg.uri("api/account/nickname_update")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class account_nickname_update : header {
        public String nickname;
    }

    [common.net.msg.uri("api/account/withdrawal")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class withdrawal : header {
    }

    /// <summary>
    /// is_remapping tells whether the member number holds an account that can be linked.
    /// </summary>
    [common.net.msg.uri("api/account/hsp_get_info")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class hsp_get_info : header {
        public bool is_remapping;
        public ACCOUNT account_info;
    }

    [common.net.msg.uri("api/account/recharge_poly")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class recharge_poly : header {
        public ACCOUNT account_info;
    }

    [common.net.msg.uri("api/shop/exchange_wallet")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class exchange_wallet : header {
        public ACCOUNT account_info;
    }

    [common.net.msg.uri("api/character/use")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class use_character : header {
        public List<CHARACTER> character_list;
    }

    [common.net.msg.uri("api/character/buy")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_character : header {
        public ACCOUNT account_info;
        public CHARACTER character_info;
    }

    [common.net.msg.uri("api/character/buy_voice")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_voice : header {
        public ACCOUNT account_info;
        public CHARACTER character_info;
    }

    [common.net.msg.uri("api/dice/use")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class use_dice : header {
        public List<DICE> dice_list;
    }

    [common.net.msg.uri("api/dice/upgrade")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class dice_upgrade : header {
        public ACCOUNT account_info;
        public DICE dice_info;
    }

    [common.net.msg.uri("api/dice/buy")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class dice_buy : header {
        public ACCOUNT account_info;
        public DICE dice_info;
    }

    [common.net.msg.uri("api/item/sell")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class item_sell : header {
        public ACCOUNT account_info;
        public long remove_item_uid;
    }

    [common.net.msg.uri("api/item/upgrade")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class item_upgrade : header {
        public ACCOUNT account_info;
        public CHARACTER_ITEM upgrade_item_info;
        public List<long> remove_item_uid_list;
    }

    [common.net.msg.uri("api/item/equip")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class item_equip : header {
        public CHARACTER_ITEM item_info;
    }

    [common.net.msg.uri("api/item/unequip")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class item_unequip : header {
        public ACCOUNT account_info;
        public CHARACTER_ITEM item_info;
    }

    [common.net.msg.uri("api/item/craft")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class item_craft : header {
        public ACCOUNT account_info;
        public CHARACTER_ITEM item_info;
    }

    /// <summary>
    /// renew_slot marks, by slot number, the slots whose character changed.
    /// </summary>
    [common.net.msg.uri("api/office/slot_update")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class office_slot_update : header {
        public List<OFFICE> office_list;
        public Dictionary<int, bool> renew_slot;
    }

    [common.net.msg.uri("api/office/buy")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_office : header {
        public ACCOUNT account_info;
        public OFFICE office_info;
    }

    [common.net.msg.uri("api/tutorial/reward")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class tutorial_reward : header {
        public ACCOUNT account_info;
        public STARCARD starcard_info;
        public List<KeyValuePair<int, bool>> tutorial_chapter_list;
        public List<KeyValuePair<int, bool>> tutorial_chapter_rewarded_list;
    }

    /// <summary>
    /// The match server the player is sent to.
    /// </summary>
    [common.net.msg.uri("api/game/valid_enter_stage")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class valid_enter_stage : header {
        public String match_ip;
        /// <summary>
        /// A ushort covers the whole port range, 0 to 65535.
        /// </summary>
        public ushort match_port;
    }

    [common.net.msg.uri("api/friend/get_list")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class friend_get_list : header {
        public ACCOUNT account_info;
        public List<FRIEND> friend_list;
        public List<FRIEND> response_list;
        public List<FRIEND> request_list;
        public List<FRIEND> delete_list;
    }

    /// <summary>
    /// Only the part the mail's attachment type names is filled.
    /// </summary>
    [common.net.msg.uri("api/mail/receive")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class mail_receive : header {
        public ACCOUNT account_info;
        public CHARACTER character_info;
        public DICE dice_info;
        public STARCARD starcard_info;
        public CHARACTER_ITEM item_info;
        public STARCARD_BACK starcard_back_info;
        public MAIL remove_mail_info;
    }

    /// <summary>
    /// mail_gacha_receive, buy_gacha and gift_box_open declare the same reward fields with no
    /// shared base. A field added to one is missing from the others until added there too.
    /// </summary>
    [common.net.msg.uri("api/mail/mail_gacha_receive")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class mail_gacha_receive : header {
        public ACCOUNT account_info;
        public List<STARCARD> starcard_list;
        public CHARACTER character_info;
        public DICE dice_info;
        public List<CHARACTER_ITEM> item_list;
        /// <summary>
        /// Gold amounts are long, while delta_free_dia is an int.
        /// </summary>
        public long delta_gold;
        public long character_sell_gold;
        public long dice_sell_gold;
        public List<KeyValuePair<int, int>> delta_starcard_list;
        public int delta_free_dia;
        public int open_product_id;
        public MAIL remove_mail_info;
    }

    [common.net.msg.uri("api/mail/all_receive")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class mail_all_receive : header {
        public ACCOUNT account_info;
        public ACCOUNT_SHOP account_shop_info;
        public List<CHARACTER> character_list;
        public List<DICE> dice_list;
        public List<STARCARD> starcard_list;
        public List<STARCARD_BACK> starcard_back_list;
        /// <summary>
        /// A list here, while mail_receive and mail_gacha_receive carry a single MAIL under the
        /// same name.
        /// </summary>
        public List<MAIL> remove_mail_info;
    }

    [common.net.msg.uri("api/mission/completion")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class mission_completion : header {
        public common.dto.mission.data mission_datas;
    }

    /// <summary>
    /// The path is spelled as it stands. Since pairing goes by path, it must match the request's
    /// uri character for character.
    /// </summary>
    [common.net.msg.uri("api/mission/mission_reveive_reward")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class mission_reveive_reward : header {
        public ACCOUNT account_info;
        public common.dto.mission.item mission_item;
        public List<common.dto.mission.stat> mission_stats;
    }

    [common.net.msg.uri("api/ranking/get_list")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class get_ranking_list : header {
        public int curr_rank;
        public ranking_snapshot snapshot;
        public ranking_snapshot prev_snapshot;
        public ranking_snapshot friend_snapshot;
    }

    [common.net.msg.uri("api/ranking/get_reward")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class get_ranking_reward : header {
        public ACCOUNT account_info;
        public ACCOUNT_SHOP account_shop_info;
        public int rank;
        public long poly;
    }

    [common.net.msg.uri("api/shop/get_list")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class shop_get_list : header {
        public DateTime reset_random_starcard_date;
        /// <summary>
        /// Game data rows go to the client as they are, so GDS_Shop's fields are part of this
        /// message.
        /// </summary>
        public List<GDS_Shop> shop_list;
        public ACCOUNT_SHOP account_shop_info;
        public List<ACCOUNT_BUY_PRODUCT> account_buy_product_list;
    }

    /// <summary>
    /// Answers api/shop/buy_product. Pairing goes by this path, not by the class name.
    /// </summary>
    [common.net.msg.uri("api/shop/buy_product")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_random_starcard : header {
        public ACCOUNT account_info;
        public STARCARD starcard_info;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
        public int delta_stack_count;
    }

    [common.net.msg.uri("api/shop/buy_gacha")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_gacha : header {
        public ACCOUNT account_info;
        public List<STARCARD> starcard_list;
        public CHARACTER character_info;
        public DICE dice_info;
        public List<CHARACTER_ITEM> item_list;
        public long delta_gold;
        public long character_sell_gold;
        public long dice_sell_gold;
        public List<KeyValuePair<int, int>> delta_starcard_list;
        public int delta_free_dia;
        public int open_product_id;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
    }

    [common.net.msg.uri("api/shop/buy_dia")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_dia : header {
        public ACCOUNT account_info;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
    }

    [common.net.msg.uri("api/shop/buy_gold")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_gold : header {
        public ACCOUNT account_info;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
    }

    [common.net.msg.uri("api/shop/buy_package")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_package : header {
        public ACCOUNT account_info;
        public List<STARCARD> starcard_list;
        public CHARACTER character_info;
        public DICE dice_info;
        public List<CHARACTER_ITEM> item_list;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
    }

    [common.net.msg.uri("api/shop/buy_lobby_event")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_lobby_event : header {
        public ACCOUNT account_info;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
        public List<MAIL> mail_list;
    }

    [common.net.msg.uri("api/shop/gift_box_open")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class gift_box_open : header {
        public ACCOUNT account_info;
        public List<STARCARD> starcard_list;
        public CHARACTER character_info;
        public DICE dice_info;
        public List<CHARACTER_ITEM> item_list;
        public long delta_gold;
        public long character_sell_gold;
        public long dice_sell_gold;
        public List<KeyValuePair<int, int>> delta_starcard_list;
        public int delta_free_dia;
        public int open_product_id;
        public ACCOUNT_BUY_PRODUCT account_buy_product_info;
    }

    [common.net.msg.uri("api/shop/bonus_box_open")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class bonus_box_open : header {
        public ACCOUNT account_info;
    }

    [common.net.msg.uri("api/shop/purchase_cash")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class purchase_cash : header {
        public ACCOUNT account_info;
        /// <summary>
        /// A dictionary keyed by int, so one purchase can return several buy records.
        /// </summary>
        public Dictionary<int, ACCOUNT_BUY_PRODUCT> account_buy_product_info;
        public List<MAIL> mail_list;
    }

    [common.net.msg.uri("api/starcard/upgrade")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class starcard_upgrade : header {
        public ACCOUNT account_info;
        public STARCARD starcard_info;
    }

    [common.net.msg.uri("api/starcard/evolve")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class starcard_evolve : header {
        public ACCOUNT account_info;
        public List<STARCARD> starcard_list;
    }

    [common.net.msg.uri("api/starcard/deck_slot_update")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class starcard_deck_slot_update : header {
        public List<DECK> deck_list;
    }

    [common.net.msg.uri("api/starcard/deck_buff_update")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class deck_buff_update : header {
        public DECK deck_info;
    }

    [common.net.msg.uri("api/starcard/collection_reward")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class collection_reward : header {
        public ACCOUNT account_info;
        public COLLECTION_REWARD collection_reward_info;
        public CHARACTER_ITEM item_info;
        public STARCARD_BACK starcard_back_info;
    }

    [common.net.msg.uri("api/starcard/use_starcard_back")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class use_starcard_back : header {
        public List<STARCARD_BACK> starcard_back_list;
    }

    [common.net.msg.uri("api/starcard/buy_starcard_back")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class buy_starcard_back : header {
        public ACCOUNT account_info;
        public STARCARD_BACK starcard_back_info;
    }

    [common.net.msg.uri("api/starcard/star_dust_craft")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class star_dust_craft : header {
        public ACCOUNT account_info;
        public STARCARD starcard_info;
        public int delta_star_dust;
    }

    [common.net.msg.uri("api/starcard/starcard_craft")]
    [common.net.msg.message(common.net.msg.message_type.response)]
    public class starcard_craft : header {
        public ACCOUNT account_info;
        public STARCARD starcard_info;
        public int delta_stack_count;
    }
}
