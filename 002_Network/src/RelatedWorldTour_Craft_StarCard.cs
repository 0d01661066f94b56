/// <summary>
/// Making star cards from star dust: the craft window's page, showing the star dust held and what is left of this week's
/// allowance.
/// </summary>
public class RelatedWorldTour_Craft_StarCard : SubWindowBase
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

	private int _cardID;

	public void SelectCard(int _card_id)
	{
		_cardID = _card_id;
	}

	// Makes one of the card picked, for the game data's star dust and gold.
	public void OnBtnClick_Make()
	{
		common.GameDB db = common.GameDB.instance;
		LobbyManager.Get().LobbyStatus.TryCraft_MakeStarCard(_cardID, 1, db.FindConstance("Craft_StarCard_Gold"), db.FindConstance("Craft_StarCard_StarDust"));
	}
}
