/*
 * Fills the attendance window. Init stores the animation flag, maps attendance DB entries onto the
 * slot array in DB order, and shows the last entry's reward as the final reward. The reward button
 * depends on that flag: when it is set, a one-button reward message opens for the current
 * attendance day and its callback hides the window; otherwise the window hides at once. Every hide
 * also removes this window from the lobby's auto popup candidates before the base hide runs.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using common.util;

using RenneRa;
using RenneRa.Window;
using Singleton.Data;

// 인게임 메인 창 - 관계사업부 직영점
public class UI_Window_RelatedWorldTour_Attendance : UI_Window_RelatedWorldTour {
	#region { @Instance UI }...
	/// <summary>
	/// Filled from the last attendance entry in Init.
	/// </summary>
	public Text fianlNameText = null;
	public Image fianlIconImage = null;

	public UIComponent_RelatedWorldTour_AttendanceSlot[] attendSlotArray = null;
    #endregion
    #region { @Instance Member }...
    // (Local) Member.
    private bool _isAni = false;
    #endregion

	// Constructor.
	public UI_Window_RelatedWorldTour_Attendance() : base(WindowID.RELATED_WORLDTOUR_ATTENDANCE) {}
	
	#region { virtual Functions : Init & Save }...
	
	//--------------------------------------------------------------------------------
	// [virtual] Window 보이지 않도록 처리.
	public override void HideWindow(bool isAnimation) {
		// [HALL] 에서 자동 Popup 후보에서 제거한다.
		AbstractGlobalInstance<LobbyUI>.Get().RemoveAutoPopup(WindowID.RELATED_WORLDTOUR_ATTENDANCE);
        // Super : HideWindow.
        base.HideWindow(isAnimation);
	}
	#endregion
	#region { public Functions : Init & Data & UI }...

	//--------------------------------------------------------------------------------
	// 초기화.
	public void Init(bool _is_ani) {
		// 준비.
		_isAni = _is_ani;
		// 출석표 초기화.
		InitAttendList();
		// 단계적 보상.
		GDS_ClientDefine.GDS_Attendence last_data = singleton<common.GameDB>.instance.DB_Attendance.DataList.Values.Last();
		// Last() needs at least one entry in DB_Attendance; the name is the localized RewardType
		// name and the icon is loaded from reward type and count.
		if (null != last_data) {
			if (null != fianlNameText) {
				fianlNameText.text = SingletonData<Localization>.Instance.GetLocalizeStr(last_data.RewardType.ToString());
			}
			if (null != fianlIconImage) {
				fianlIconImage.sprite = RenneRa.Util.UIUtility.LoadSprite_RewardType(last_data.RewardType, last_data.RewardCount);
			}
		}
	}
	// 출석표 초기화.
	private void InitAttendList() {
		// [예외 처리] 게임 설정된 갯수가 없으면 출력하지 않는다.
		int attendSlotLen = (null != attendSlotArray) ? attendSlotArray.Length : 0;
		// With no slots assigned nothing is drawn, though Init still sets the final reward
		// afterwards.
		if (0 >= attendSlotLen) {
			return;
		}
		// 준비.
		UIComponent_RelatedWorldTour_AttendanceSlot attend_slot = null;
		// 리스트 초기화.
		List<GDS_ClientDefine.GDS_Attendence> attend_list = singleton<common.GameDB>.instance.DB_Attendance.DataList.Values.ToList();
		// 출력.
		for (int row = 0, count = attend_list.Count; row < count; row++) {
			// 출력한다.
			if (row < attendSlotLen) {
				// Entry row maps to slot row; with 10 entries and 7 slots, entries 7 to 9 are
				// skipped, and with fewer entries than slots the extra slots keep their old state.
				attend_slot = attendSlotArray[row];
				// UI 연결.
				if(null != attend_slot) {
					// _isAni is passed on to each slot.
					attend_slot.Init(attend_list[row], _isAni);
				}
			}
		}
	}
	#endregion
	#region { private Functions : Callback function }...

	//--------------------------------------------------------------------------------
	// [콜백] Window 닫기.
	private void OnMsgEvent_HideWindow(ButtonID BtnID) {

		// The pressed button id is ignored; confirming the reward message always hides the window.
		HideWindow(true);
	}
	#endregion
    #region { public Functions : Event Btn }...

    //--------------------------------------------------------------------------------
    // [Button - Event] 단계적 보상 수령 버튼.
    public void OnBtnClick_Reward() {
		// 준비.
		if (_isAni) {
			// The reward shown is the one for curAttendDay; if FindAttendance returns null nothing
			// happens and the window stays open.
			GDS_ClientDefine.GDS_Attendence data = singleton<common.GameDB>.instance.FindAttendance(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.curAttendDay);
			if (null != data) {
				// RewardType is sent as an int along with RewardCount.
				AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.ATTENDANCE_ITEM_REWARD, LobbyUI.ButtonState.ONE_BTN_CONFIRM, OnMsgEvent_HideWindow, (int)data.RewardType, data.RewardCount);
			}
		}
		else {
			// 창 닫기.
			HideWindow(true);
		}
	}
    #endregion
}
