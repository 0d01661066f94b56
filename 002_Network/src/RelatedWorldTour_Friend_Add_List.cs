/*
 * Drives the add-friend panel, which holds two scroll lists: recommended players and sent friend
 * requests. Both lists are sized and filled from LobbyStatus counts and index lookups. Open wires
 * each scroll's update and clear handlers, refreshes both lists and the request count label, then
 * asks the server for recommendations. TryUpdateList is public so the lists can be redrawn once
 * that data changes. The search button either refreshes recommendations or searches by the typed
 * nickname, and Close empties both scrolls before hiding.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using common.dto.web;
using protocol.w_c;
using common.util;

using RenneRa.Window;
using RenneRa.Data;
using Singleton.Data;
using Menu;

public class RelatedWorldTour_Friend_Add_List : SubWindowBase {
	#region { get, set }...
	
	//[Text] 닉네임 입력 텍스트.
	public Text					inputText = null;
	//[Text] 친구 요청 개수.
	public Text					requestCountText = null;
	//[Scroll] 친구 추천.
	public UI_ScrollContent_FriendList	scrollContent_Recommend = null;
	//[Scroll] 친구 요청.
	public UI_ScrollContent_FriendList	scrollContent_Request = null;	
	#endregion
	#region { public Functions : 초기화 & 닫기 }...
	
	//--------------------------------------------------------------------------------
	// 초기화.
	public void Clear() {
		// [Scroll].
		if (null != scrollContent_Recommend) {
			scrollContent_Recommend.Clear();
		}
		// [Scroll].
		if (null != scrollContent_Request) {
			scrollContent_Request.Clear();
		}
	}
	// 창 열기.
	public void Open() {
		// 열기 
		OpenSubWindow();
		// [Scroll].
		if (null != scrollContent_Recommend) {
			// The handlers are assigned before InitData runs, so the very first refresh already
			// has the code that fills recommended slots.
			scrollContent_Recommend.eventUpdateItem = OnScrollUpdateListItem_Recommend;
			scrollContent_Recommend.eventClearItem = OnScrollClearListItem_Recommend;
		}
		// [Scroll].
		if (null != scrollContent_Request) {
			// Same wiring for the request list; its handlers read FindFriend_Request instead of
			// FindFriend_Recommend.
			scrollContent_Request.eventUpdateItem = OnScrollUpdateListItem_Request;
			scrollContent_Request.eventClearItem = OnScrollClearListItem_Request;
		}
		// 친구 요청.
		InitData();
		// UI 갱신.
		InitUI();
		// -> [서버 통신 - 추천 친구 리스트 받기].
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_Recommend();
	}
	// 창 닫기.
	public void Close() {
		// 초기화.
		Clear();
		// 닫기.
		CloseSubWindow();
	}
	#endregion
	#region { private Functions : 내 정보 보여주기 }...

	//--------------------------------------------------------------------------------
	// 데이타 초기화.
	private void InitData() {
		// 강제 갱신 요청.
		TryUpdateList(false);
	}
	// UI 초기화.
	private void InitUI() {
		// [Text].
		if (null != requestCountText) {
			// The label gets two arguments in this order: the current count_Friend_Request, then
			// the GameDB constant Friend_List_Request_Count, both as strings; with 3 pending
			// requests the first argument is "3".
			requestCountText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_ADDFRIEND_REQUESTLIST", 
				new string[]{AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend_Request.ToString(), singleton<common.GameDB>.instance.FindConstance("Friend_List_Request_Count").ToString()});
		}
	}
	#endregion

	#region { public Functions : 사용자 영역, 스크롤 처리 }...
	
	//--------------------------------------------------------------------------------
	// 목록 갱신 요청 (강제는 아님).
	public void TryUpdateList(bool _is_changed) {
		// UI 새로고침 (스탯 갱신).
		InitUI();
		// [Scroll].
		if (null != scrollContent_Recommend) {
			// The row count is read from count_Friend_Recommend at call time, so a refresh after a
			// server reply uses the new size; _is_changed is handed to both scrolls unchanged.
			scrollContent_Recommend.TryListUpdate(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend_Recommend, _is_changed);
		}
		// [Scroll].
		if (null != scrollContent_Request) {
			scrollContent_Request.TryListUpdate(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend_Request, _is_changed);
		}
	}
	#endregion
	#region { private Functions : [Scroll] ScrollContent_FriendList }...

	//--------------------------------------------------------------------------------
	// [Scroll] 리스트 업데이트.
	private void OnScrollUpdateListItem_Recommend(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		// The as cast yields null for any slot that is not a RelatedWorldTour_FriendSlot_Add, and
		// such slots are left as they are.
		RelatedWorldTour_FriendSlot_Add friend_slot = _friend_slot as RelatedWorldTour_FriendSlot_Add;
		if (null != friend_slot) {
			// The scroll row index doubles as the LobbyStatus lookup index, so row order follows
			// the order of recommendations held there.
			friend_slot.Init_Recommend(_index, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindFriend_Recommend(_index));
		}
	}		
	// [Scroll] 리스트 초기화.
	private void OnScrollClearListItem_Recommend(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		// The handler only calls the slot's Clear; nothing in LobbyStatus is read.
		if (null != _friend_slot) {
			_friend_slot.Clear();
		}
	}

	//--------------------------------------------------------------------------------
	// [Scroll] 리스트 업데이트.
	private void OnScrollUpdateListItem_Request(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		RelatedWorldTour_FriendSlot_Add friend_slot = _friend_slot as RelatedWorldTour_FriendSlot_Add;
		if (null != friend_slot) {
			// Request rows use Init_Request with FindFriend_Request, mirroring the recommended
			// handler.
			friend_slot.Init_Request(_index, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindFriend_Request(_index));
		}
	}		
	// [Scroll] 리스트 초기화.
	private void OnScrollClearListItem_Request(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		if (null != _friend_slot) {
			_friend_slot.Clear();
		}
	}
	#endregion
	#region { public Functions : 이벤트 & 버튼 }...
	
	//--------------------------------------------------------------------------------
	// [이벤트] 검색 버튼.
	public void OnBtnClick_Search() {
		// An empty or null nickname does not search; it asks for a fresh recommended list instead,
		// otherwise the typed text goes to TryFriend_Search as it is.
		if(string.IsNullOrEmpty(inputText.text)) {
			// -> [서버 통신 - 친구 추천 리스트].
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_RecommendRefresh();
		}
		else{
			// -> [서버 통신 - 친구 검색].
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_Search(inputText.text);
		}
	}
	#endregion
}
