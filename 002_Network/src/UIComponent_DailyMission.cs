/// <summary>
/// The world tour's daily mission badge: shown while a daily mission waits for its reward.
/// </summary>
public class UIComponent_DailyMission : UILinker
{
	public void Init()
	{
		LinkAllComponent();
		bool complete = Singleton.Data.SingletonData<MissionMgr>.Instance.IsMissionViewDataState(GDE_Mission_Category.DAILY, Client_MissionData.MissionState.Complete);
		Helper_Linker.SetActiveLinkedGO(this, "Complete_Mark", complete);
	}
}
