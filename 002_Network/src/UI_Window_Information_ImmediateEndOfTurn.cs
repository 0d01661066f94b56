/// <summary>
/// Tells the table that the turn player's turn ends at once (a studio, bankruptcy).
/// </summary>
public class UI_Window_Information_ImmediateEndOfTurn : UI_Window_Information
{
	public UI_Window_Information_ImmediateEndOfTurn() : base(RenneRa.Window.WindowID.INFORMATION_IMMEDIATE_END_OF_TURN)
	{
	}

	public void SetData()
	{
		Linker.SetText("Message_Text", LK("INGAME_IMMEDIATE_END_OF_TURN"));
	}
}
