using UnityEngine;

/// <summary>
/// A day of the attendance sheet: its reward, and whether the player has come that day.
/// </summary>
public class UIComponent_RelatedWorldTour_AttendanceSlot : UILinker
{
	private const string ANI_CHECK = "Attendance_Check";

	public void Init(GDS_ClientDefine.GDS_Attendence _day, bool _is_ani)
	{
		LinkAllComponent();

		int attendCount = LobbyManager.Get().LobbyStatus.curAttendDay;
		bool attended = _day.ID <= attendCount;

		Helper_Linker.SetText(this, "Day_Text", _day.ID.ToString());
		Helper_Linker.SetSprite(this, "Reward_Image", UIUtility.LoadSprite_RewardType(_day.RewardType, _day.RewardCount));
		Helper_Linker.SetText(this, "Reward_Text", UIUtility.Util_MakeMoneyString(_day.RewardType, _day.RewardCount));
		Helper_Linker.SetActiveLinkedGO(this, "Check", attended);

		// The day just reached is stamped with its clip the first time the sheet opens that day.
		if (_is_ani && _day.ID == attendCount)
			AnimationUtil.PlayAnimation(GetComponent<Animation>(), ANI_CHECK, WrapMode.Once);
	}
}
