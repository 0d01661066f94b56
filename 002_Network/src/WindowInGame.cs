/*
 * A thin WindowBase subclass whose virtual ShowWindow and HideWindow forward to OpenWindow and
 * CloseWindow, so subclasses can override them.
 */
using RenneRa.Window;

public class WindowInGame : WindowBase
{     
    public WindowInGame(WindowID WndID, bool IsEscape = true) : base(WndID, IsEscape)
    {

    }

    public virtual void ShowWindow(bool isAnimation)
    {
        OpenWindow(isAnimation);
    }

    public virtual void HideWindow(bool isAnimation)
    {
        CloseWindow(isAnimation);
    }
}
