/*
 * Mission row. Init reads the mission script from the view data and fills the localized name and
 * description from its internal name. It draws progress clamped to the target, the reward, and a
 * reward button that is usable only when the mission is complete. A cleared mark shows once the
 * reward state is reached. The button asks the mission manager to pay the reward for this mission
 * ID.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_MissionSlot : ScrollListItem
{
	// link member.
	public Button rewardBtn;
	public GameObject clearObj;
	public UIComponent_RewardGroup rewardGroup;
	public UIComponent_ProgressBar progressBar;

	public override void Clear()
	{
		if (null != progressBar)
		{
			progressBar.Clear();
		}
	}

	public void Init(Client_MissionData.ViewData_Mission _data)
	{
		GDS_ClientDefine.GDS_Mission ScriptData = _data.script;

		// A null script leaves the row as it was.
		if (null == ScriptData)
		{
			return;
		}

		itemID = ScriptData.ID;

		Helper_Linker.SetText(this, "Mission_TItle_Text", Localization.Instance.GetLocalizeStr("MISSION_NAME_" + _data.script.InName));
		Helper_Linker.SetText(this, "Mission_Desc_Text", Localization.Instance.GetLocalizeStr("MISSION_DESC_" + _data.script.InName, ScriptData.Count.ToString()));

		// The current count comes from the mission manager for this script and state.
		long curCount = Singleton.Data.SingletonData<MissionMgr>.Instance.GetMissionCurCount(ScriptData, _data.state);

		SetProgressBar(curCount, ScriptData.Count);
		SetButtonInteractable( Client_MissionData.MissionState.Complete == _data.state );
		SetReward( ScriptData.ClearRewardType, ScriptData.ClearReward );

		SetActiveClear( Client_MissionData.MissionState.Reward == _data.state );
	}

	private void SetActiveClear(bool _active)
	{
		if( null != clearObj )
		{
			clearObj.SetActive( _active );
		}
	}

	private void SetReward(GDE_RewardType _type, int _count)
	{
		if (null != rewardGroup)
		{
			rewardGroup.Init(0, _type, _count);
		}
	}

	private void SetProgressBar(long _cur_count, long _max_count)
	{
		// The bar is cleared before each Init so that old values do not carry over.
		Clear();

		if (null != progressBar)
		{
			// Progress is clamped to the target: 12 of 10 draws as 10 of 10.
			long count = (_max_count < _cur_count) ? _max_count : _cur_count;
			progressBar.Init(count, _max_count);
		}
	}

	private void SetButtonInteractable(bool _interactable)
	{
		if (null != rewardBtn)
		{
			rewardBtn.interactable = _interactable;
			// The Fx_Root child effect shows only while the button is usable.
			rewardBtn.transform.FindChild("Fx_Root").gameObject.SetActive(_interactable);
		}
	}

	#region Event_Hanlder.

	public void OnClickReward()
	{
		// itemID holds the script ID set in Init, cast back to int.
		Singleton.Data.SingletonData<MissionMgr>.Instance.TryMission_Reward((int)itemID);
		PlaySound_UI.Play( PlaySound_UI.UISoundType.BUTTON_CLICK_DEFAULT );
	}

	#endregion
}
