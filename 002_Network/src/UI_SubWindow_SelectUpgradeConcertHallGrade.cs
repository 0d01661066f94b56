using UnityEngine;

using common.logic.game;

/// <summary>
/// The grade step of upgrading one's own concert hall: its star card stays, and the reasons the
/// server gave keep the arena and dome grades shut.
/// </summary>
public class UI_SubWindow_SelectUpgradeConcertHallGrade : UI_SubWindow_SelectHostConcertHallGrade
{
	public static new UI_SubWindow_SelectUpgradeConcertHallGrade CreateSubWindow(Transform parent)
	{
		GameObject go = Object.Instantiate(UIUtility.CreateWindow_Ingame("UISubWindow_SelectUpgradeConcertHallGrade"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UI_SubWindow_SelectUpgradeConcertHallGrade>();
	}

	public void SetHostInfo(int TargetBlockID, WhyCantBuild ArenaReason, WhyCantBuild DomeReason)
	{
		BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(TargetBlockID);
		ConcertHallHostParam param = new ConcertHallHostParam();
		param.StarCardInstID = block.CH_StarCardInstID;
		param.Concert_Reason = ArenaReason;
		param.SMNation_Resaon = DomeReason;
		SetHostInfo(TargetBlockID, param);
	}
}
