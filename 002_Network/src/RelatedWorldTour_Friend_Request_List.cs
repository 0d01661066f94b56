/*
 * Shows the friend requests received, sized by count_Friend_Response, with a label that pairs that
 * count with the Friend_List_Request_Count constant. Open wires the scroll's update and clear
 * handlers, then InitData runs TryUpdateList, which redraws the label and the rows; InitUI then
 * runs once more. No server request is sent on open, so it shows whatever response data
 * LobbyStatus already holds. TryUpdateList is public so callers can redraw after that data
 * changes, and Close empties the scroll before hiding.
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

public class RelatedWorldTour_Friend_Request_List : SubWindowBase {
	#region { get, set }...
			
	//[Text] 친구 요청 개수.
	public Text					requestCountText = null;
	//[Scroll] 친구 요청.
	public UI_ScrollContent_FriendList	scrollContent = null;	
	#endregion
	#region { public Functions : 초기화 & 닫기 }...
	
	//--------------------------------------------------------------------------------
	// 초기화.
	public void Clear() {
		// [Scroll].
		if (null != scrollContent) {
			scrollContent.Clear();
		}
	}
	// 창 열기.
	public void Open() {
		// 열기 
		OpenSubWindow();
		// [Scroll].
		if (null != scrollContent) {
			// Handlers are set before InitData so the first refresh can already fill rows.
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
		}
		// 친구 요청.
		InitData();
		// UI 갱신.
		InitUI();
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
	#endregion
	#region { public Functions : 사용자 영역, 스크롤 처리 }...
	
	//--------------------------------------------------------------------------------
	// 목록 갱신 요청 (강제는 아님).
	public void TryUpdateList(bool _is_changed) {
		// UI 새로고침.
		InitUI();
		// [Scroll].
		if (null != scrollContent) {
			// count_Friend_Response sets the row count; _is_changed reaches the scroll unchanged.
			scrollContent.TryListUpdate(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend_Response, _is_changed);
		}
	}
	#endregion
	#region { private Functions : 내 정보 보여주기 }...

	//--------------------------------------------------------------------------------
	// UI 초기화.
	private void InitUI() {
		// [Text].
		if (null != requestCountText) {
			// Arguments in order: the received request count, then the GameDB constant; for
			// example, 2 received requests give "2" as the first value.
			requestCountText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_REQUESTFRIEND_REQUESTLIST", 
				new string[]{AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend_Response.ToString(), singleton<common.GameDB>.instance.FindConstance("Friend_List_Request_Count").ToString()});
		}
	}
	#endregion
	#region { private Functions : [Scroll] ScrollContent_FriendList }...

	//--------------------------------------------------------------------------------
	// [Scroll] 리스트 업데이트.
	private void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		// No subtype cast here: any friend slot gets the base Init with the response at the same
		// index.
		if (null != _friend_slot) {
			_friend_slot.Init(_index, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindFriend_Response(_index));
		}
	}		
	// [Scroll] 리스트 초기화.
	private void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		if (null != _friend_slot) {
			_friend_slot.Clear();
		}
	}
	#endregion
}
