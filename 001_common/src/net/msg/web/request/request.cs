using common.dto.web;
using System;

namespace common.net.msg.web.request {
    /// <summary>
    /// Admin-only request that changes the caller's gold by delta_gold in one singular transaction;
    /// the route, message kind, access level and transaction mode all come from the attributes
    /// above the class.
    /// </summary>
    [common.net.msg.uri("api/cheat/create_gold")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_create_gold : header {
        /// <summary>
        /// A long, so the delta can go past the range of an int. A negative value is still carried
        /// on the wire, since nothing here checks the sign.
        /// </summary>
        public long delta_gold = 0;


        /// <summary>
        /// The parameterless constructor leaves delta_gold at 0, so a message filled in by field
        /// assignment starts from no change.
        /// </summary>
        public cheat_create_gold() {
        }

        public cheat_create_gold(long delta_gold) {
            this.delta_gold = delta_gold;
        }
    }

    /// <summary>
    /// Admin-only request that changes the free diamond balance by delta_free_dia.
    /// </summary>
    [common.net.msg.uri("api/cheat/create_dia")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_create_dia : header {
        /// <summary>
        /// An Int32 here, while gold and poly use long, so this delta is limited to the int range.
        /// </summary>
        public Int32 delta_free_dia = 0;


        public cheat_create_dia() {
        }

        public cheat_create_dia(Int32 delta_free_dia) {
            this.delta_free_dia = delta_free_dia;
        }
    }

    /// <summary>
    /// Admin-only request that changes the poly balance by delta_poly.
    /// </summary>
    [common.net.msg.uri("api/cheat/create_poly")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_create_poly : header {
        public long delta_poly = 0;


        public cheat_create_poly() {
        }

        public cheat_create_poly(long delta_poly) {
            this.delta_poly = delta_poly;
        }
    }

    /// <summary>
    /// Admin-only request with no payload; the route alone names the action.
    /// </summary>
    [common.net.msg.uri("api/cheat/clear_wallet")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_clear_wallet : header {
        public cheat_clear_wallet() {
        }
    }

    /// <summary>
    /// Admin-only request that carries a target level for the character.
    /// </summary>
    [common.net.msg.uri("api/cheat/char_level_up")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_char_level_up : header {
        /// <summary>
        /// A byte, so the level sent can only be 0 through 255.
        /// </summary>
        public byte level = 0;


        public cheat_char_level_up() {
        }

        public cheat_char_level_up(byte level) {
            this.level = level;
        }
    }

    /// <summary>
    /// Admin-only request that carries a target level for dice, with the same byte range of 0
    /// through 255.
    /// </summary>
    [common.net.msg.uri("api/cheat/dice_level_up")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_dice_level_up : header {
        public byte level = 0;


        public cheat_dice_level_up() {
        }

        public cheat_dice_level_up(byte level) {
            this.level = level;
        }
    }

    /// <summary>
    /// Admin-only request naming an item by id together with a grade.
    /// </summary>
    [common.net.msg.uri("api/cheat/create_item")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_create_item : header {
        /// <summary>
        /// The field is an int, but the two-argument constructor takes a byte. Callers that need an
        /// id above 255 must set this field directly.
        /// </summary>
        public int item_id = 0;
        public GDE_ItemGrade grade = default(GDE_ItemGrade);


        public cheat_create_item() {
        }

        /// <summary>
        /// The byte item_id widens to int on assignment, so any value 0 through 255 passes through
        /// unchanged.
        /// </summary>
        public cheat_create_item(byte item_id, GDE_ItemGrade grade) {
            this.item_id = item_id;
            this.grade = grade;
        }
    }

    /// <summary>
    /// Admin-only request that adds stat_value to the mission stat named by stat_id.
    /// </summary>
    [common.net.msg.uri("api/cheat/add_stat")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_add_stat : header {
        public GDE_Mission_Stat stat_id = default(GDE_Mission_Stat);
        public long stat_value = 0;


        public cheat_add_stat() {
        }

        public cheat_add_stat(GDE_Mission_Stat stat_id, long stat_value) {
            this.stat_id = stat_id;
            this.stat_value = stat_value;
        }
    }

    /// <summary>
    /// Admin-only request with no fields and no declared constructors, so only the default
    /// constructor exists.
    /// </summary>
    [common.net.msg.uri("api/cheat/reset_mission")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.admin)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class cheat_reset_mission : header {
    }

    [common.net.msg.uri("api/dice/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class dice_get_list : header {
    }
    /// <summary>
    /// Carries both the dice being switched to and the one being replaced. Both fields start as new
    /// DICE objects rather than null.
    /// </summary>
    [common.net.msg.uri("api/dice/use")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class use_dice : header {
        public DICE curr_dice = new DICE();
        public DICE prev_dice = new DICE();


        public use_dice() {
        }

        /// <summary>
        /// Stores the passed references as given, so a null argument replaces the non-null default.
        /// </summary>
        public use_dice(DICE curr_dice, DICE prev_dice) {
            this.curr_dice = curr_dice;
            this.prev_dice = prev_dice;
        }
    }
    /// <summary>
    /// Names the owned dice to upgrade by its unique id.
    /// </summary>
    [common.net.msg.uri("api/dice/upgrade")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class dice_upgrade : header {
        public long dice_uid = 0;

        public dice_upgrade() {
        }

        public dice_upgrade(Int64 dice_uid) {
            this.dice_uid = dice_uid;
        }

        /// <summary>
        /// Copy constructor; it copies only dice_uid and not the device_uid inherited from header.
        /// </summary>
        public dice_upgrade(dice_upgrade value) {
            this.dice_uid = value.dice_uid;
        }
    }
    /// <summary>
    /// Buys a dice by table id using the chosen price type.
    /// </summary>
    [common.net.msg.uri("api/dice/buy")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class dice_buy : header {
        public int dice_id = 0;
        public GDE_PriceType price_type = default(GDE_PriceType);

        public dice_buy() {
        }

        /// <summary>
        /// Copy constructor; it copies the two payload fields and leaves header.device_uid empty.
        /// </summary>
        public dice_buy(dice_buy value) {
            this.dice_id = value.dice_id;
            this.price_type = value.price_type;
        }
    }

    /// <summary>
    /// The is_new flag is carried to the server as a plain bool.
    /// </summary>
    [common.net.msg.uri("api/friend/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class friend_get_list : header {
        public bool is_new = false;


        public friend_get_list() {
        }

        public friend_get_list(bool is_new) {
            this.is_new = is_new;
        }
    }

    /// <summary>
    /// Asks the server whether the stage may be entered with the given deck.
    /// </summary>
    [common.net.msg.uri("api/game/valid_enter_stage")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class valid_enter_stage : header {
        public byte deck_num = 0;
        public int gameinfo_id = 0;


        public valid_enter_stage() {
        }

        /// <summary>
        /// Takes gameinfo_id first and deck_num second, which is the reverse of the field order.
        /// Swapping the arguments still compiles when both are small integers.
        /// </summary>
        public valid_enter_stage(int gameinfo_id, byte deck_num) {
            this.deck_num = deck_num;
            this.gameinfo_id = gameinfo_id;
        }
    }

    /// <summary>
    /// Base class of every web request in this namespace. device_uid defaults to String.Empty, so
    /// it is never null unless a caller sets it to null.
    /// </summary>
    public partial class header {
        public String device_uid {
            get { return this.m_device_uid; }
            set { this.m_device_uid = value; }
        }
        String m_device_uid = String.Empty;

    }

    /// <summary>
    /// Request with no payload beyond header.device_uid.
    /// </summary>
    [common.net.msg.uri("api/mail/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class mail_get_list : header {
    }
    /// <summary>
    /// Receives one mail, chosen by its unique id.
    /// </summary>
    [common.net.msg.uri("api/mail/receive")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class mail_receive : header {
        public long mail_uid = 0;

        public mail_receive() {
        }

        public mail_receive(Int64 mail_uid) {
            this.mail_uid = mail_uid;
        }
    }
    /// <summary>
    /// Receives the mail named by mail_uid through the gacha route, a separate route from
    /// api/mail/receive.
    /// </summary>
    [common.net.msg.uri("api/mail/mail_gacha_receive")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class mail_gacha_receive : header {
        public long mail_uid = 0;

        public mail_gacha_receive() {
        }

        public mail_gacha_receive(Int64 mail_uid) {
            this.mail_uid = mail_uid;
        }
    }
    /// <summary>
    /// Receives all mail at once; no uid is needed.
    /// </summary>
    [common.net.msg.uri("api/mail/all_receive")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class mail_all_receive : header {
    }

    [common.net.msg.uri("api/mission/completion")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class mission_completion : header {
        public mission_completion() {
        }
    }

    /// <summary>
    /// The route and class name are spelled "reveive". The route string must match the server path
    /// exactly, so the spelling cannot be changed on one side only.
    /// </summary>
    [common.net.msg.uri("api/mission/mission_reveive_reward")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class mission_reveive_reward : header {

        /// <summary>
        /// An auto-property rather than a field, and no constructor sets it. Callers must assign it
        /// after construction.
        /// </summary>
        public int mission_id { get; set; }

        public mission_reveive_reward() {
        }
    }

    [common.net.msg.uri("api/ranking/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class get_ranking_list : header {
    }

    [common.net.msg.uri("api/ranking/get_reward")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class get_ranking_reward : header {
        public get_ranking_reward() {
        }
    }

    [common.net.msg.uri("api/shop/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class shop_get_list : header {
    }
    /// <summary>
    /// The class is named for random starcards but is posted to the generic api/shop/buy_product
    /// route.
    /// </summary>
    [common.net.msg.uri("api/shop/buy_product")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_random_starcard : header {
        public int product_id = 0;
        /// <summary>
        /// Defaults to 0, so a caller that never sets buy_count sends a count of zero.
        /// </summary>
        public int buy_count = 0;

        public buy_random_starcard() {
        }

        public buy_random_starcard(int product_id, int buy_count) {
            this.product_id = product_id;
            this.buy_count = buy_count;
        }

        /// <summary>
        /// Copy constructor; like the others, it does not copy header.device_uid.
        /// </summary>
        public buy_random_starcard(buy_random_starcard value) {
            this.product_id = value.product_id;
            this.buy_count = value.buy_count;
        }
    }
    [common.net.msg.uri("api/shop/buy_gacha")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_gacha : header {
        public int product_id = 0;

        public buy_gacha() {
        }

        public buy_gacha(buy_gacha value) {
            this.product_id = value.product_id;
        }
    }
    [common.net.msg.uri("api/shop/buy_dia")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_dia : header {
        public int product_id = 0;

        public buy_dia() {
        }

        public buy_dia(buy_dia value) {
            this.product_id = value.product_id;
        }
    }
    [common.net.msg.uri("api/shop/buy_gold")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_gold : header {
        public int product_id = 0;

        public buy_gold() {
        }

        public buy_gold(buy_gold value) {
            this.product_id = value.product_id;
        }
    }
    [common.net.msg.uri("api/shop/buy_package")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_package : header {
        public int product_id = 0;

        public buy_package() {
        }

        public buy_package(buy_package value) {
            this.product_id = value.product_id;
        }
    }

    [common.net.msg.uri("api/shop/buy_lobby_event")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_lobby_event : header {
        public int product_id = 0;

        public buy_lobby_event() {
        }

        public buy_lobby_event(buy_lobby_event value) {
            this.product_id = value.product_id;
        }
    }


    /// <summary>
    /// Opens a gift box product, chosen by product_id.
    /// </summary>
    [common.net.msg.uri("api/shop/gift_box_open")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class gift_box_open : header {

        public int product_id = 0;

        public gift_box_open() {
        }

        public gift_box_open(gift_box_open value) {
            this.product_id = value.product_id;
        }
    }

    [common.net.msg.uri("api/shop/bonus_box_open")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class bonus_box_open : header {
    }

    /// <summary>
    /// The copy constructor shares the same item_delivery instance with the source rather than
    /// cloning it.
    /// </summary>
    [common.net.msg.uri("api/shop/purchase_cash")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class purchase_cash : header {

        /// <summary>
        /// Null after the default constructor until it is assigned.
        /// </summary>
        public item_delivery purchase_info { get; set; }

        public purchase_cash() {
        }

        public purchase_cash(item_delivery purchase_info) {
            this.purchase_info = purchase_info;
        }

        public purchase_cash(purchase_cash value) {
            this.purchase_info = value.purchase_info;
        }
    }

    [common.net.msg.uri("api/starcard/get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class starcard_get_list : header {
    }

    [common.net.msg.uri("api/starcard/upgrade")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class starcard_upgrade : header {
        public Int64 starcard_uid = 0;

        public starcard_upgrade() {
        }

        public starcard_upgrade(Int64 starcard_uid) {
            this.starcard_uid = starcard_uid;
        }
    }
    /// <summary>
    /// Evolves the owned card starcard_uid into the target card id evolve_starcard_id.
    /// </summary>
    [common.net.msg.uri("api/starcard/evolve")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class starcard_evolve : header {
        public int evolve_starcard_id = 0;
        public Int64 starcard_uid = 0;

        public starcard_evolve() {
        }

        /// <summary>
        /// Argument order is uid first, then target id, which is the reverse of the field order.
        /// </summary>
        public starcard_evolve(Int64 starcard_uid, int evolve_starcard_id) {
            this.starcard_uid = starcard_uid;
            this.evolve_starcard_id = evolve_starcard_id;
        }
    }

    [common.net.msg.uri("api/starcard/deck_get_list")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class starcard_deck_get_list : header {
    }

    /// <summary>
    /// These fields keep the m_ prefix even though they are public, so their serialized names
    /// include the prefix.
    /// </summary>
    [common.net.msg.uri("api/starcard/deck_slot_update")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class starcard_deck_slot_update : header {
        public byte m_deck_num = 0;
        public byte m_deck_slot_num = 0;
        public long m_starcard_uid = 0;


        public starcard_deck_slot_update() {
        }

        /// <summary>
        /// Deck number, slot within that deck, and the card placed there.
        /// </summary>
        public starcard_deck_slot_update(byte deck_num, byte deck_slot_num, long starcard_uid) {
            this.m_deck_num = deck_num;
            this.m_deck_slot_num = deck_slot_num;
            this.m_starcard_uid = starcard_uid;
        }
    }

    [common.net.msg.uri("api/starcard/collection_reward")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class collection_reward : header {
        /// <summary>
        /// Public field with the m_ prefix; its serialized name includes the prefix.
        /// </summary>
        public int m_collection_id = 0;


        public collection_reward() {
        }

        public collection_reward(collection_reward value) {
            this.m_collection_id = value.m_collection_id;
        }
    }

    [common.net.msg.uri("api/starcard/deck_buff_update")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class deck_buff_update : header {
        /// <summary>
        /// Two buff ids for one deck; each defaults to 0.
        /// </summary>
        public byte deck_num = 0;
        public int buff_id_1 = 0;
        public int buff_id_2 = 0;


        public deck_buff_update() {
        }

        public deck_buff_update(deck_buff_update value) {
            this.deck_num = value.deck_num;
            this.buff_id_1 = value.buff_id_1;
            this.buff_id_2 = value.buff_id_2;
        }
    }
    /// <summary>
    /// Carries both the card back to apply and the one currently applied.
    /// </summary>
    [common.net.msg.uri("api/starcard/use_starcard_back")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class use_starcard_back : header {
        public long use_back_uid = 0;
        public long prev_back_uid = 0;


        public use_starcard_back() {
        }

        public use_starcard_back(use_starcard_back value) {
            this.use_back_uid = value.use_back_uid;
            this.prev_back_uid = value.prev_back_uid;
        }
    }
    [common.net.msg.uri("api/starcard/buy_starcard_back")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class buy_starcard_back : header {
        public int starcard_back_id = 0;
        public GDE_PriceType price_type = default(GDE_PriceType);



        public buy_starcard_back() {
        }

        public buy_starcard_back(buy_starcard_back value) {
            this.starcard_back_id = value.starcard_back_id;
            this.price_type = value.price_type;
        }
    }
    /// <summary>
    /// delta_stack_count is a signed int, so a negative change is representable and is passed
    /// through unchecked here.
    /// </summary>
    [common.net.msg.uri("api/starcard/star_dust_craft")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class star_dust_craft : header {
        public long starcard_uid = 0;
        public int delta_stack_count = 0;


        public star_dust_craft() {
        }

        public star_dust_craft(star_dust_craft value) {
            this.starcard_uid = value.starcard_uid;
            this.delta_stack_count = value.delta_stack_count;
        }
    }
    /// <summary>
    /// Unlike star_dust_craft, this names the card by table id rather than by owned uid.
    /// </summary>
    [common.net.msg.uri("api/starcard/starcard_craft")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class starcard_craft : header {
        public int starcard_id = 0;
        public int delta_stack_count = 0;


        public starcard_craft() {
        }

        public starcard_craft(starcard_craft value) {
            this.starcard_id = value.starcard_id;
            this.delta_stack_count = value.delta_stack_count;
        }
    }

    /// <summary>
    /// Carries only header.device_uid.
    /// </summary>
    [common.net.msg.uri("api/system/ping")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class ping : header {
        public ping() {
        }
    }

    [common.net.msg.uri("api/web_event/coupon_reward")]
    [common.net.msg.message(common.net.msg.message_type.request)]
    [common.net.msg.access(common.net.msg.permitted.user)]
    [common.net.msg.transaction(common.net.msg.trans.singular)]
    public class coupon_reward : header {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public String coupon_key = "";

        public coupon_reward() {
        }
        public coupon_reward(coupon_reward value) {
            this.coupon_key = value.coupon_key;
        }
    }
}
