/// <summary>
/// The bar over the board: the turn and the tax bank.
/// </summary>
public class UI_Window_Main_TopMenuBar : WindowInGame
{
	protected UILinker Linker;

	public UI_Window_Main_TopMenuBar() : base(RenneRa.Window.WindowID.MAIN_WINDOW_TOP_MENU, false)
	{
	}

	protected override void InitWindow()
	{
		// The Linker is set here. Calling SetTopMenuBarInfo before InitWindow would hit a null
		// Linker.
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public void SetTopMenuBarInfo()
	{
		ClientGameStatus status = AbstractGlobalInstance<GameManager>.Get().GameStatus;
		Linker.SetText("Turn_Text", status.TurnNo.ToString());
		// The amount is formatted as money, not as plain text.
		Linker.SetMoney("TaxBank_Text", status.GetTaxBankMoney());
	}

	public void OnBtnClick_Menu()
	{
		AbstractGlobalInstance<GameUI>.Get().ShowMenu_System();
	}
}
