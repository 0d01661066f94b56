using System;

namespace common.net.msg.game {
    /// <summary>
    /// Chat-server message set. The ids are ushort values grouped from 400, with the end marker at
    /// 450.
    /// </summary>
    public class c2cm {
        /// <summary>
        /// The wire ids live in the 400–450 block; any new id must stay below end, which is 450.
        /// </summary>
        public enum id : ushort {
            req_authentication              = 400,
            req_enter_channel               = 401,
            req_move_channel                = 402,
            req_send_message                = 403,
            req_notice_message              = 404,
            req_user_profile                = 405,
            req_friend_is_online            = 406,
            req_friend_search               = 407,
            req_request_friend              = 408,
            req_delete_friend               = 409,
            req_accept_friend               = 410,
            req_reject_friend               = 411,
            req_recommend_friend_list       = 412,
            req_present                     = 413,
            req_all_present                 = 414,
            req_reward_dia                  = 415,
            req_make_party                  = 416,
            /// <summary>
            /// Uses the rep_ prefix rather than req_, yet it sits in the same numbered sequence.
            /// </summary>
            rep_make_party                  = 417,
            ntf_cancel_party                = 418,
            ntf_destroy_party               = 419,
            req_join_party_match            = 420,
            req_cancel_party_match          = 421,

            /// <summary>
            /// Ids 422 through 449 are unused below this bound.
            /// </summary>
            end                             = 450,
        }

        // authent
        [message_attribute( (ushort)id.req_authentication, transaction.singular)]
        public class req_authentication : header {
            public String device_id { get; set; }
            public String web_session_id { get; set; }

            public req_authentication() { }
            /// <summary>
            /// Copy constructors in this class also copy result from header, unlike the web
            /// requests.
            /// </summary>
            public req_authentication(req_authentication value) {
                result = value.result;
                this.device_id = value.device_id;
                this.web_session_id = value.web_session_id;
            }
        }

        [message_attribute((ushort)id.req_enter_channel, transaction.singular)]
        public class req_enter_channel : header {
            public String web_session_id { get; set; }
            /// <summary>
            /// A property named the same as its enum's containing type, chat_group_type. Inside
            /// this class the bare name refers to the property.
            /// </summary>
            public chat_group_type.id chat_group_type { get; set; }
            public int channel_uid { get; set; }

            public req_enter_channel() { }
            public req_enter_channel(req_enter_channel value) {
                result = value.result;
                web_session_id = value.web_session_id;
                this.chat_group_type = value.chat_group_type;
                this.channel_uid = value.channel_uid;
            }
        }

        [message_attribute((ushort)id.req_move_channel, transaction.singular)]
        public class req_move_channel : header {
            public String web_session_id { get; set; }
            public chat_group_type.id chat_group_type { get; set; }
            public int channel_uid { get; set; }

            public req_move_channel() { }
            public req_move_channel(req_move_channel value) {
                result = value.result;
                web_session_id = value.web_session_id;
                this.chat_group_type = value.chat_group_type;
                this.channel_uid = value.channel_uid;
            }
        }

        [message_attribute((ushort)id.req_send_message, transaction.singular)]
        public class req_send_message : header {
            public String web_session_id { get; set; }
            public int channel_uid { get; set; }
            /// <summary>
            /// Pairs with object_id to describe what the message refers to, alongside the free text
            /// in message_str.
            /// </summary>
            public chat_data_type.id chat_data_type { get; set; }
            public int object_id { get; set; }
            public string message_str { get; set; }

            public req_send_message() { }
            public req_send_message(req_send_message value) {
                result = value.result;
                web_session_id = value.web_session_id;
                this.channel_uid = value.channel_uid;
                this.chat_data_type = value.chat_data_type;
                this.object_id = value.object_id;
                this.message_str = value.message_str;
            }
        }

        [message_attribute((ushort)id.req_notice_message, transaction.singular)]
        public class req_notice_message : header {
            /// <summary>
            /// Carries nothing but the header result.
            /// </summary>
            public req_notice_message() { }
            public req_notice_message(req_notice_message value) {
                result = value.result;
            }
        }

        [message_attribute((ushort)id.req_user_profile, transaction.singular)]
        public class req_user_profile : header {
            /// <summary>
            /// This message takes no web_session_id, unlike the friend requests.
            /// </summary>
            public long account_uid { get; set; }

            public req_user_profile() { }
            public req_user_profile(req_user_profile value) {
                result = value.result;
                account_uid = value.account_uid;
            }
        }

        // friends
        [message_attribute((ushort)id.req_friend_is_online, transaction.singular)]
        public class req_friend_is_online : header {
            public string web_session_id { get; set; }

            public req_friend_is_online() { }
            public req_friend_is_online(req_friend_is_online value) {
                result = value.result;
                web_session_id = value.web_session_id;
            }
        }
        [message_attribute((ushort)id.req_friend_search, transaction.singular)]
        public class req_friend_search : header {
            public String web_session_id { get; set; }
            public String friend_nickname { get; set; }

            public req_friend_search() { }
            public req_friend_search(req_friend_search value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_nickname = value.friend_nickname;
            }
        }

        [message_attribute((ushort)id.req_request_friend, transaction.singular)]
        public class req_request_friend : header {
            public String web_session_id { get; set; }
            public long friend_account_uid { get; set; }

            public req_request_friend() { }
            public req_request_friend(req_request_friend value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_account_uid = value.friend_account_uid;
            }
        }

        /// <summary>
        /// Declared out of id order, which has no effect because registration goes by the attribute
        /// id.
        /// </summary>
        [message_attribute((ushort)id.req_recommend_friend_list, transaction.singular)]
        public class req_recommend_friend_list : header {
            public String web_session_id { get; set; }

            public req_recommend_friend_list() { }
            public req_recommend_friend_list(req_recommend_friend_list value) {
                result = value.result;
                web_session_id = value.web_session_id;
            }
        }

        [message_attribute((ushort)id.req_accept_friend, transaction.singular)]
        public class req_accept_friend : header {
            public String web_session_id { get; set; }
            public long friend_account_uid { get; set; }

            public req_accept_friend() { }
            public req_accept_friend(req_accept_friend value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_account_uid = value.friend_account_uid;

            }
        }

        [message_attribute((ushort)id.req_reject_friend, transaction.singular)]
        public class req_reject_friend : header {
            public String web_session_id { get; set; }
            public long friend_account_uid { get; set; }

            public req_reject_friend() { }
            public req_reject_friend(req_reject_friend value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_account_uid = value.friend_account_uid;

            }
        }

        [message_attribute((ushort)id.req_delete_friend, transaction.singular)]
        public class req_delete_friend : header {
            public String web_session_id { get; set; }
            public long friend_account_uid { get; set; }

            public req_delete_friend() { }
            public req_delete_friend(req_delete_friend value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_account_uid = value.friend_account_uid;

            }
        }

        [message_attribute((ushort)id.req_present, transaction.singular)]
        public class req_present : header {
            public String web_session_id { get; set; }
            public long friend_account_uid { get; set; }

            public req_present() { }
            public req_present(req_present value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_account_uid = value.friend_account_uid;

            }
        }

        [message_attribute((ushort)id.req_all_present, transaction.singular)]
        public class req_all_present : header {
            public String web_session_id { get; set; }

            public req_all_present() { }
            public req_all_present(req_all_present value) {
                result = value.result;
                web_session_id = value.web_session_id;
            }
        }

        [message_attribute((ushort)id.req_reward_dia, transaction.singular)]
        public class req_reward_dia : header {
            public String web_session_id { get; set; }
            public long friend_account_uid { get; set; }

            public req_reward_dia() { }
            public req_reward_dia(req_reward_dia value) {
                result = value.result;
                web_session_id = value.web_session_id;
                friend_account_uid = value.friend_account_uid;
            }
        }

        // party
        [message_attribute((ushort)id.req_make_party, transaction.singular)]
        public class req_make_party : header {

            /// <summary>
            /// This message has no web_session_id, unlike the friend messages.
            /// </summary>
            public long friend_account_uid { get; set; }
            /// <summary>
            /// Stamped in UTC when the object is built; the copy constructor keeps the source's
            /// time instead of taking a new one.
            /// </summary>
            public DateTime response_time = DateTime.UtcNow;
            public bool make_party_accept = false;

            public req_make_party() { }
            /// <summary>
            /// Copies response_time as well, so a relayed message keeps its original time.
            /// </summary>
            public req_make_party(req_make_party value) {
                result = value.result;
                friend_account_uid = value.friend_account_uid;
                response_time = value.response_time;
                make_party_accept = value.make_party_accept;
            }
        }

        [message_attribute((ushort)id.rep_make_party, transaction.singular)]
        public class rep_make_party : header {
            public long friend_account_uid { get; set; }
            public bool accept { get; set; }

            public rep_make_party() { }
            public rep_make_party(rep_make_party value) {
                result = value.result;
                friend_account_uid = value.friend_account_uid;
                accept = value.accept;
            }
        }

        /// <summary>
        /// A notification that still uses the singular transaction mode.
        /// </summary>
        [message_attribute((ushort)id.ntf_cancel_party, transaction.singular)]
        public class ntf_cancel_party : header {
            public long friend_account_uid { get; set; }

            public ntf_cancel_party() {}
            public ntf_cancel_party(ntf_cancel_party value) {
                result = value.result;
                friend_account_uid = value.friend_account_uid;
            }
        }

        [message_attribute((ushort)id.ntf_destroy_party, transaction.singular)]
        public class ntf_destroy_party : header {
            public long friend_account_uid { get; set; }

            public ntf_destroy_party() { }
            public ntf_destroy_party(ntf_destroy_party value) {
                result = value.result;
                friend_account_uid = value.friend_account_uid;
            }
        }

        [message_attribute((ushort)id.req_join_party_match, transaction.singular)]
        public class req_join_party_match : header {
            /// <summary>
            /// quick_matching and game_info_id are both copied by the copy constructor.
            /// </summary>
            public bool quick_matching { get; set; }
            public int game_info_id { get; set; }

            public req_join_party_match() { }
            public req_join_party_match(req_join_party_match value) {
                result = value.result;
                quick_matching = value.quick_matching;
                game_info_id = value.game_info_id;
            }
        }

        [message_attribute((ushort)id.req_cancel_party_match, transaction.singular)]
        public class req_cancel_party_match : header {
            public req_cancel_party_match() { }
            public req_cancel_party_match(req_cancel_party_match value) {
                result = value.result;
            }
        }
    }
}
