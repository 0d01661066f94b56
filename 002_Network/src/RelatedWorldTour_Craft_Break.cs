using System.Linq;

/// <summary>
/// Breaking star cards into star dust: a page of the craft window.
/// </summary>
public class RelatedWorldTour_Craft_Break : RelatedWorldTour_CraftPage
{
	private long _cardUID;

	// The page's card slots report the card picked (UIComponent_RelatedWorldTour_CraftCardSlot's callback).
	public void SelectCard(long _card_uid)
	{
		_cardUID = _card_uid;
	}

	// The owned cards, each with its stack.
	protected override int SetSlots()
	{
		var cards = LobbyManager.Get().LobbyStatus.GetOwnedStarCardList().Where(c => 0 < c.STACK_COUNT).ToList();
		for (int i = 0; i < cards.Count; i++)
			SetSlot(i, cards[i].STARCARD_UID, cards[i].STARCARD_ID, cards[i].STACK_COUNT, cards[i].STARCARD_UID == _cardUID, SelectCard);
		return cards.Count;
	}

	// Breaks one stack of the card picked into star dust.
	public void OnBtnClick_Make()
	{
		LobbyManager.Get().LobbyStatus.TryCraft_MakeStarDust(_cardUID, 1);
	}
}
