/*
 * Popup base windows built on WindowOutGame. The close button asks the window manager to hide the
 * popup by its ID. The auto-popup variant also removes its ID from the lobby UI's auto-popup
 * tracking each time it hides.
 */
using RenneRa.Window;


public class UI_AutoPopupWindow_Base : UI_PopUpWindow_Base
{
    public UI_AutoPopupWindow_Base(WindowID WndID)
    : base(WndID, true)
    {

    }

    public override void HideWindow(bool isAnimation)
    {
        AbstractGlobalInstance<LobbyUI>.Get().RemoveAutoPopup(WndID);
        base.HideWindow(isAnimation);
    }

}


public class UI_PopUpWindow_Base : WindowOutGame
{
    #region Constant Value

    #endregion

    #region Inspecter Variable
    // Inspecter
    #endregion

    #region Const / Base Variable

    // Components

    // Custom class

    // Variable
    #endregion

    public UI_PopUpWindow_Base(WindowID WndID, bool isEscape = true)
    : base(WndID, isEscape)
    {

    }

    public void OnBtnClick_Close()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID, true);
    }

}
