using System;
using UnityEngine;
using Singleton.Component;

/// <summary>
/// A part of a window shown and hidden on its own. An escape handler added while it is open is
/// taken off the escape list when it closes.
/// </summary>
public class SubWindowBase : MonoBehaviour
{
	private Action EscapeHandler;

	public bool IsOpen { get; private set; }

	public virtual void OpenSubWindow()
	{
		IsOpen = true;
		gameObject.SetActive(true);
	}

	public virtual void CloseSubWindow()
	{
		IsOpen = false;
		if (null != EscapeHandler && SingletonComponent<WindowEscapeMgr>.IsValid())
		{
			SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow(EscapeHandler);
		}
		EscapeHandler = null;
		gameObject.SetActive(false);
	}

	public virtual void ReceiveServerData()
	{
	}

	public void AddEscapeWindow(Action onEscape)
	{
		EscapeHandler = onEscape;
		SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow(onEscape);
	}
}
