/// <summary>
/// Making items from star dust: the craft window's page, showing the star dust held and what is left of this week's
/// allowance.
/// </summary>
public class RelatedWorldTour_Craft_Item : SubWindowBase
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

	private int _itemID;

	public void SelectItem(int _craft_item_id)
	{
		_itemID = _craft_item_id;
	}

	// Makes the item picked, for the game data's star dust and gold.
	public void OnBtnClick_Make()
	{
		common.GameDB db = common.GameDB.instance;
		LobbyManager.Get().LobbyStatus.TryCraft_MakeItem(_itemID, db.FindConstance("Craft_Item_StarDust"), db.FindConstance("Craft_Item_Gold"));
	}
}
