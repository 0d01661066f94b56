/// <summary>
/// Auto play's button over the board: it opens the system menu, where auto play is asked for.
/// </summary>
public class UI_Window_Main_AutoPlayeButton : WindowInGame
{
	public UI_Window_Main_AutoPlayeButton() : base(RenneRa.Window.WindowID.MAIN_WINDOW_AUTO_PLAY_BUTTON, false)
	{
	}

	public void OnBtnClick_Auto()
	{
		AbstractGlobalInstance<GameUI>.Get().ShowMenu_System();
	}
}
