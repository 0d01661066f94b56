using System.Linq;

/// <summary>
/// Making items from star dust: a page of the craft window.
/// </summary>
public class RelatedWorldTour_Craft_Item : RelatedWorldTour_CraftPage
{
	private int _itemID;

	public void SelectItem(int _craft_item_id)
	{
		_itemID = _craft_item_id;
	}

	// The game data's items (a slot shows no card for them).
	protected override int SetSlots()
	{
		var items = common.GameDB.instance.DB_CharacterItem.DataList.Values.ToList();
		for (int i = 0; i < items.Count; i++)
			SetSlot(i, items[i].ID, 0, 1, items[i].ID == _itemID, id => SelectItem((int)id));
		return items.Count;
	}

	// Makes the item picked, for the game data's star dust and gold.
	public void OnBtnClick_Make()
	{
		common.GameDB db = common.GameDB.instance;
		LobbyManager.Get().LobbyStatus.TryCraft_MakeItem(_itemID, db.FindConstance("Craft_Item_StarDust"), db.FindConstance("Craft_Item_Gold"));
	}
}
