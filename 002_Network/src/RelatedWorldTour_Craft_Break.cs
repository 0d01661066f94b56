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

	// Breaks one stack of the card picked into star dust.
	public void OnBtnClick_Make()
	{
		LobbyManager.Get().LobbyStatus.TryCraft_MakeStarDust(_cardUID, 1);
	}
}
