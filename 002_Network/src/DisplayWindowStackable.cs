using System.Collections.Generic;
using UnityEngine;

using RenneRa.Window;

/// <summary>
/// Windows shown one over another: only the top one is shown, and popping it shows the one below.
/// </summary>
public class DisplayWindowStackable
{
	WindowInGameFactory Factory;
	GameObject Holder;
	List<WindowInGame> Stack = new List<WindowInGame>();

	public DisplayWindowStackable(WindowInGameFactory Factory, GameObject Holder)
	{
		this.Factory = Factory;
		this.Holder = Holder;
	}

	public void PushWindow(WindowID WndID)
	{
		WindowInGame wnd = Factory.GetWindow(WndID) as WindowInGame;
		if (wnd == null)
			return;
		if (Stack.Count > 0)
			Stack[Stack.Count - 1].HideWindow(false);
		wnd.transform.SetParent(Holder.transform, false);
		Stack.Add(wnd);
		wnd.ShowWindow(true);
	}

	public void PopWindow()
	{
		if (Stack.Count == 0)
			return;
		Stack[Stack.Count - 1].HideWindow(true);
		Stack.RemoveAt(Stack.Count - 1);
		if (Stack.Count > 0)
			Stack[Stack.Count - 1].ShowWindow(false);
	}
}
