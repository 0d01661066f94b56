/*
 * Popup that closes itself, with animation, when OK is pressed.
 */
using RenneRa.Window;

public class UI_PopupWindow_InGame_WinRule : WindowInGame
{
	public void OnBtnClick_OK()
	{
		this.HideWindow(true);
	}

	public UI_PopupWindow_InGame_WinRule() : base(WindowID.POPUP_WINDOW_INGAME_WINRULE, true)
	{
	}
}
