using System;
using System.Collections.Generic;
using common;
using common.dto.web;
using common.util;
using RenneRa.Window;

/// <summary>
/// 게임 대기실 상태(클라 기준) - 친구에 대한 기능 모음
/// </summary>
public partial class ClientLobbyStatus
{
	/// <summary>
	/// 선택한 친구의 FRIEND 정보
	/// </summary>
	public FRIEND partyFriendData { get; private set; }
	/// <summary>
	/// 파티고 있는지 여부
	/// </summary>
	public bool isParty { get { return (null != partyFriendData); } }
	/// <summary>
	/// 나의 친구 리스트가 있는지 확인 (현재 화면과 무관)
	/// </summary>
	public bool isFriendList { get { return null != Friend_List && 0 < Friend_List.Count; } }
	/// <summary>
	/// 나의 친구 요청 요청의 받은 요청 리스트가 있는지 확인 (현재 화면과 무관)
	/// </summary>
	public bool isFriend_ResponseList { get { return null != Friend_ResponseList && 0 < Friend_ResponseList.Count; } }
	/// <summary>
	/// 나의 친구 요청의 요청 리스트가 있는지 확인 (현재 화면과 무관)
	/// </summary>
	public bool isFriend_RequestList { get { return null != Friend_RequestList && 0 < Friend_RequestList.Count; } }
	/// <summary>
	/// 나의 친구 요청 요청의 삭제 리스트 있는지 확인 (현재 화면과 무관)
	/// </summary>
	public bool isFriend_DeleteList { get { return null != Friend_DeleteList && 0 < Friend_DeleteList.Count; } }
	/// <summary>
	/// 나의 친구 요청 요청의 요청 리스트 있는지 확인 (현재 화면과 무관)
	/// </summary>
	public bool isFriend_RecommendList { get { return null != Friend_RecommendList && 0 < Friend_RecommendList.Count; } }
	/// <summary>
	/// 나의 친구 온라인 요청의 리스트 있는지 확인 (현재 화면과 무관)
	/// </summary>
	public bool isFriend_OnlineList { get { return null != _onlineFriendList && 0 < _onlineFriendList.Count; } }

	/// <summary>
	/// 친구 리스트 숫자
	/// </summary>
	public int count_Friend { get { return true == isFriendList ? Friend_List.Count : 0; } }
	/// <summary>
	/// 받은 친구 요청 리스트 숫자
	/// </summary>
	public int count_Friend_Response { get { return true == isFriend_ResponseList ? Friend_ResponseList.Count : _responseCount; } }
	/// <summary>
	/// 보낸 친구 요청 리스트 숫자
	/// </summary>
	public int count_Friend_Request { get { return true == isFriend_RequestList ? Friend_RequestList.Count : 0; } }
	/// <summary>
	/// 삭제된 친구 리스트 숫자
	/// </summary>
	public int count_Friend_Delete { get { return true == isFriend_DeleteList ? Friend_DeleteList.Count : 0; } }
	/// <summary>
	/// 추천 친구 리스트 숫자
	/// </summary>
	public int count_Friend_Recommend { get { return true == isFriend_RecommendList ? Friend_RecommendList.Count : 0; } }
	/// <summary>
	/// 온라인 리스트 숫자
	/// </summary>
	public int count_Friend_Online { get { return true == isFriend_OnlineList ? _onlineFriendList.Count : 0; } }

	/// <summary>
	/// 각종 갱신 사항 Notify 카운트가 갱신 되었는지 여부
	/// </summary>
	public bool isNotifyFriendInfo { get; set; }
	/// <summary>
	/// 유저에게 보여주는 리스트의 갱신 필요 여부
	/// </summary>
	public bool isRefreshFriendInfo { get; set; }
	/// <summary>
	/// 파티 매칭을 요청한 쪽인지 여부
	/// </summary>
	public bool isPartyOrganizer { get { return _isPartyOrganizer; } }

	/// <summary>
	/// 신청 대기 중인 친구 목록 리스트를 받은 건수를 알려주는 내부 용
	/// </summary>
	/// <param name="_response_count"></param>
	private void SetResponseCount(int _response_count)
	{
		// Stores the server-reported pending count. count_Friend_Response falls back to this value
		// while Friend_ResponseList is empty.
		_responseCount = _response_count;
		isNotifyFriendInfo = true;
		isRefreshFriendInfo = false;
	}

	/// <summary>
	/// 서버에서 받는 모든 종류의 친구 리스트(추천 리스트 제외)
	/// </summary>
	/// <param name="_get_list"></param>
	public void SetFriend_AllList(common.net.msg.web.response.friend_get_list _get_list)
	{
		// Each local list is replaced wholesale, not merged. The recommend list is left untouched.
		SetFriendList(Friend_List, _get_list.friend_list);
		SetFriendList(Friend_ResponseList, _get_list.response_list);
		SetFriendList(Friend_RequestList, _get_list.request_list);
		SetFriendList(Friend_DeleteList, _get_list.delete_list);
	}

	/// <summary>
	/// 서버에서 받은 리스트를 로컬에서 관리하기
	/// </summary>
	/// <param name="_list"></param>
	/// <param name="_server_list"></param>
	private void SetFriendList(List<FRIEND> _list, List<FRIEND> _server_list)
	{
		// The server list must not be null, because AddRange throws on null.
		_list.Clear();
		_list.AddRange(_server_list);
		SortLoginTime(_list);
	}

	/// <summary>
	/// 서버에서 받은 리스트를 로컬에서 관리하기
	/// </summary>
	/// <param name="_list"></param>
	private void SetRecommendList(List<FRIEND_RECOMMEND> _list)
	{
		Friend_RecommendList.Clear();
		Friend_RecommendList.AddRange(_list);
		// 레벨 기준 정렬(서버의 정렬 기준의 문제인지 ?? 내림차순으로 나오고 있음)
		Friend_RecommendList.Sort(new FriendRecommendSort());
	}

	/// <summary>
	/// 서버에서 받은 리스트를 로컬에서 관리하기
	/// </summary>
	/// <param name="_online_list"></param>
	private void SetFriend_OnlineList(List<KeyValuePair<long, bool>> _online_list)
	{
		// Clearing first means a null list from the server leaves no friend online.
		_onlineFriendList.Clear();

		if (null == _online_list)
			return;

		int count = _online_list.Count;
		for (int i = 0; i < count; i++)
		{
			// Entries are built from Friend_List by id. An id not in Friend_List gets null
			// friendData.
			AddFriend_Online(_online_list[i].Key, _online_list[i].Value);
		}

		// 레벨 기준 정렬(서버의 정렬 기준의 문제인지 ?? 내림차순으로 나오고 있음)
		if (0 < count)
			_onlineFriendList.Sort(new FriendOnlineSort());
	}

	/// <summary>
	/// 서버에서 날아온 보냈다는 정보를 해당 친구 리스트 정보에 갱신 한다.
	/// </summary>
	/// <param name="_serial_id"></param>
	/// <param name="_present_count"></param>
	/// <param name="_last_present_time"></param>
	private void SetSendPresent(long _serial_id, byte _present_count, DateTime _last_present_time)
	{
		int _index = FindIndex_Friend(_serial_id);
		if (0 <= _index)
		{
			// This writes only when the friend is in Friend_List; unknown ids are ignored.
			Friend_List[_index].PRESENT_COUNT = _present_count;
			Friend_List[_index].LAST_PRESENT_DATE = _last_present_time;
		}
	}

	/// <summary>
	/// 나의 친구 리스트에 해당 친구의 고유 번호가 있는지 확인 한다.
	/// </summary>
	/// <param name="_serial_id"></param>
	/// <returns></returns>
	public bool HasFriend(long _serial_id)
	{
		return null != FindFriend(_serial_id);
	}

	/// <summary>
	/// 나의 친구 리스트에 해당 친구의 닉네임이 있는지 확인 한다.
	/// </summary>
	/// <param name="_nick_name"></param>
	/// <returns></returns>
	public bool HasFriend(string _nick_name)
	{
		return 0 <= FindIndex_Friend(_nick_name);
	}
	/// <summary>
	///  오늘 한번이라도 보냈는지 체크 (자정 보다는 체력 리필 시간과 연관을 지을지도..)
	/// </summary>
	/// <param name="_last_date"></param>
	/// <returns></returns>
	public bool IsDailyPresent(DateTime _last_date)
	{
		DateTime now_date = AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime;

		// This compares only the calendar day of the two values, not a 24-hour window. With no
		// time-zone conversion here, both values should share the same kind.
		return _last_date.Day == now_date.Day && _last_date.Month == now_date.Month && _last_date.Year == now_date.Year;
	}

	/// <summary>
	/// 서버에서 받은 리스트를 정렬 한다.
	/// </summary>
	/// <param name="_list"></param>
	private void SortLoginTime(List<FRIEND> _list)
	{
		if (0 < _list.Count)
		{
			_list.Sort(new FriendSort());
		}
	}

	/// <summary>
	/// 나의 친구 리스트 갱신 (온라인 포함)
	/// </summary>
	public void TryFriend_AllList(bool _is_only_data = false)
	{
		// The flag is read later when the response arrives, so it reflects the most recent call.
		_isOnlyFriendData = _is_only_data;
		OnRequest_FriendAllList();
	}
	private void DoFriend_AllList(common.net.msg.web.response.friend_get_list _response)
	{
		SetFriend_AllList(_response);
		if (false == _isOnlyFriendData)
			AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowFriend();
	}

	/// <summary>
	/// 친구 추가 하기(보내기)
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_Add(long _serial_id, string _nick_name)
	{
		if (true == CheckFriend_Request(_serial_id))
		{
			// The nickname is kept for error messages tied to this request.
			_errorNickName = _nick_name;
			OnRequest_Add(_serial_id);
		}
	}
	private void DoFriend_Add(FRIEND data)
	{
		string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_REQUIRE_FRIEND", data.NICKNAME);
		Singleton.Component.SingletonComponent<ChatDataMgr>.Instance.PrintSystemMsg(msg);
		// A sent request moves the user out of recommendations and into the sent list.
		RemoveFriend_Recommend(data.FRIEND_ACCOUNT_UID);
		AddFriend_Request(data);

		NotifyMsgBox_Request(data.NICKNAME);

		AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
	}

	/// <summary>
	/// 친구 찾기
	/// </summary>
	/// <param name="_search_name"></param>
	public void TryFriend_Search(string _search_name)
	{
		if (true == CheckFriend_Search(_search_name))
		{
			_errorNickName = _search_name;
			OnRequest_FriendSearch(_search_name);
		}
	}
	private void DoFriend_Search (FRIEND_RECOMMEND _data)
	{
		if(null != _data)
			UI_PopupWindow_Profile.RequestUserInfo(_data.ACCOUNT_UID, WindowID.RELATED_WORLDTOUR_FRIEND);
	}

	/// <summary>
	/// 친구 추천 얻어 오기
	/// </summary>
	public void TryFriend_Recommend()
	{
		// Only fetches recommendations when none are cached. Use TryFriend_RecommendRefresh to
		// force a fetch.
		if (false == isFriend_RecommendList)
			OnRequest_RecommendRefresh();
	}

	/// <summary>
	/// 친구 추천 다시 얻어 오기
	/// </summary>
	public void TryFriend_RecommendRefresh()
	{
		OnRequest_RecommendRefresh();
	}
	private void DoFriend_RecommendRefresh (List<FRIEND_RECOMMEND> _list)
	{
		SetRecommendList(_list);
		AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
	}

	/// <summary>
	/// 받은 친구 요청 수락 하기
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_Accept(long _serial_id, string _nick_name)
	{
		if (true == CheckFriend_Accept())
		{
			_errorNickName = _nick_name;
			OnRequest_FriendAccept(_serial_id);
		}
	}
	private void DoFriend_Accept(FRIEND _data)
	{
		// An accepted request moves from the received list to the friend list.
		RemoveFriend_Response(_data.FRIEND_ACCOUNT_UID);
		AddFriend_Friend(_data);

		NotifyMsgBox_Desc(_data.NICKNAME, "LOBBY_FRIEND_REQUESTFRIEND_CONFIRM");

		AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
	}

	/// <summary>
	/// 받은 친구 요청 거절 하기
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_Reject(long _serial_id)
	{
		OnRequest_FriendReject(_serial_id);
	}
	private void DoFriend_Reject(long _serial_id)
	{
		// The same reject response serves two actions. While the Add tab is shown it cancels a
		// sent request; otherwise it declines a received one. With the window hidden, nothing
		// local changes.
		UI_Window_RelatedWorldTour_Friend win = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.RELATED_WORLDTOUR_FRIEND) as UI_Window_RelatedWorldTour_Friend;
		if(null != win && true == win.IsShown)
		{
			if (UI_Window_RelatedWorldTour_Friend.FriendListType.Add == win.curListType)
				DoFriend_RequestCancel(_serial_id);
			else
			{
				FRIEND _data = FindFriend_Response(_serial_id);
				if (null != _data)
				{
					RemoveFriend_Response(_serial_id);

					NotifyMsgBox_Desc(_data.NICKNAME, "LOBBY_FRIEND_REQUESTFRIEND_NO");

					AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
				}
			}
		};
	}

	/// <summary>
	/// 보낸 친구 요청 취소 하기
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_RequstCancel(long _serial_id)
	{
		// Cancelling a sent request uses the same server call as rejecting; DoFriend_Reject tells
		// the two apart by the visible tab.
		OnRequest_FriendReject(_serial_id);
	}
	private void DoFriend_RequestCancel(long _serial_id)
	{
		RemoveFriend_Request(_serial_id);
		AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
	}

	/// <summary>
	/// 친구 삭제 하기
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_Remove(long _serial_id)
	{
		if (true == CheckFriend_Remove())
		{
			FRIEND _data = FindFriend(_serial_id);
			if (null != _data)
			{
				// The removal is only confirmed by popup here; the uid is kept for when the user
				// accepts.
				_removeUID = _serial_id;
				NotifyMsgBox_Remove(_data.NICKNAME);
			}
		}
	}
	private void DoFriend_Remove(long _serial_id)
	{
		FRIEND _data = FindFriend(_serial_id);
		if (null != _data)
		{
			// A removed friend moves to the delete list.
			RemoveFriend(_serial_id);
			AddFriend_Delete(_data);
			AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
		}
	}

	/// <summary>
	/// 친구에게 Gold Present 를 보내기
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_SendPresent(long _serial_id)
	{
		if (true == CheckFriend_Send(_serial_id))
		{
			OnRequest_SendPresent(_serial_id);
		}
	}
	private void DoFriend_SendPresent(long _serial_id, long _gold, byte _present_count, DateTime _last_present_time)
	{
		int index = FindIndex_Friend(_serial_id);
		if (0 <= index)
		{
			// Gold is updated only when the friend is still in Friend_List.
			SetAccountGold(_gold);
			SetSendPresent(_serial_id, _present_count, _last_present_time);
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
			AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, index);
		}
	}

	/// <summary>
	/// 모든 친구에게 Gold Present 를 보내기
	/// </summary>
	public void TryFriend_AllSendPresent()
	{
		if (true == CheckFriend_AllSend())
		{
			OnRequest_AllSendPresent();
		}
	}
	private void DoFriend_AllSendPresent(List<KeyValuePair<long, byte>> _send_list, long _gold, long _get_gold, DateTime _last_present_time)
	{
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccountGold(_gold);
		int iMax = _send_list.Count;
		for (int i = 0; i < iMax; ++i)
		{
			SetSendPresent(_send_list[i].Key, _send_list[i].Value, _last_present_time);
		}
		AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, -1);
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowFriend_AllSend(iMax, _get_gold);
	}

	/// <summary>
	/// Gold  Present 를 받기 (DIA)
	/// </summary>
	/// <param name="_serial_id"></param>
	public void TryFriend_ReceiveDia(long _serial_id)
	{
		OnRequest_ReceiveDia(_serial_id);
	}
	private void DoFriend_ReceiveDia(long _serial_id, int _free_dia, byte _present_count)
	{
		int index = FindIndex_Friend(_serial_id);
		if (0 <= index)
		{
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccountFreeDia(_free_dia);
			// The present date is kept unchanged; only the count is updated.
			SetSendPresent(_serial_id, _present_count, Friend_List[index].LAST_PRESENT_DATE);
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
			AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_FRIEND, index);
		}
	}

	/// <summary>
	/// 친구 온라인 유무
	/// </summary>
	public void TryFriend_Online()
	{
		OnRequest_FriendOnline();
	}
	private void DoFriend_Online(List<KeyValuePair<long, bool>> _online_list)
	{
		SetFriend_OnlineList(_online_list);
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowFriendPartyMatching();
	}

	/// <summary>
	/// 친구 파티 매칭 Request (보내기)
	/// </summary>
	/// <param name="_friend_uid"></param>
	public void TryFriend_PartyMatching(long _friend_uid)
	{
		FRIEND _data = FindFriend(_friend_uid);
		if (null == _data)
			return;
		else if (false == CheckFriend_MinPoly(_data.POLY, _data.NICKNAME))
			return;

		// The server request is sent only if the matching popup exists and is not already open, so
		// a second tap is ignored.
		_errorNickName = _data.NICKNAME;
		UI_PopUpWindow_PartyMatching win = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_PARTY_MATCHING) as UI_PopUpWindow_PartyMatching;
		if(null != win && false == win.IsShown)
		{
			OnRequest_FriendPartyMatching(_friend_uid);

			// Set after the request is sent but before any response; the response handlers read
			// it.
			_isPartyOrganizer = true;
			AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(win.WndID, true);
			win.Init(_friend_uid);
		}
	}
	private void DoFriend_PartyMatching(long _friend_uid, bool _is_accept)
	{
		// A rejection clears any current party.
		partyFriendData = _is_accept ? FindFriend(_friend_uid) : null;

		if (null != partyFriendData)
		{
			// 파티 이룸
			AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST, true);
			AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowFriendPartyMatchingList(_isPartyOrganizer);
		}
	}

	/// <summary>
	/// 친구 파티 매칭 Receive (받기 - 눈에 보일 수도 있는 것)
	/// </summary>
	/// <param name="_friend_uid"></param>
	private void DoFriend_PartyMatching_Receive(FRIEND _friend_info, DateTime _request_time)
	{
		// 받은 리스트에만 있고 친구 리스트로는 포함되지 않은 유저가 온라인 시작 이벤트 나올 때 친구 체크하면 null 에러 나서 일단 추가함
		AddFriend_Friend(_friend_info);

		// 요청 받을 시 클라이언트 시간 기준으로 체크 하여 남아 있으면 갱신 해준다.
		if (false == CheckReceiveTime(_request_time))
			return;

		UI_PopUpWindow_PartyMatching_Request win = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_PARTY_MATCHING_REQUEST) as UI_PopUpWindow_PartyMatching_Request;
		if (null != win && false == win.IsShown)
		{
			_isPartyOrganizer = false;
			AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(win.WndID, true);
			// An invite that arrives while the request popup is already showing is dropped.
			win.Init(_friend_info.FRIEND_ACCOUNT_UID, _request_time, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL, "LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY", "LOBBY_MATCHING_PARTYMATCH_REQUESTPARTY_DESC", true);
		}
	}

	/// <summary>
	/// 요청 받을 시 클라이언트 시간 기준으로 체크 하여 남아 있으면 갱신 해준다.
	/// </summary>
	/// <param name="_request_time"></param>
	/// <returns></returns>
	private bool CheckReceiveTime(DateTime _request_time)
	{
		// (클라이언트)현재 시간 - 요청 시간 > 제한시간 이면
		// 무시 하고
		// 아니면 자연스럽게 빠져나감(페이지 열림)
		int requestWaitTime = singleton<GameDB>.instance.FindConstance("FriendPartyMatching_WaitTime");
		// The wait time is a table constant in seconds. For example, a request at 10:00:00 with 30
		// s stays valid until 10:00:30.
		DateTime reqEndTime = _request_time + TimeSpan.FromSeconds(requestWaitTime);
		// The server time is converted to UTC before the compare, so _request_time is expected to
		// be UTC. A request exactly at the end time counts as expired.
		DateTime currentTime = AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.ToUniversalTime();
		if (currentTime.Ticks < reqEndTime.Ticks)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 친구 파티 매칭 Receive (내(팸매를 받은 사람)가 선택한 결과(Response)
	/// </summary>
	/// <param name="_friend_uid"></param>
	/// <param name="_is_accept"></param>
	public void TryFriend_PartyMatching_Response(long _friend_uid, bool _is_accept)
	{
		OnRequest_FriendPartyMatching_Response(_friend_uid, _is_accept);
	}
	public void DoFriend_PartyMatching_Response(long _friend_uid, bool _is_accept)
	{
		partyFriendData = _is_accept ? FindFriend(_friend_uid) : null;
		// The organizer's waiting popup closes in every case.
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_PARTY_MATCHING, true);
		if(null != partyFriendData)
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST, true);
			AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowFriendPartyMatchingList(_isPartyOrganizer);
		}
		else if(_isPartyOrganizer)
		{
			FRIEND _data = FindFriend(_friend_uid);
			if(null != _data)
			{
				NotifyMsgBox_Key_Desc(_data.NICKNAME, "LOBBY_MATCHING_PARTYMATCH", "LOBBY_FRIEND_PARTY_REQUIRE_REJECT");
			}
		}
	}

	/// <summary>
	/// 친구 파티 매칭 Receive 를 보냈으나 취소 처리를 하는 경우
	/// </summary>
	/// <param name="_friend_uid"></param>
	public void TryFriend_PartyMatching_Cancel(long _friend_uid)
	{
		OnRequest_FriendPartyMatching_Cancel(_friend_uid);
	}
	private void DoFriend_PartyMatching_Cancel()
	{
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_PARTY_MATCHING_REQUEST, true);
	}

	/// <summary>
	/// 유저가 "파티"버튼을 눌렀을 때 파티가 있다면 팔매 플리즈.
	/// </summary>
	public void TryFriend_PartyDestroy()
	{
		if(true == isParty)
			NotifyMsgBox_PartyDestroy();
	}

	private void DoFriend_PartyDestroy()
	{
		// Clearing partyFriendData makes isParty false. All three party windows are closed.
		partyFriendData = null;
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_PARTY_MATCHING_REQUEST, true);
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_PARTY_MATCHING, true);
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST, true);
		NotifyMsgBox_Key_Desc("LOBBY_MATCHING_PARTYMATCH", "LOBBY_FRIEND_PARTY_DISPERSE");
	}

	/// <summary>
	/// 요청 리스트에 추가 한다.
	/// </summary>
	/// <param name="_data"></param>
	private void AddFriend_Request(FRIEND _data)
	{
		int idx = FindFriendIndex_Request(_data.FRIEND_ACCOUNT_UID);
		if (idx < 0)
		{
			Friend_RequestList.Add(_data);
			// Re-sorted only on insert; replacing an entry keeps its position even if its login
			// time changed.
			SortLoginTime(Friend_RequestList);
		}
		else
		{
			Friend_RequestList[idx] = _data;
		}
	}

	/// <summary>
	/// 친구 리스트에 추가 한다.
	/// </summary>
	/// <param name="_data"></param>
	private void AddFriend_Friend(FRIEND _data)
	{
		int idx = FindIndex_Friend(_data.FRIEND_ACCOUNT_UID);
		if (idx < 0)
		{
			Friend_List.Add(_data);
			SortLoginTime(Friend_List);
		}
		else
		{
			Friend_List[idx] = _data;
		}
	}

	/// <summary>
	/// 삭제 리스트에 추가 한다.
	/// </summary>
	/// <param name="_data"></param>
	private void AddFriend_Delete(FRIEND _data)
	{
		int idx = FindFriendIndex_Delete(_data.FRIEND_ACCOUNT_UID);
		if (idx < 0)
		{
			Friend_DeleteList.Add(_data);
		}
		else
		{
			Friend_DeleteList[idx] = _data;
		}
	}

	/// <summary>
	/// 온라인 리스트에 추가 한다.
	/// </summary>
	/// <param name="_data"></param>
	private void AddFriend_Online(long _serial_id, bool _is_online)
	{
		int idx = _onlineFriendList.FindIndex((data) => { return data.serialID == _serial_id; });
		if (0 <= idx)
		{
			// An existing entry keeps its stored friendData and only updates the online flag.
			_onlineFriendList[idx].SetData(_onlineFriendList[idx].friendData, _is_online);
		}
		else
		{
			OnlineFriendData tempSave = new OnlineFriendData();
			tempSave.SetData(FindFriend(_serial_id), _is_online);
			_onlineFriendList.Add(tempSave);
		}
	}

	/// <summary>
	/// 친구 리스트에 있는 것을 제거한다.
	/// </summary>
	/// <param name="_serial_id"></param>
	private void RemoveFriend(long _serial_id)
	{
		FRIEND _data = FindFriend(_serial_id);
		if (null != _data)
		{
			Friend_List.Remove(_data);
		}
	}

	/// <summary>
	/// 추천 목록 리스트에 있는 것을 제거 한다.
	/// </summary>
	/// <param name="_serial_id"></param>
	private void RemoveFriend_Recommend(long _serial_id)
	{
		FRIEND_RECOMMEND _data = FindFriend_Recommend(_serial_id);
		if (null != _data)
		{
			Friend_RecommendList.Remove(_data);
		}
	}

	/// <summary>
	/// 요청 리스트에 있는 것을 제거 한다.
	/// </summary>
	/// <param name="_serial_id"></param>
	private void RemoveFriend_Request(long _serial_id)
	{
		FRIEND _data = FindFriend_Request(_serial_id);
		if (null != _data)
		{
			Friend_RequestList.Remove(_data);
		}
	}

	/// <summary>
	/// 받은 요청 리스트에 있는 것을 제거 한다.
	/// </summary>
	/// <param name="_serial_id"></param>
	private void RemoveFriend_Response(long _serial_id)
	{
		FRIEND _data = FindFriend_Response(_serial_id);
		if (null != _data)
		{
			Friend_ResponseList.Remove(_data);
			// The fallback count is kept in sync so count_Friend_Response does not report a stale
			// server value once the list empties.
			_responseCount = Friend_ResponseList.Count;
		}
	}

	/// <summary>
	/// 공용 팝업 메세지 출력 (특정 문구가 필요한 경우 사용)
	/// </summary>
	/// <param name="_title_key"></param>
	/// <param name="_desc_key"></param>
	private void NotifyMsgBox_Key_Desc(string _title_key, string _desc_key)
	{
		string desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_desc_key);
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, _title_key, desc);
	}

	/// <summary>
	/// 공용 팝업 메세지 출력 (특정 문구가 필요한 경우 사용)
	/// </summary>
	/// <param name="_nick_name"></param>
	/// <param name="_title_key"></param>
	/// <param name="_desc_key"></param>
	private void NotifyMsgBox_Key_Desc(string _nick_name, string _title_key, string _desc_key)
	{
		string desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_desc_key, _nick_name);
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, _title_key, desc);
	}

	/// <summary>
	/// 공용 팝업 메세지 출력 (공통된 문구로)
	/// </summary>
	/// <param name="_nick_name"></param>
	/// <param name="_title_key"></param>
	private void NotifyMsgBox_Desc(string _nick_name, string _title_key)
	{
		// The description key is the title key plus "_DESC", e.g. "LOBBY_FRIEND_REQUESTFRIEND_NO"
		// uses "LOBBY_FRIEND_REQUESTFRIEND_NO_DESC".
		string desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_title_key + "_DESC", _nick_name);
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, _title_key, desc);
	}
}
