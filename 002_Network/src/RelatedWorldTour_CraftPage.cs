/// <summary>
/// A page of the craft window: on opening it shows the star dust held and what is left of this week's allowance.
/// </summary>
public class RelatedWorldTour_CraftPage : SubWindowBase
{
	private UILinker Linker;

	public override void OpenSubWindow()
	{
		base.OpenSubWindow();
		TryUpdate();
	}

	public void TryUpdate()
	{
		if (null == Linker)
		{
			Linker = GetComponent<UILinker>();
			Linker.LinkAllComponent();
		}
		ClientLobbyStatus status = LobbyManager.Get().LobbyStatus;
		Helper_Linker.SetMoney(Linker, "StarDust_Money", status.GetAccountStarDust());
		Helper_Linker.SetMoney(Linker, "WeeklyLimit_Money", status.GetWeeklyLimitDust());
	}
}
