using UnityEngine;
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

// 관계사업부 직영점 - 제작.
public class UI_Window_RelatedWorldTour_Craft : UI_Window_RelatedWorldTour {
	#region { @Instance UI }...
		
	//[Text] 별의 먼지.
	public Text							dustCountText = null;
	//[Toggle Group] 카테고리.
	public UIComponent_ToggleGroup		toggleGroup	= null;
	//[Canvas Group]	턴의 틈.
	public RelatedWorldTour_Craft_Break			craftBreak		= null;
	//[Canvas Group]	스타카드.
	public RelatedWorldTour_Craft_StarCard		craftStarCard	= null;
	//[Canvas Group]	아이템.
	public RelatedWorldTour_Craft_Item			craftItem		= null;
	#endregion
	#region { @Instance Member }...
	// (Local) Member.
	private Client_RankingData.CraftCategoryType _craftType;
	#endregion

	// Constructor.
	public UI_Window_RelatedWorldTour_Craft() : base(WindowID.RELATED_WORLDTOUR_CRAFT) {}

	#region { virtual Functions : Init & Save }...
	
	//--------------------------------------------------------------------------------
	// [virtual] 스크린에 노출됨.
	public override void ShowWindow(bool isAnimation) {
		// Super : ShowWindow.
		base.ShowWindow(isAnimation);
		// Toggle Group.
		if (null != toggleGroup) {
			// Rebound on every show because HideWindow clears the toggle group.
			toggleGroup.eventClickToggle = OnClickToggle;
		}

		// 튜토리얼.
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorial(WindowID.RELATED_WORLDTOUR_CRAFT);

		// 기본 출력.
		Init();
	}
	// [virtual] 스크린에 보이지 않도록 처리.
	public override void HideWindow(bool isAnimation) {
		// Toggle Group.
		if (null != toggleGroup) {
			toggleGroup.Clear();
		}
		// 세부 카테고리 숨기기.
		HideCategory();
		// HideWindow : Super.
		base.HideWindow(isAnimation);
	}
	#endregion
	#region { public Functions : Init & Data & UI }...

	//--------------------------------------------------------------------------------
	// 목록 갱신 요청.
	public void TryUpdate() {
		// 별의 먼지 설정.
		SetDustCount();
		// 유형별 분류.
		switch (_craftType) {
		// Break refreshes only its own panel, while StarCard also refreshes the Break panel.
		case Client_RankingData.CraftCategoryType.Break:						// 틴의 틈.
			if (null != craftBreak) {			craftBreak.TryUpdate();		}
			break;
		case Client_RankingData.CraftCategoryType.StarCard:						// 스타카드.
			if (null != craftStarCard) {	craftStarCard.TryUpdate();	}
			if (null != craftBreak) {			craftBreak.TryUpdate();		}
			break;
		case Client_RankingData.CraftCategoryType.Item:							// 아이템.
			if (null != craftItem) {		craftItem.TryUpdate();		}
			break;
		}
	}

	//--------------------------------------------------------------------------------
	// 초기화.
	private void Init() {
		// 초기화.
		_craftType = Client_RankingData.CraftCategoryType.Break;
		// 세부 카테고리 열기.
		OpenCategory();
		// 별의 먼지 설정.
		SetDustCount();
		// Toggel Check.
		if (null != toggleGroup) {	toggleGroup.SetToggleOn(0);		}
	}
	// 별의 먼지.
	private void SetDustCount() {
		if (null != dustCountText) {
			// Star dust is shown with thousands separators, for example 12345 becomes "12,345".
			dustCountText.text = UIUtility.Util_MakeMoneyString_InsertComma(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountStarDust());
		}
	}
	#endregion
	#region { public Functions : Event & Button }...

	//--------------------------------------------------------------------------------
	// [Event] Toggle 변경.
	private void OnClickToggle(int _index, Toggle _toggle) {
		// 만약 AutoToggle 이라면 무시하자!
		if (toggleGroup.IsSameToggle(_index, _toggle)) {
			// 제거.
			HideCategory();
			// 처리.
			_craftType = (Client_RankingData.CraftCategoryType)_index;
			// 세부 카테고리 열기.
			OpenCategory();
		}
	}
	#endregion
	#region { private Functions : CraftType }...

	//--------------------------------------------------------------------------------
	// 세부 카테고리 열기.
	private void OpenCategory() {
		// 선택 별 분류.
		switch (_craftType) {
		case Client_RankingData.CraftCategoryType.Break:						// 별의 틈.
			if (null != craftBreak) {			craftBreak.OpenSubWindow();		}
			break;
		case Client_RankingData.CraftCategoryType.StarCard:						// 스타카드.
			if (null != craftStarCard) {	craftStarCard.OpenSubWindow();		}
			break;
		case Client_RankingData.CraftCategoryType.Item:							// 아이템.
			if (null != craftItem) {		craftItem.OpenSubWindow();		}
			break;
		}
	}
	// 세부 카테고리 숨기기.
	private void HideCategory() {
		// All three panels are closed regardless of the current category, so only the newly opened
		// one stays visible.
		if (null != craftBreak) {			craftBreak.CloseSubWindow();		}
		if (null != craftStarCard) {		craftStarCard.CloseSubWindow();		}
		if (null != craftItem) {			craftItem.CloseSubWindow();		}
	}
	#endregion
}
