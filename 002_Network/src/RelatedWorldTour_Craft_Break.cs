/// <summary>
/// Breaking star cards into star dust: the craft window's page, showing the star dust held and what is left of this week's
/// allowance.
/// </summary>
public class RelatedWorldTour_Craft_Break : SubWindowBase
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

	private long _cardUID;

	// The page's card slots report the card picked (UIComponent_RelatedWorldTour_CraftCardSlot's callback).
	public void SelectCard(long _card_uid)
	{
		_cardUID = _card_uid;
	}

	// Breaks one stack of the card picked into star dust.
	public void OnBtnClick_Make()
	{
		LobbyManager.Get().LobbyStatus.TryCraft_MakeStarDust(_cardUID, 1);
	}
}
