/*
 * Shows an in-game popup for a completed mission and lets the player claim its reward. Init looks
 * up the mission by ID, then fills the notice, name and description texts from localization keys
 * built from the mission's InName. It also fills the reward group. The reward button sends the
 * stored mission ID to MissionMgr and closes the popup. Init relies on the Linker that InitWindow
 * sets up.
 */
using common;
using common.util;
using RenneRa.Window;
using UnityEngine;

public class UI_PopupWindow_InGame_Mission_Complete : WindowInGame
{
	public UIComponent_RewardGroup rewardGroup;
	private UILinker Linker;
	private int _missionID;


	protected override void InitWindow()
	{
		// Linking must come before Init, because Init writes texts through this Linker.
		Linker = base.GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public UI_PopupWindow_InGame_Mission_Complete() : base(WindowID.POPUP_WINDOW_INGAME_MISSION_COMPLETE, true) { }

	public void Init( int _mission_id ) {
		// The ID is stored before the lookup, so the reward button still sends it even if no
		// mission is found and no texts are filled.
		_missionID = _mission_id;

		GDS_ClientDefine.GDS_Mission _mission = singleton<GameDB>.instance.GetMissionByID(_mission_id);
		if (_mission != null) {
			// The localized name is used twice below: inside the notice sentence and as the name
			// text.
			string _name = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("MISSION_NAME_" + _mission.InName );
			Helper_Linker.SetText(Linker, "Mission_Desc", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_MISSION_MISSIONCLEAR_INGAME_NOTICE" , _name ) );
			Helper_Linker.SetText(Linker, "Mission_Name_Text", _name);
			// The description key is the name key with a MISSION_DESC_ prefix, and it takes the
			// mission's Count as its one argument.
			Helper_Linker.SetText(Linker, "Mission_Info_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("MISSION_DESC_" + _mission.InName, _mission.Count.ToString()));

			if (null != rewardGroup) {
				rewardGroup.Init( 0, _mission.ClearRewardType, _mission.ClearReward);
			}
		}		
	}

	public void OnBtnClick_Reward() {
		Singleton.Data.SingletonData<MissionMgr>.Instance.TryMission_Reward( _missionID );
		HideWindow(true);
	}


}
