using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using common;
using common.dto.web;
using common.dto.group;
using protocol.w_c;
using common.util;

using RenneRa;
using RenneRa.Window;
using RenneRa.Util;
using RenneRa.Data;

// 관계사업부 직영점 - 게임 사전.
public class UI_Window_RelatedWorldTour_Collection : UI_Window_RelatedWorldTour {
	#region { @Instance UI }...
		
	//[Canvas Group]	게임 사전 별 그룹 목록.
	public RelatedWorldTour_Collection_Group_List		groupList		= null;
	//[Canvas Group]	미지의 카드 목록.
	public RelatedWorldTour_Collection_BlackCard_List	blackCardList	= null;
	#endregion

	// Constructor.
	public UI_Window_RelatedWorldTour_Collection() : base(WindowID.RELATED_WORLDTOUR_COLLECTION) {}

	#region { virtual Functions : Save And Load }...
	
	//--------------------------------------------------------------------------------
	// [virtual] 초기화.
	protected override void InitWindow() {
		// 저장 정보 초기화.
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.InitSaveClient_Collection();
	}

	// [virtual] 스크린에 보이지 않도록 처리.
	public override void HideWindow(bool isAnimation) {
		// 초기화.
		if (null != groupList) {	groupList.Clear();		}		// 그룹 목록.
		if (null != blackCardList) {	blackCardList.Clear();	}	// 미지의 카드 목록.
		// 저장.
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveClient_Collection();
		// UI - New 새로고침.
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_UpdateNewMark();
		// Super : HideWindow.
		base.HideWindow(isAnimation);
	}
	#endregion
	#region { public Functions : Init & Save And Button & Callback }...

	//--------------------------------------------------------------------------------
	// 초기화.
	public void Init() {
		// 그룹 목록.
		if(null != groupList) {			groupList.Init(OnEvent_SelectCategory);		}
		// 미지의 카드 목록.
		if(null != blackCardList) {		blackCardList.Init();		}
	}
	// 목록 갱신 요청.
	public void TryListUpdate() {
		// 그룹 목록.
		if(null != groupList) {			groupList.TryListUpdate();		}
		// 미지의 카드 목록.
		if(null != blackCardList) {		blackCardList.TryListUpdate();		}
	}

	//--------------------------------------------------------------------------------
	// [Callback] 별 분류 (사용자 컨트롤 - 본사 or 지사).
	private void OnEvent_SelectCategory(GDE_StarGroup _star_type, int _group_id) {
		// A group ID of 0 or less means use the first group of the chosen star type.
		if (null != groupList) {
			// 찾는다.
			int group_id = ((0 < _group_id)) ? _group_id : groupList.FindFirstGroupID(_star_type);
			// 넘긴다.
			groupList.OnSelectCategory(_star_type, group_id);
			// 넘긴다.
			if (null != blackCardList) {
				// The card list is updated only when the group list exists, so both lists always
				// show the same category.
				blackCardList.OnSelectCategory(_star_type, group_id);
			}
		}
	}
	#endregion
}
