/*
 * Registers the store notice popup under its window ID, with no behavior beyond the base popup.
 */
using RenneRa.Window;

public class UI_PopUpWindow_Store_Notice : UI_PopUpWindow_Base
{
    public UI_PopUpWindow_Store_Notice()
        : base(WindowID.POPUP_WINDOW_STORE_NOTICE, true)
    {

    }
}
