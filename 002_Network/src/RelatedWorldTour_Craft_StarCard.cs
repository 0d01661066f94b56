using System.Linq;

/// <summary>
/// Making star cards from star dust: a page of the craft window.
/// </summary>
public class RelatedWorldTour_Craft_StarCard : RelatedWorldTour_CraftPage
{
	private int _cardID;

	public void SelectCard(int _card_id)
	{
		_cardID = _card_id;
	}

	// The game data's cards, but the tutorial's reward cards; one made a time.
	protected override int SetSlots()
	{
		var cards = common.GameDB.instance.DB_StarCard.DataList.Values.Where(c => !c.Tutorial).ToList();
		for (int i = 0; i < cards.Count; i++)
			SetSlot(i, cards[i].ID, cards[i].ID, 1, cards[i].ID == _cardID, id => SelectCard((int)id));
		return cards.Count;
	}

	// Makes one of the card picked, for the game data's star dust and gold.
	public void OnBtnClick_Make()
	{
		common.GameDB db = common.GameDB.instance;
		LobbyManager.Get().LobbyStatus.TryCraft_MakeStarCard(_cardID, 1, db.FindConstance("Craft_StarCard_Gold"), db.FindConstance("Craft_StarCard_StarDust"));
	}
}
