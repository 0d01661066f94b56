/*
 * Handles the lobby's friend features and the owned-item list. Check methods test local limits
 * from GameDB constants, show a localized popup and return false to block an action. Each
 * OnRequest_ method builds a message and sends it through CommunityHandler; the full friend list
 * is the exception and goes over HTTP. The matching OnSuccess_ handler passes the payload to a
 * DoFriend_ method on success, or to NotifyMsgBox_Server_Error on failure. _errorNickName is
 * shared state: error popups read it and several handlers clear it afterwards. _removeUID holds
 * the removal target between the confirm popup and the delete request.
 */
using System.Collections.Generic;
using common.util;
using common.dto.web;
using Singleton.Component;
using GlobalSystemMessageFuctionHelper;
using common.net.msg.web;
using common.net.msg.game;
using static common.net.msg.game.c2cm;
using Network.Web.Client;
using UI.Title.Loading;
using request = common.net.msg.web.request;
using response = common.net.msg.web.response;

public partial class ClientLobbyStatus {
	
	// 친구 리스트 관련 메세지 박스
	private void NotifyMsgBox_Request(string _nick_name) {
		string _desc_key = "LOBBY_FRIEND_ADDFRIEND_REQUEST_COMPLETE";
		// The nickname is substituted into the localized description, so the popup names the
		// player the request went to.
		string _desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_desc_key, _nick_name);
		// Uses a single-button popup with a null callback, so closing it triggers nothing further.
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_FRIEND_ADDFRIEND_REQUEST", _desc);
	}
	
	// 파티 파기
	private void NotifyMsgBox_PartyDestroy() {
		// Uses a two-button popup; OnMsgEvent_PartyDestroy receives whichever button was pressed.
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(OnMsgEvent_PartyDestroy, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL, true, "LOBBY_MATCHING_PARTYMATCH_BREAKPARTY", "LOBBY_FRIEND_PARTY_DISPERSE_DESC");
	}
	private void OnMsgEvent_PartyDestroy(RenneRa.Window.ButtonID _btn_id) {
		// Only a confirm sends the destroy request, targeting the UID held in partyFriendData;
		// cancel leaves the party as it is.
		if(_btn_id == RenneRa.Window.ButtonID.BUTTON_CONFIRM) {
			OnRequest_FriendParty_Destroy(partyFriendData.FRIEND_ACCOUNT_UID);
		}
	}
	
	// 삭제
	private void NotifyMsgBox_Remove(string _nick_name) {
		string _title_key = "LOBBY_FRIEND_MYFRIEND_DELETEFRIEND";
		// Derives the description key from the title key, giving
		// "LOBBY_FRIEND_MYFRIEND_DELETEFRIEND_DESC".
		string _desc_key = _title_key + "_DESC";
		string _desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_desc_key, _nick_name);
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(OnMsgEvent_Remove, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL, false, _title_key, _desc);
	}
	private void OnMsgEvent_Remove(RenneRa.Window.ButtonID _btn_id) {
		if(_btn_id == RenneRa.Window.ButtonID.BUTTON_CONFIRM) {
			// _removeUID must already hold the target before NotifyMsgBox_Remove is shown, because
			// the confirm callback reads it here.
			OnRequest_FriendRemove(_removeUID);
			// Cleared to 0 only after the request is handed off; on cancel it keeps its value.
			_removeUID = 0;
		}
	}
	
	// 서버 에러 메세지
	private void NotifyMsgBox_Server_Error(result_code _error_code, string _title_key) {
		// Maps a server result code to a popup. Codes not listed here show nothing. Some cases use
		// the caller's _title_key and others use fixed keys.
		switch(_error_code) {
		case result_code.RESULT_ERR_FREINED_FULL_LIST: {
				// Reads _errorNickName, which the response handlers clear right after calling this
				// method, so the name must be set before the request goes out for it to appear.
				string _desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_ADDFRIEND_REQUEST_FAILTOFULLLIST", _errorNickName);
				AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, _title_key, _desc);
			}
			break;
		
		case result_code.RESULT_ERR_TARGET_FRIEND_FULL_LIST: {
				AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, _title_key, "LOBBY_FRIEND_REQUESTFRIEND_CONFIRM_FAILTOFULL");
			}
			break;
		
		case result_code.RESULT_ERR_FREINED_NICK_NAME: {
				NotifyMsgBox_Desc(_errorNickName, "LOBBY_FRIEND_ADDFRIEND_FINDFRIEND");
			}
			break;
		
		// A bad UID and a request to oneself both produce the same "myself" message.
		case result_code.RESULT_ERR_FREINED_UID:
		case result_code.RESULT_ERR_FREINED_SELF: {
				NotifyMsgBox_Key_Desc("LOBBY_FRIEND_ADDFRIEND_FINDFRIEND", "LOBBY_FRIEND_ADDFRIEND_FINDFRIEND_MYSELF");
			}
			break;
		
		case result_code.RESULT_ERR_FRIEND_NOT_FRIEND: {
				// The three-argument overload puts the nickname first so it can be placed into the
				// description.
				NotifyMsgBox_Key_Desc(_errorNickName, _title_key, "LOBBY_FRIEND_PARTY_NOTFIRENDANYMORE");			// X님은 현재 친구가 아닙니다.
				// Party-related failures also close the party matching popup if it is open, so it
				// does not wait on a request that has already failed.
				AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_PARTY_MATCHING, true);	// 팝업이 있으면 끈다
			}
			break;
		
		case result_code.RESULT_ERR_FRIEND_NOT_ONLINE: {
				NotifyMsgBox_Key_Desc(_errorNickName, _title_key, "LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY_FAILTOOFF");	// X 님이 오프라인입니다.
				AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_PARTY_MATCHING, true);	// 팝업이 있으면 끈다
			}
			break;
		
		case result_code.RESULT_ERR_FRIEND_ALREADY_PARTY: {
				NotifyMsgBox_Key_Desc(_title_key, "LOBBY_FRIEND_PARTY_ALEADY");											// X님은 초대 받은 파티원입니다.
				AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_PARTY_MATCHING, true);	// 팝업이 있으면 끈다
			}
			break;
		}
	}
	
	// 친구 리스트 확인
	private bool CheckFriend_Request(long _serial_id) {
		// 요청 목록의 최대 수
		if(0 >= singleton<common.GameDB>.instance.FindConstance("Friend_List_Request_Count") - count_Friend_Request) {
			// Blocks when the constant limit minus the pending request count is zero or less. For
			// example, a limit of 20 with 20 pending requests gives 0, so the request is blocked.
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "LOBBY_FRIEND_ADDFRIEND_REQUEST", "LOBBY_FRIEND_REQUESTFRIEND_20_FULL");
			return false;
		}
		
		// 일일 제한
		if(0 <= FindFriendIndex_Delete(_serial_id)) {
			// Reached when the target is found in the delete list (index 0 or more), which means a
			// friend removed today cannot be requested again today.
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "LOBBY_FRIEND_ADDFRIEND_REQUEST", "LOBBY_FRIEND_ADDFRIEND_REQUEST_FAILTONOTODAY");
			return false;
		}
		return true;
	}
	private bool CheckFriend_Accept() {
		// 수락은 최대 큐 보다 넓어야 한다.
		if(singleton<common.GameDB>.instance.FindConstance("Friend_List_Max") <= count_Friend) {
			// Blocks once count_Friend reaches Friend_List_Max. For example, with a max of 50, a
			// 50th friend can be accepted but a 51st cannot.
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "LOBBY_FRIEND_REQUESTFRIEND_CONFIRM", "LOBBY_FRIEND_REQUESTFRIEND_CONFIRM_FAILTOFULL");
			return false;
		}
		return true;
	}
	private bool CheckFriend_Remove() {
		// The daily delete limit is also formatted into the failure text, so the player sees the
		// number allowed.
		int _day_max = singleton<common.GameDB>.instance.FindConstance("FriendsDayDeleteLimit");
		if(_day_max <= count_Friend_Delete) {
			string _desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_DELETEFRIEND_FAIL", _day_max.ToString());
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_FRIEND_MYFRIEND_DELETEFRIEND", _desc);
			return false;
		}
		return true;
	}
	private bool CheckFriend_Send(long _serial_id) {
		// 하루동안 보낼 수 없다.
		int _index = FindIndex_Friend(_serial_id);
		// Returns true only when the friend exists and IsDailyPresent is false for their last
		// present date. An unknown UID returns false without any popup.
		if(0 <= _index && false == IsDailyPresent(Friend_List[_index].LAST_PRESENT_DATE)) {
			return true;
		}
		return false;
	}
	private bool CheckFriend_Search(string _search_naem) {
		// The checks run in order: empty input, own nickname, already a friend. Only the first
		// failure shows a popup.
		if(string.IsNullOrEmpty(_search_naem)) {
			NotifyMsgBox_Desc(string.Empty, "LOBBY_FRIEND_ADDFRIEND_FINDFRIEND");
			return false;
		}
		
		// Compares with string.CompareTo, which returns 0 for equal strings under the current
		// culture's comparison.
		if(0 == _search_naem.CompareTo(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountNickName())) {
			NotifyMsgBox_Key_Desc("LOBBY_FRIEND_ADDFRIEND_FINDFRIEND", "LOBBY_FRIEND_ADDFRIEND_FINDFRIEND_MYSELF");
			return false;
		}
		
		if(HasFriend(_search_naem)) {
			NotifyMsgBox_Key_Desc("LOBBY_FRIEND_ADDFRIEND_FINDFRIEND", "LOBBY_FRIEND_ADDFRIEND_FINDFRIEND_ALREADY_DESC");
			return false;
		}
		return true;
	}
	public bool CheckFriend_AllSend() {
		int _tot_friend = count_Friend;
		for(int i = 0; _tot_friend > i; ++i) {
			// Returns true at the first friend who has not been presented today and whose
			// PRESENT_COUNT is below FriendGiftCount. Returns false when count_Friend is 0. The
			// constant is looked up again on each iteration.
			if((false == IsDailyPresent(Friend_List[i].LAST_PRESENT_DATE)) && (Friend_List[i].PRESENT_COUNT < singleton<common.GameDB>.instance.FindConstance("FriendGiftCount"))) {
				return true;
			}
		}
		return false;
	}
	
	// 포인트가 MIN보다 작으면 빈손으로 올 수 없다.
	private bool CheckFriend_MinPoly(long _poly, string _nick_name) {
		// The threshold always comes from the UG_FREE grade definition. For example, with MinPoly
		// 100, a _poly of 99 fails and 100 passes.
		GDS_ClientDefine.GDS_UserGrade _grade_define = singleton<common.GameDB>.instance.FindUserGrade(GDE_UserGrade.UG_FREE);
		if(_poly < _grade_define.MinPoly) {
			string _desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY_FAIL_LEACKMONEY", _nick_name);
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_MATCHING_PARTYMATCH", _desc);
			return false;
		}
		return true;
	}
	
	// 친구 인덱스 찾기
	public int FindIndex_Friend(long _friend_uid) {
		// Returns -1 when isFriendList is false, without touching the list; List.FindIndex also
		// gives -1 when no entry matches.
		return isFriendList ? Friend_List.FindIndex((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : -1;
	}
	public int FindIndex_Friend(string _nick_name) {
		// Matches by nickname with CompareTo == 0 and returns the first match.
		return isFriendList ? Friend_List.FindIndex((FRIEND data) => { return data.NICKNAME.CompareTo(_nick_name) == 0 ; }) : -1;
	}
	public int FindFriendIndex_Response(long _friend_uid) {
		return isFriend_ResponseList ? Friend_ResponseList.FindIndex((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : -1;
	}
	public int FindFriendIndex_Request(long _friend_uid) {
		return isFriend_RequestList ? Friend_RequestList.FindIndex((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : -1;
	}
	public int FindFriendIndex_Delete(long _friend_uid) {
		return isFriend_DeleteList ? Friend_DeleteList.FindIndex((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : -1;
	}
	public int FindFriendIndex_Recommend(long _friend_uid) {
		return isFriend_RecommendList ? Friend_RecommendList.FindIndex((FRIEND_RECOMMEND data) => { return data.ACCOUNT_UID == _friend_uid; }) : -1;
	}
	public int FindFriendIndex_Online(long _friend_uid) {
		// Online entries are matched on serialID rather than an account UID field.
		return isFriend_OnlineList ? _onlineFriendList.FindIndex((OnlineFriendData data) => { return data.serialID == _friend_uid; }) : -1;
	}
	
	// 친구 찾기
	public FRIEND FindFriend(long _friend_uid) {
		// Returns null when the flag is false or no entry matches.
		return isFriendList ? Friend_List.Find((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : null;
	}
	public FRIEND FindFriend_Response(long _friend_uid) {
		return isFriend_ResponseList ? Friend_ResponseList.Find((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : null;
	}
	public FRIEND FindFriend_Request(long _friend_uid) {
		return isFriend_RequestList ? Friend_RequestList.Find((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : null;
	}
	public FRIEND FindFriend_Delete(long _friend_uid) {
		return isFriend_DeleteList ? Friend_DeleteList.Find((FRIEND data) => { return data.FRIEND_ACCOUNT_UID == _friend_uid; }) : null;
	}
	public FRIEND_RECOMMEND FindFriend_Recommend(long _friend_uid) {
		return isFriend_RecommendList ? Friend_RecommendList.Find((FRIEND_RECOMMEND data) => { return data.ACCOUNT_UID == _friend_uid; }) : null;
	}
	public FRIEND FindFriend(int _index) {
		// The index overloads bound-check against the count_ fields rather than the list's own
		// Count.
		return 0 <= _index && _index < count_Friend ? Friend_List[_index] : null;
	}
	public FRIEND FindFriend_Response(int _index) {
		return 0 <= _index && _index < count_Friend_Response ? Friend_ResponseList[_index] : null;
	}
	public FRIEND FindFriend_Request(int _index) {
		return 0 <= _index && _index < count_Friend_Request ? Friend_RequestList[_index] : null;
	}
	public FRIEND FindFriend_Delete(int _index) {
		return 0 <= _index && _index < count_Friend_Delete ? Friend_DeleteList[_index] : null;
	}
	public FRIEND_RECOMMEND FindFriend_Recommend(int _index) {
		return 0 <= _index && _index < count_Friend_Recommend ? Friend_RecommendList[_index] : null;
	}
	public OnlineFriendData FindFriend_Online(int _index) {
		return 0 <= _index && _index < count_Friend_Online ? _onlineFriendList[_index] : null;
	}
	
	// 서버 - 통신 ---------------------------------------
	//  ㄴ 친구 관리
	// 친구 리스트
	private void OnRequest_FriendAllList() {
		request.friend_get_list _request = new request.friend_get_list();
		// is_new is taken from isNotifyFriendInfo, which the success handler resets.
		_request.is_new = isNotifyFriendInfo;
		// Registers only a success callback.
		HttpProtocolManager.GetInstance().Request(_request, OnSuccess_FriendAllList, null, true);
	}
	private void OnSuccess_FriendAllList(response.header response) {
		if(response.result_code == result.SUCCESS)
		{
			common.net.msg.web.response.friend_get_list _response = response as common.net.msg.web.response.friend_get_list;
			// Account info from the response is applied before the friend lists are rebuilt by
			// DoFriend_AllList.
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(_response.account_info);
			
			DoFriend_AllList(_response);
		}
		// The flag is reset whatever the result was, so the next list request sends is_new as
		// false unless something sets it again.
		isNotifyFriendInfo = false;
	}
	
	// 친구 요청
	private void OnRequest_Add(long _serial_id) {
		// While CommunityHandler is waiting for a response, the request is dropped silently, with
		// no popup and no retry.
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_request_friend _request = new req_request_friend();
		_request.friend_account_uid = _serial_id;
		// Carries the session id from WebHandler alongside the target UID.
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_Add(cm2c.rep_request_friend response) {
		// The shared result.SUCCESS value is cast to result_code so it can be compared with the
		// game message's result.
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_Add(response.request_frined_info);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_FRIEND_ADDFRIEND_REQUEST");
		}
		// Cleared after both success and failure, so a stale nickname cannot show up in a later
		// error popup.
		_errorNickName = string.Empty;
	}
	
	// 친구 검색
	private void OnRequest_FriendSearch(string _search_name) {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_friend_search _request = new req_friend_search();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		_request.friend_nickname = _search_name;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendSearch(cm2c.rep_friend_search response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_Search(response.search_friend_info);
		}
		else {
			// Search errors pass an empty title key, so only the cases that use fixed keys produce
			// a fully titled popup.
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
		_errorNickName = string.Empty;
	}

	// 추천 친구 새로고침
	private void OnRequest_RecommendRefresh() {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_recommend_friend_list _request = new req_recommend_friend_list();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_RecommendRefresh(cm2c.rep_recommend_friend_list response) {
		if(response.result == (result_code)result.SUCCESS) {
			// On success, the recommend list from the response is passed on whole.
			DoFriend_RecommendRefresh(response.recommend_list);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	// 친구 신청 응답 - 수락
	private void OnRequest_FriendAccept(long _serial_id) {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_accept_friend _request = new req_accept_friend();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		_request.friend_account_uid = _serial_id;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendAccept(cm2c.rep_accept_friend response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_Accept(response.friend_info);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_FRIEND_REQUESTFRIEND_CONFIRM");
		}
		_errorNickName = string.Empty;
	}
	
	// 친구 신청 응답 - 거절
	private void OnRequest_FriendReject(long _serial_id) {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_reject_friend _request = new req_reject_friend();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		_request.friend_account_uid = _serial_id;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendReject(cm2c.rep_reject_friend response) {
		if(response.result == (result_code)result.SUCCESS) {
			// The reject reply carries the UID to delete, and that is all DoFriend_Reject
			// receives.
			DoFriend_Reject(response.delete_friend_account_uid);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_FRIEND_REQUESTFRIEND_NO");
		}
	}
	
	// 친구 삭제
	private void OnRequest_FriendRemove(long _serial_id) {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_delete_friend _request = new req_delete_friend();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		_request.friend_account_uid = _serial_id;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendRemove(cm2c.rep_delete_friend response) {
		if(response.result == (result_code)result.SUCCESS) {
			// Removal works the same way, identified only by delete_friend_account_uid.
			DoFriend_Remove(response.delete_friend_account_uid);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_FRIEND_MYFRIEND_DELETEFRIEND");
		}
	}
	
	//  ㄴ 프렌즈데이 : 선물 해주기 - 1P
	private void OnRequest_SendPresent(long _serial_id) {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_present _request = new req_present();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		_request.friend_account_uid = _serial_id;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_SendPresent(cm2c.rep_present response) {
		if(response.result == (result_code)result.SUCCESS) {
			// The server's gold, present count and last present date are handed over, so local
			// state follows the server's values.
			DoFriend_SendPresent(response.friend_account_uid, response.gold, response.present_count, response.last_present_date);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	//  ㄴ 프렌즈데이 : 선물 해주기 - 모두 ( 1명당 1P획득 )
	private void OnRequest_AllSendPresent() {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_all_present _request = new req_all_present();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_AllSendPresent(cm2c.rep_all_present response) {
		if(response.result == (result_code)result.SUCCESS) {
			// The batch reply includes both the new gold total and delta_gold, along with the list
			// of friends presented to.
			DoFriend_AllSendPresent(response.present_list, response.gold, response.delta_gold, response.last_present_date);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	//  ㄴ 프렌즈데이 : 선물 받기
	private void OnRequest_ReceiveDia(long _serial_id) {
		if(SingletonComponent<Network.Game.CommunityHandler>.Instance.IsWaitingResponse) { return; }
		
		req_reward_dia _request = new req_reward_dia();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		_request.friend_account_uid = _serial_id;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_ReceiveDia(cm2c.rep_reward_dia response) {
		if(response.result == (result_code)result.SUCCESS) {
			// The reply's free_dia and present_count are passed to DoFriend_ReceiveDia together
			// with the friend's UID.
			DoFriend_ReceiveDia(response.friend_account_uid, response.free_dia, response.present_count);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	//  ㄴ 친구 온라인
	private void OnRequest_FriendOnline() {
		// Unlike the other friend requests, the online query has no IsWaitingResponse guard, so it
		// is sent even while another response is pending.
		req_friend_is_online _request = new req_friend_is_online();
		_request.web_session_id = SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendOnline(cm2c.rep_friend_is_online response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_Online(response.friend_is_online_list);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	// 파티 - 게임 서버 - 통신
	// 파티 요청 시도
	private void OnRequest_FriendPartyMatching(long _friend_uid) {
		// Party messages carry no web session id and are not guarded by IsWaitingResponse.
		req_make_party _request = new req_make_party();
		_request.friend_account_uid = _friend_uid;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	} 
	/// <summary>
	/// Handles an incoming req_make_party from the server. On success, the friend info and
	/// request_time are passed on.
	/// </summary>
	public void OnSuccess_FriendPartyMatching_Receive(cm2c.req_make_party response) {
		// 성공
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_PartyMatching_Receive(response.friend_info, response.request_time);
		}
		// 실패
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY");
		}
		_errorNickName = string.Empty;
	}
	
	// 파티 응답
	private void OnRequest_FriendPartyMatching_Response(long _friend_uid, bool _is_accept) {
		// The reply reuses rep_make_party, and accept carries the player's choice.
		rep_make_party _request = new rep_make_party();
		_request.friend_account_uid = _friend_uid;
		_request.accept = _is_accept;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendPartyMatching_Response(cm2c.rep_make_party response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_PartyMatching_Response(response.friend_account_uid, response.accept);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY");
		}
	}
	/// <summary>
	/// Takes the same message type as OnSuccess_FriendPartyMatching_Response but hands off to
	/// DoFriend_PartyMatching; which handler receives a given message depends on the caller.
	/// </summary>
	public void OnSuccess_FriendPartyMatching(cm2c.rep_make_party response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_PartyMatching(response.friend_account_uid, response.accept);
		}
		else {
			NotifyMsgBox_Server_Error(response.result, "LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY");
		}
	}
	
	// 파티 취소
	private void OnRequest_FriendPartyMatching_Cancel(long _friend_uid) {
		// A cancel is sent as an ntf_cancel_party notification for the given friend.
		ntf_cancel_party _request = new ntf_cancel_party();
		_request.friend_account_uid = _friend_uid;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendPartyMatching_Cancel(cm2c.ntf_cancel_party response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_PartyMatching_Cancel();
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	// 파티 확정 후 파티 파기
	private void OnRequest_FriendParty_Destroy(long _friend_uid) {
		// Sent from OnMsgEvent_PartyDestroy after the player confirms.
		ntf_destroy_party _request = new ntf_destroy_party();
		_request.friend_account_uid = _friend_uid;
		SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(_request);
	}
	public void OnSuccess_FriendParty_Destroy(common.net.msg.game.cm2c.ntf_destroy_party response) {
		if(response.result == (result_code)result.SUCCESS) {
			DoFriend_PartyDestroy();
		}
		else {
			NotifyMsgBox_Server_Error(response.result, string.Empty);
		}
	}
	
	/// <summary>
	/// The three login response variants all feed their item_list into SetOwnedItemList.
	/// </summary>
	private void SetData_Item(response.account_login response) {
		SetOwnedItemList(response.item_list);
	}

	private void SetData_Item(response.account_login_dev response) {
		SetOwnedItemList(response.item_list);
	}

	private void SetData_Item(response.account_relogin response) {
		SetOwnedItemList(response.item_list);
	}
	
	public void SetOwnedItemList(List<CHARACTER_ITEM> list)
	{
		// A null or empty list leaves OwnedItemList unchanged.
		if(null == list || 0 >= list.Count)
		{
			return;
		}
		
		// Appends the whole list after any existing entries.
		OwnedItemList.AddRange(list);
	}
	
	public void SetOwnedItem(CHARACTER_ITEM _item)
	{
		// An ITEM_UID of 0 is ignored and nothing is stored.
		if(_item.ITEM_UID == 0)
		{
			return;
		}
		
		// Works as an upsert keyed on ITEM_UID: the first matching entry is replaced, otherwise
		// the item is appended.
		int _index = OwnedItemList.FindIndex((CHARACTER_ITEM data) => {
			return data.ITEM_UID == _item.ITEM_UID;
		});
		
		if(0 <= _index)
		{
			OwnedItemList[_index] = _item;
		}
		else
		{
			OwnedItemList.Add(_item);
		}
	}
	
	public List<CHARACTER_ITEM> GetOwnedItemList()
	{
		return OwnedItemList;
	}
	
	public int GetOwnedItemCount()
	{
		// Returns 0 when OwnedItemList is null.
		return null != OwnedItemList ? OwnedItemList.Count : 0;
	}
	
	// 유닛마다 가지고 있는 아이템을 가져온다
	public List<CHARACTER_ITEM> GetEquipItemList(long characterUID)
	{
		List<CHARACTER_ITEM> equiped = OwnedItemList.equip_item_get_list(characterUID);
		return equiped;
	}
	
	// 사용하지 않는 아이템을 반환한다.
	public List<CHARACTER_ITEM> GetCurrentOwnedItemExceptEquipItemList(long characterUID)
	{
		// Filters a copy, so OwnedItemList is left untouched by the removals below.
		List<CHARACTER_ITEM> list = new List<CHARACTER_ITEM>(OwnedItemList);
		
		// Walks backwards so each RemoveAt shifts only entries that have already been visited.
		for(int i=list.Count-1;i>=0;--i)
		{
			// An item is kept only when both EQUIP_CHARACTER_UID and EQUIP_SLOT_ID are 0 or less;
			// a value above 0 in either counts as equipped.
			if(list[i].EQUIP_CHARACTER_UID > 0 || list[i].EQUIP_SLOT_ID > 0)
			{
				list.RemoveAt(i);
			}
		}
		
		return list;
	}
	
	public CHARACTER_ITEM FindItemByItemUID(long itemUID)
	{
		// A linear scan that returns the first entry with a matching ITEM_UID, or null if there is
		// none.
		int length = OwnedItemList.Count;
		
		for(int i=0;i<length;++i)
		{
			if(OwnedItemList[i].ITEM_UID == itemUID)
			{
				return OwnedItemList[i];
			}
		}
		
		return null;
	}
	
	public void RenewalItem(CHARACTER_ITEM item)
	{
		int length = OwnedItemList.Count;
		
		// Replaces every entry with a matching ITEM_UID. If none matches, nothing is added.
		for(int i = 0 ; i < length ; ++i)
		{
			if(OwnedItemList[i].ITEM_UID == item.ITEM_UID)
			{
				OwnedItemList[i] = item;
			}
		}
	}
	
	public void RemoveItemList(List<long> itemUIDList)
	{
		// Each UID is passed to RemoveItem in list order.
		int length = itemUIDList.Count;
		
		for(int i = 0 ; i < length ; ++i)
		{
			RemoveItem(itemUIDList[i]);
		}
	}
}
