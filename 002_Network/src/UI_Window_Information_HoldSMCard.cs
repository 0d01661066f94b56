/// <summary>
/// The SM card the local player holds.
/// </summary>
public class UI_Window_Information_HoldSMCard : UI_Window_Information
{
	UIComponent_SMCard Card;

	public UI_Window_Information_HoldSMCard() : base(RenneRa.Window.WindowID.INFORMATION_HOLD_SMCARD)
	{
		ShowTime = 0f;
	}

	public void SetSMCardInfo(int smCardID)
	{
		if (Card == null)
			Card = UIComponent_SMCard.CreateComponenet(transform);
		Card.SetSMCard(smCardID, null);
	}
}
