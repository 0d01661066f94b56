/// <summary>
/// The emoticon button over the board: it opens the emoticon menu.
/// </summary>
public class UI_Window_Main_Emoticon : WindowInGame
{
	public UI_Window_Main_Emoticon() : base(RenneRa.Window.WindowID.MAIN_WINDOW_EMOTICON, false)
	{
	}

	public void OnBtnClick_Emoticon()
	{
		AbstractGlobalInstance<GameUI>.Get().ShowMenu_Emoticon();
	}
}
