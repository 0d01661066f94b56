using System.Collections.Generic;

/// <summary>
/// The star cards the local player holds, to host concert halls with.
/// </summary>
public class UI_Window_Information_HoldStarCard : UI_Window_Information
{
	List<UIComponent_StarCard> Cards = new List<UIComponent_StarCard>();

	public UI_Window_Information_HoldStarCard() : base(RenneRa.Window.WindowID.INFORMATION_HOLD_STARCARD)
	{
		ShowTime = 0f;
	}

	public void SetWindowData()
	{
		GamePlayer me = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();
		List<long> held = new List<long>();
		me.GetAllHoldStarCardInstanceIDs(ref held);
		// Card faces grow to the number held and are never destroyed; the extras are hidden below.
		while (Cards.Count < held.Count)
			Cards.Add(UIComponent_StarCard.CreateComponent(transform));
		for (int i = 0; i < Cards.Count; ++i)
		{
			Cards[i].gameObject.SetActive(i < held.Count);
			if (i < held.Count)
				Cards[i].SetOwnedStarCard(me.UserID, held[i]);
		}
	}
}
