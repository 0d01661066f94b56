/*
 * Routes each message from the community (chat and friends) server to the part of the client that
 * handles it. Chat traffic goes to ChatDataMgr, friend, present and party replies go to the lobby
 * status object, matching loading indicators go to LobbyUI, and notices go to chat, the top notice
 * bar or a restart box. CommunityHandler drains its receive queue during Update and calls dispatch
 * once per message, so cases run one at a time on that caller's path. Each case casts the header
 * to the concrete type tied to its id; a header of any other type would throw
 * InvalidCastException.
 */
namespace Network.Community
{
    using System.Collections.Generic;
    using common;
    using common.dto.game;
    using common.dto.web;
    using common.def;
    using common.protocol;
    using common.net.msg.game;
    
    /// <summary>
    /// Holds no state, so CommunityHandler can create a fresh instance whenever none is set.
    /// </summary>
    public class Dispatcher : idispatch
    {
        public Dispatcher()
        {
            
        }

        /// <summary>
        /// Always returns false; no message is held back for batching.
        /// </summary>
        public bool accumulate(header data)
        {
            return false;
        }

        /// <summary>
        /// Returns true when the id has a case and that case completes. It returns false for an
        /// unknown id or a failed authentication reply. CommunityHandler.process_receive ignores
        /// the result, so false only matters to other callers.
        /// </summary>
        public bool dispatch(header data)
        {
            // The id is derived from the header object by extentions.get_message_id, and the
            // switch below is keyed on it.
            message_id id = (message_id)extentions.get_message_id(data);
            switch (id)
            {
                // When this request id passes through dispatch, it builds an authentication
                // request from the device id and the current web session id and hands it to
                // try_send. try_send rejects it while the socket is not connected.
                case message_id.c2cm_req_authentication:
                    {
                        var msg_request = new c2cm.req_authentication();
                        msg_request.device_id = Singleton.Data.SingletonData<SceneSharedData>.Instance.DeviceID;
                        msg_request.web_session_id = Singleton.Component.SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
                        Singleton.Component.SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(msg_request);
                    }
                    break;

                case message_id.cm2c_rep_authentication:
                    {
                        // Only a non-SUCCESS result is acted on; a successful reply falls through
                        // to return true with no state change here.
                        if (data.result != result_code.SUCCESS)
                        {
                            log.error("failed to auth community server");
                            return false;
                        }
                    }
                    break;

                case message_id.cm2c_rep_enter_channel: // 채팅 채널 입장 결과( Category, Channel)
                    {
                        // The group type and channel uid go straight to DoEnterChannel; no result
                        // field is checked on this path.
                        var msg_response = (cm2c.rep_enter_channel)data;
                        Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.DoEnterChannel(msg_response.chat_group_type, msg_response.channel_uid);
                    }
                    break;

                case message_id.cm2c_rep_move_channel: // 채팅 채널 변경 결과 (change Category => change Channel)
                    {
                        // Only the channel uid is forwarded; a channel move carries no group type
                        // into ChatDataMgr.
                        var msg_response = (cm2c.rep_move_channel)data;
                        Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.DoChangedChannel(msg_response.channel_uid);
                    }
                    break;

                case message_id.cm2c_rep_send_message: // 채팅 메시지 수신
                    {
                        // Each field is copied out and passed positionally, so the order must
                        // match OnReceiveChatData: type, account uid, nickname, text, object id.
                        var msg_chat_data = (cm2c.rep_send_message)data;
                        var chat_data_type = msg_chat_data.chat_data_type;
                        var account_uid = msg_chat_data.account_uid;
                        var nickname = msg_chat_data.nickname;
                        var message_str = msg_chat_data.message_str;
                        var object_id = msg_chat_data.object_id;
                        Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.OnReceiveChatData(chat_data_type, account_uid, nickname, message_str, object_id);
                    }
                    break;

                case message_id.cm2c_rep_notice_message: 
                    {
                        var msg_chat_data = (cm2c.rep_notice_message)data;
                        var notice_type = msg_chat_data.type;
                        // A missing notice list stays null instead of becoming an empty array, so
                        // the receiver gets null as its sixth argument. The call uses the NOTICE
                        // type with placeholder sender fields (uid 0, empty nickname and text,
                        // object id 0), so the notice text travels only in the list.
                        var notice_msg_list = msg_chat_data.notice_msg_List == null ? null : msg_chat_data.notice_msg_List.ToArray();
                        Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.OnReceiveChatData(chat_data_type.id.NOTICE, 0, string.Empty, string.Empty, 0, notice_msg_list);
                    }
                    break;

                case message_id.cm2c_rep_user_profile:
                    {
                        // 다른 사용자 프로필 UI 에 출력 (SearchFriend, Chat)
                        var msg_rep_app_user_profile = (cm2c.rep_user_profile)data;
                        // appuser
                        ACCOUNT _cAppUser = msg_rep_app_user_profile.target_account_info;
                        // Both the account and the character objects are dereferenced below. The
                        // popup receives account uid, nickname, level, character id, an empty
                        // string, the starcard list and then best, previous and current rank, in
                        // that order.
                        CHARACTER _cUserCharacter = msg_rep_app_user_profile.target_user_character_info;
                        List<STARCARD> _aAppUserStarcardList = msg_rep_app_user_profile.starcard_list;

                        UI_PopupWindow_Profile.ReceiveUserInfo(
                            _cAppUser.ACCOUNT_UID,
                            _cAppUser.NICKNAME,
                            _cAppUser.LEV,
                            _cUserCharacter.CHARACTER_ID,
                            string.Empty,
                            _aAppUserStarcardList,
                            _cAppUser.BEST_RANK,
                            _cAppUser.PREV_RANK,
                            _cAppUser.CURR_RANK
                            );
                    }
                    break;

                case message_id.cm2c_rep_friend_search: // 친구들 검색( mUI계 )
                    {
                        var msg_rep_friend_search = (cm2c.rep_friend_search)data;
                        // Each friend and present reply goes to a matching OnSuccess_ method on
                        // the lobby status, which receives the whole message object.
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendSearch(msg_rep_friend_search);
                    }
                    break;

                case message_id.cm2c_rep_friend_is_online: // 친구들 온라인 조회
                    {
                        var msg_rep_friend_is_online = (cm2c.rep_friend_is_online)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendOnline(msg_rep_friend_is_online);
                    }
                    break;

                case message_id.cm2c_ret_recommend_friend_list: // 추천친구 refresh
                    {
                        var msg_ret_recommend_friend_list = (cm2c.rep_recommend_friend_list)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_RecommendRefresh(msg_ret_recommend_friend_list);
                    }
                    break;

                case message_id.cm2c_rep_request_friend: // 친구 요청 전송 request
                    {
                        var msg_rep_request_friend = (cm2c.rep_request_friend)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_Add(msg_rep_request_friend);
                    }
                    break;

                case message_id.cm2c_ntf_request_friend_response: // request friend response
                    {
                        var msg_ntf_response_friend = (cm2c.ntf_response_friend)data;
                        // Friend-request and accept notifications raise both the notify and
                        // refresh flags, while reject and delete notifications raise only the
                        // notify flag. The lobby status reads these flags later rather than being
                        // called now.
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isNotifyFriendInfo = true;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isRefreshFriendInfo = true;
                    }
                    break;

                case message_id.cm2c_rep_accept_friend: // 친구 수락 request
                    {
                        var msg_rep_accept_friend = (cm2c.rep_accept_friend)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendAccept(msg_rep_accept_friend);
                    }
                    break;

                case message_id.cm2c_ntf_accept_friend: // 친구 수락 response
                    {
                        var msg_ntf_accept_friend = (cm2c.ntf_accept_friend)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isNotifyFriendInfo = true;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isRefreshFriendInfo = true;
                    }
                    break;

                case message_id.cm2c_rep_reject_friend: // 친구 거절 request
                    {
                        var msg_rep_reject_friend = (cm2c.rep_reject_friend)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendReject(msg_rep_reject_friend);
                    }
                    break;

                case message_id.cm2c_ntf_reject_friend: // 친구 거절 response
                    {
                        var msg_ntf_reject_friend = (cm2c.ntf_reject_friend)data;
                        // Only the notify flag is set here, unlike the request and accept
                        // notifications above.
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isNotifyFriendInfo = true;
                    }
                    break;

                case message_id.cm2c_rep_delete_friend: // 친구 삭제(취소) request
                    {
                        var msg_rep_delete_friend = (cm2c.rep_delete_friend)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendRemove(msg_rep_delete_friend);
                    }
                    break;

                case message_id.cm2c_ntf_delete_friend: // 친구 삭제(취소) response
                    {
                        var msg_ntf_delete_friend = (cm2c.ntf_delete_friend)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isNotifyFriendInfo = true;
                    }
                    break;

                case message_id.cm2c_rep_present: // 선물 보내기
                    {
                        var msg_rep_present = (cm2c.rep_present)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_SendPresent(msg_rep_present);
                    }
                    break;

                case message_id.cm2c_rep_all_present:
                    {
                        var msg_rep_all_present = (cm2c.rep_all_present)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_AllSendPresent(msg_rep_all_present);
                    }
                    break;

                case message_id.cm2c_rep_reward_dia: // 선물 받기
                    {
                        var msg_rep_reward_dia = (cm2c.rep_reward_dia)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_ReceiveDia(msg_rep_reward_dia);
                    }
                    break;

                case message_id.cm2c_req_make_party:
                    {
                        var msg_req_make_party = (cm2c.req_make_party)data;
                        // A party invitation from the server arrives under a req_ id but is
                        // handled like the replies, by forwarding the whole message to the lobby
                        // status.
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendPartyMatching_Receive(msg_req_make_party);
                    }
                    break;

                case message_id.cm2c_rep_make_party:
                    {
                        var msg_rep_make_party = (cm2c.rep_make_party)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendPartyMatching_Response(msg_rep_make_party);
                    }
                    break;

                case message_id.cm2c_ntf_cancel_party:
                    {
                        var msg_ntf_cancel_party = (cm2c.ntf_cancel_party)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendPartyMatching_Cancel(msg_ntf_cancel_party);
                    }
                    break;

                case message_id.cm2c_ntf_destroy_party:
                    {
                        var msg_ntf_destroy_party = (cm2c.ntf_destroy_party)data;
                        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnSuccess_FriendParty_Destroy(msg_ntf_destroy_party);
                    }
                    break;

                case message_id.cm2c_rep_join_party_match:
                    {
                        var msg_rep_join_party_match = (cm2c.rep_join_party_match)data;

                        // Only a successful join shows the matching loading screen; any other
                        // result leaves the UI unchanged.
                        if (msg_rep_join_party_match.result == result_code.SUCCESS)
                        {
                            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMatchingLoading();
                        }
                        else
                        {
                            // '핸들러 dispatch~' 로그 안남김 - 클라 죽을 케이스 아님
                        }
                    }
                    break;

                case message_id.cm2c_ntf_succeed_party_match:
                    {
                        // A successful match goes to LobbyManager itself rather than through its
                        // status object.
                        AbstractGlobalInstance<LobbyManager>.Get().OnNetEvent_NotifySucceedPartyMatch((cm2c.ntf_succeed_party_match)data);
                    }
                    break;

                case message_id.cm2c_ntf_ready_party_match:
                    {
                        // The ready and cancel notifications, and the cancel reply further down,
                        // all hide the matching loading screen, so whichever arrives first closes
                        // it.
                        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();
                    }
                    break;

                case message_id.cm2c_ntf_cancel_party_match:
                    {
                        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();                     
                    }
                    break;

                case message_id.cm2c_ntf_notice:  // 공지 메시지 채팅/prev_world_ui TopNotice 출력
                    {
                        var msg_ntf_notice = (cm2c.ntf_notice)data;
                        // Notice types other than CHAT, TOP and POPUP match no inner case and are
                        // dropped, yet dispatch still returns true.
                        switch(msg_ntf_notice.type)
                        {
                            case notice_type.CHAT:
                                { 
                                    // A chat notice becomes a GAME-type chat line with no sender:
                                    // uid 0, empty nickname, object id 0.
                                    var chat_data_game_code = chat_data_type.id.GAME;
                                    long account_uid = 0;
                                    string nickname = string.Empty;
                                    string message_str = msg_ntf_notice.notice_msg;
                                    int object_id = 0;
                                    Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.OnReceiveChatData(chat_data_game_code, account_uid, nickname, message_str, object_id);
                                }
                                break;

                            case notice_type.TOP:
                                {
                                    // 채팅에 출력
                                    var chat_data_game_code= chat_data_type.id.GAME;
                                    long account_uid = 0;
                                    string nickname = string.Empty;
                                    string message_str = msg_ntf_notice.notice_msg;
                                    int object_id = 0;
                                    Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.OnReceiveChatData(chat_data_game_code, account_uid, nickname, message_str, object_id);

                                    // Besides the chat line, the same text goes to the scene's top
                                    // notification, with 5 as the second argument.
                                    Singleton.Data.SingletonData<SceneSharedData>.Instance.SetNotify(msg_ntf_notice.notice_msg, 5f);
                                }
                                break;

                            case notice_type.POPUP: 
                                {
                                    // A popup notice opens the restart message box with an empty
                                    // title and the notice text as its body.
                                    Helper_Msgbox.Show_Restart(string.Empty, msg_ntf_notice.notice_msg);
                                }
                                break;
                        }
                    }
                    break;

                case message_id.cm2c_rep_cancel_party_match:
                    {
                        // The reply is cast, but none of its fields are read; the loading screen
                        // is hidden whatever the result.
                        var msg_rep_cancel_party_match = (cm2c.rep_cancel_party_match)data;

                        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();
                    }
                    break;

                default:
                    // Any id without a case, including server messages not listed above, is logged
                    // and reported as false.
                    log.error(@"invalid message | id[{0}]", id);
                    return false;
            }
            return true;
        }
    }
}
