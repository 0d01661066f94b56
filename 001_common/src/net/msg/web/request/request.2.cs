using common.dto.web;
using System;
using System.Collections.Generic;

namespace common.net.msg.web.request {
    /// <summary>
    /// Platform login: the member number and ticket the sign-in SDK gave, with the device and game version.
    /// </summary>
    [common.net.msg.uri("api/account/login")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.anybody)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class account_login : header {
        /// <summary>
        /// This request is marked permitted.anybody, so it runs without a logged-in user. The
        /// account requests after it need permitted.user, and the cheat requests need
        /// permitted.admin.
        /// </summary>
        public String account_id = "";
        public String password = "";
        public String device_id = "";
        public String game_version = "";
        public int game_no = 0;
        public int hsp_login_type = 0;
        public long member_no = 0;
        public String auth_ticket = "";
        /// <summary>
        /// mcc is a short here, while user_info carries mcc_code as an int. A value outside the
        /// short range does not fit.
        /// </summary>
        public short mcc = 0;
    }

    /// <summary>
    /// Login without the sign-in SDK; the server knows the player by the device id every request carries.
    /// </summary>
    [common.net.msg.uri("api/account/login_dev")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.anybody)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class account_login_dev : header {
        public short mcc = 0;
    }

    /// <summary>
    /// No fields beyond the header. The answer is the full player state that
    /// response.account_relogin declares.
    /// </summary>
    [common.net.msg.uri("api/account/relogin")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class account_relogin : header {
    }

    [common.net.msg.uri("api/account/logout")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class account_logout : header {
    }

    [common.net.msg.uri("api/account/nickname_update")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class account_nickname_update : header {
        public String nickname = "";

        public account_nickname_update() {
        }

        public account_nickname_update(String nickname) {
            this.nickname = nickname;
        }
    }

    /// <summary>
    /// Resets the account; the server allows it once the next withdrawal date has passed.
    /// </summary>
    [common.net.msg.uri("api/account/withdrawal")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class withdrawal : header {
    }

    [common.net.msg.uri("api/account/write_review")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class write_review : header {
    }

    /// <summary>
    /// Asks for the account another platform member number holds, before the two are linked.
    /// </summary>
    [common.net.msg.uri("api/account/hsp_get_info")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class hsp_get_info : header {
        public long member_no = 0;
    }

    [common.net.msg.uri("api/account/idp_remapping")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class idp_remapping : header {
        public long active_member_no = 0;
        public long deactive_member_no = 0;
    }

    [common.net.msg.uri("api/account/recharge_poly")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class recharge_poly : header {
    }

    /// <summary>
    /// Buys delta_gold gold with dia at the exchange rate.
    /// </summary>
    [common.net.msg.uri("api/shop/exchange_wallet")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class exchange_wallet : header {
        public long delta_gold = 0;
    }

    [common.net.msg.uri("api/character/use")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class use_character : header {
        public CHARACTER prev_char = new CHARACTER();
        public CHARACTER curr_char = new CHARACTER();

        public use_character() {
        }

        /// <summary>
        /// Arguments come current first, then previous, the reverse of the field order. Swapping
        /// them reverses the change.
        /// </summary>
        public use_character(CHARACTER curr_char, CHARACTER prev_char) {
            this.curr_char = curr_char;
            this.prev_char = prev_char;
        }
    }

    [common.net.msg.uri("api/character/buy")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_character : header {
        public int character_id = 0;
        /// <summary>
        /// Left unset, this is GDE_PriceType's zero value.
        /// </summary>
        public GDE_PriceType price_type = default(GDE_PriceType);
    }

    [common.net.msg.uri("api/character/buy_voice")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_voice : header {
        public int character_id = 0;
        public GDE_PriceType price_type = default(GDE_PriceType);
    }

    [common.net.msg.uri("api/item/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class item_get_list : header {
    }

    [common.net.msg.uri("api/item/sell")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class item_sell : header {
        public long item_uid = 0;
    }

    /// <summary>
    /// Raises item_uid one grade, using up the items in material_item_uid_list.
    /// </summary>
    [common.net.msg.uri("api/item/upgrade")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class item_upgrade : header {
        public long item_uid = 0;
        public List<long> material_item_uid_list = new List<long>();
    }

    [common.net.msg.uri("api/item/equip")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class item_equip : header {
        public long item_uid = 0;
        /// <summary>
        /// Slot ids are bytes, 0 to 255.
        /// </summary>
        public byte equip_slot_id = 0;
        public long character_uid = 0;
    }

    [common.net.msg.uri("api/item/unequip")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class item_unequip : header {
        public long item_uid = 0;
        public byte unequip_slot_id = 0;
        public long character_uid = 0;
    }

    [common.net.msg.uri("api/item/craft")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class item_craft : header {
        public int craft_item_id = 0;
    }

    [common.net.msg.uri("api/office/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class office_get_list : header {
    }

    [common.net.msg.uri("api/office/slot_update")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class office_slot_update : header {
        /// <summary>
        /// There are exactly five slot fields, so an office with more slots needs a field added
        /// here.
        /// </summary>
        public int office_id = 0;
        public int slot_1_character_id = 0;
        public int slot_2_character_id = 0;
        public int slot_3_character_id = 0;
        public int slot_4_character_id = 0;
        public int slot_5_character_id = 0;
    }

    [common.net.msg.uri("api/office/buy")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_office : header {
        public int office_id = 0;
    }

    [common.net.msg.uri("api/office/use")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class use_office : header {
    }

    [common.net.msg.uri("api/tutorial/update")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class tutorial_update : header {
    }

    /// <summary>
    /// Claims a tutorial chapter's reward; the last chapter lets the player pick a star card.
    /// </summary>
    [common.net.msg.uri("api/tutorial/reward")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class tutorial_reward : header {
        public int chapter_id = 0;
        public int starcard_id = 0;
    }

    /// <summary>
    /// Marked permitted.admin, unlike the rest of the file. These requests carry no fields beyond
    /// the header.
    /// </summary>
    [common.net.msg.uri("api/cheat/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_get_list : header {
    }

    [common.net.msg.uri("api/cheat/reset_starcard")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_reset_starcard : header {
    }

    [common.net.msg.uri("api/cheat/reset_all_starcard")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_reset_all_starcard : header {
    }

    [common.net.msg.uri("api/cheat/create_starcard")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_create_starcard : header {
    }

    [common.net.msg.uri("api/cheat/clear_starcard")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_clear_starcard : header {
    }
}
