using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;

/// <summary>
/// In-game windows shown one over another: the last pushed is on top and is the one popped.
/// </summary>
public class DisplayWindowStackable
{
	private WindowInGameFactory Factory;
	private GameObject Holder;
	private readonly Stack<WindowInGame> Windows = new Stack<WindowInGame>();

	public DisplayWindowStackable(WindowInGameFactory Factory, GameObject Holder)
	{
		this.Factory = Factory;
		this.Holder = Holder;
	}

	public void PushWindow(WindowID WndID)
	{
		WindowInGame window = Factory.GetWindow(WndID) as WindowInGame;
		if (null == window)
			return;

		window.transform.SetParent(Holder.transform);
		window.transform.SetAsLastSibling();
		window.ShowWindow(true);
		Windows.Push(window);
	}

	public void PopWindow()
	{
		if (Windows.Count > 0)
			Windows.Pop().HideWindow(true);
	}
}
