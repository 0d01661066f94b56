/*
 * A WindowBase subclass that maps ShowWindow and HideWindow onto OpenWindow and CloseWindow and
 * offers empty virtual hooks for subclasses; the default async initialization ends without waiting
 * a frame.
 */
using System.Collections;
using RenneRa.Window;

public class WindowOutGame : WindowBase
{
	public WindowOutGame(WindowID WndID, bool isEscape = true)
		: base(WndID, isEscape)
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

	public virtual void ReceiveServerData()
	{
	}

	public virtual void RefreshStatusValue()
	{
	}

	public virtual IEnumerator Initialize_AfterAwake_Async()
	{
		yield break;
	}

	public virtual void SwipeWindowActivation(bool isActive)
	{
	}
}
