/// <summary>
/// The exit button over the board: it opens the system menu, where the game is left.
/// </summary>
public class UI_Window_Main_ExitButton : WindowInGame
{
	public UI_Window_Main_ExitButton() : base(RenneRa.Window.WindowID.MAIN_WINDOW_EXIT_BUTTON, false)
	{
	}

	public void OnBtnClick_Exit()
	{
		AbstractGlobalInstance<GameUI>.Get().ShowMenu_System();
	}
}
