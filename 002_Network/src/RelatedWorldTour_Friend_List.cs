using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using common.dto.web;
using common.domain;
using protocol.w_c;
using common.util;

using RenneRa.Window;
using RenneRa.Data;
using Singleton.Data;
using Menu;

/// <summary>
/// Sub-window for the friend list, switching between a send-gift mode and a delete mode that shows
/// a Complete button in place of the send-all button.
/// </summary>
public class RelatedWorldTour_Friend_List : SubWindowBase {
	#region { get, set }...
	
	//[Text] 친구 요청 개수.
	public Text					countText = null;
	//[Button] 일괄 보내기.
	public GameObject			allSendBtn = null;
	//[Button] 완료.
	public GameObject			completeBtn = null;
	//[Scroll] 친구 리스트.
	public UI_ScrollContent_FriendList	scrollContent = null;
	// [Button].
	private Button	_allSendBtn = null;
	// [삭제 모드].
	private	bool	_isDeleteMode = false;
	#endregion
	#region { Monobehaviour Functions }...

	//--------------------------------------------------------------------------------
	// Awake.
	private void Awake() {
		// [Button].
		if (null == _allSendBtn && null != allSendBtn) {
			// The Button component is cached once so that SetInteractable can toggle it without
			// calling GetComponent on every refresh.
			_allSendBtn = allSendBtn.GetComponent<Button>();
		}
	}
	#endregion
	#region { public Functions : 초기화 & 닫기 }...
	
	//--------------------------------------------------------------------------------
	// 초기화.
	public void Clear() {
		// [Scroll].
		if (null != scrollContent) {
			// Delete mode is reset here so the list always reopens in the normal send mode.
			scrollContent.Clear();
		}
		// [삭제 모드].
		_isDeleteMode = false;
	}
	// 창 열기.
	public void Open() {
		// 열기 
		OpenSubWindow();
		// [Scroll].
		if (null != scrollContent) {
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
		}
		// 강제 갱신 요청.
		TryUpdateList(false);
	}
	// 창 닫기.
	public void Close() {
		// 초기화.
		Clear();
		// 닫기.
		CloseSubWindow();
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
			// Passing true redraws rows that are already visible, which a mode switch needs so
			// every slot picks up the new _isDeleteMode flag.
			scrollContent.TryListUpdate(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend, _is_changed);
		}
	}
	// 리스트 단일 갱신.
	public void TryUpdateItem(int _index) {
		// [Scroll].
		if (null != scrollContent && 0 <= _index) {
			// Negative indexes are ignored; any upper bound is left to the scroll content.
			scrollContent.TryItemUpdate(_index);
		}
	}
	#endregion
	#region { private Functions : 내 정보 보여주기 }...

	//--------------------------------------------------------------------------------
	// UI 초기화.
	private void InitUI() {
		// [Text].
		if (null != countText) {
			countText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_COUNT", 
				new string[]{AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.count_Friend.ToString(), singleton<common.GameDB>.instance.FindConstance("Friend_List_Max").ToString()});
		}
		// 버튼 갱신.
		SetActiveBtn();
		// 버튼 갱신.
		SetInteractable();
	}
	#endregion
	#region { private Functions : 버튼설정 }...

	//--------------------------------------------------------------------------------
	// 버튼 갱신.
	private void SetActiveBtn() {
		// [Button].
		if (null != allSendBtn && null != completeBtn) {
			// The send-all and Complete buttons are always shown in opposite states, and both
			// references must be set or neither is changed.
			allSendBtn.SetActive(!_isDeleteMode);
			completeBtn.SetActive(_isDeleteMode);
		}
	}
	// 버튼 갱신.
	private void SetInteractable() {
		// [Button].
		if (null != _allSendBtn) {
			// Send-all is enabled only when the lobby status reports that at least one gift can
			// still be sent.
			_allSendBtn.interactable = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.CheckFriend_AllSend();
		}
	}
	#endregion
	#region { private Functions : [Scroll] ScrollContent_FriendList }...

	//--------------------------------------------------------------------------------
	// [Scroll] 리스트 업데이트.
	private void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		RelatedWorldTour_FriendSlot friend_slot = _friend_slot as RelatedWorldTour_FriendSlot;
		if (null != friend_slot) {
			FRIEND friend_info = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindFriend(_index);
			// A row with no friend data behind it is left as it was rather than cleared.
			if (null != friend_info) {
				friend_slot.Init(_index, friend_info, _isDeleteMode);
			}
		}
	}		
	// [Scroll] 리스트 초기화.
	private void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_FriendSlot _friend_slot) {
		if (null != _friend_slot) {
			_friend_slot.Clear();
		}
	}
	#endregion
	#region { public Functions : 이벤트 & 버튼 }...
	
	//--------------------------------------------------------------------------------
	// [이벤트] 친구 관리.
	public void OnBtnClick_DeleteMode() {
		// [예외 처리] 지금 리스트가 아니라면 건너뛴다.
		if (!AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isFriendList) {
			// Delete mode can only be entered while the lobby status says the friend list is the
			// page being shown.
			return;
		}
		// [예외 처리] 이미 했다면 건너뛴다.
		if (_isDeleteMode) {
			return;
		}
		// 준비.
		_isDeleteMode = true;
		// 버튼 갱신.
		SetActiveBtn();
		// 강제 갱신 요청.
		TryUpdateList(true);
	}

	//--------------------------------------------------------------------------------
	// [이벤트] 완료.
	public void OnBtnClick_Complete() {
		// [예외 처리] 만약 삭제 모드가 아니면 무시한다. 
		if (!_isDeleteMode) {
			return;
		}
		// 준비.
		_isDeleteMode = false;
		// 버튼 갱신.
		SetActiveBtn();
		// 강제 갱신 요청.
		TryUpdateList(true);
	}

	//--------------------------------------------------------------------------------
	// [이벤트] 일괄 보내기.
	public void OnBtnClick_AllSend() {
		// 친구 스테미너 일괄 요청.
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_AllSendPresent();
	}
	#endregion
}
