/*
 * Shows an in-game popup with a mission's name and reward. Init fills the name text and the reward
 * group from the mission record. Any hide, by any path, also clears that mission's pending
 * auto-popup entry in MissionMgr.
 */
using common;
using common.util;
using RenneRa.Window;
using UnityEngine;

public class UI_PopupWindow_InGame_Mission_Reward : WindowInGame
{
	public UIComponent_RewardGroup rewardGroup;
	private UILinker Linker;
	private int _missionID;


	protected override void InitWindow()
	{
		Linker = base.GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public UI_PopupWindow_InGame_Mission_Reward() : base(WindowID.POPUP_WINDOW_INGAME_MISSION_REWARD, true) { }

	public void Init( int _mission_id ) {
		// The ID is kept for HideWindow even when the lookup below finds nothing.
		_missionID = _mission_id;

		GDS_ClientDefine.GDS_Mission _mission = singleton<GameDB>.instance.GetMissionByID(_mission_id);
		if (_mission != null) {
			Helper_Linker.SetText(Linker, "Mission_Name_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("MISSION_NAME_" + _mission.InName));

			if (null != rewardGroup) {
				rewardGroup.Init( 0, _mission.ClearRewardType, _mission.ClearReward);
			}
		}		
	}

	/// <summary>
	/// Overriding HideWindow means every close path clears the auto-popup entry before the base
	/// hide runs.
	/// </summary>
	public override void HideWindow(bool isAnimation){
		Singleton.Data.SingletonData<MissionMgr>.Instance.RemoveShowComplete_AutoPopup( _missionID );
		base.HideWindow(isAnimation);
	}

}
