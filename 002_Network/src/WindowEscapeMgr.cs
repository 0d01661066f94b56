using System;
using System.Collections.Generic;
using UnityEngine;
using Singleton.Component;
using RenneRa.Window;

/// <summary>
/// What the back key closes: shown escape windows and open sub windows, the last added first.
/// Windows are listed by id, the others by their handler.
/// </summary>
public class WindowEscapeMgr : SingletonComponent<WindowEscapeMgr>
{
	private readonly List<KeyValuePair<object, Action>> EscapeList = new List<KeyValuePair<object, Action>>();

	public void AddEscapeWindow(Action onEscape)
	{
		Add(onEscape, onEscape);
	}

	public void AddEscapeWindow(WindowID WndID, Action onEscape)
	{
		Add(WndID, onEscape);
	}

	public void RemoveEscapeWindow(Action onEscape)
	{
		Remove(onEscape);
	}

	public void RemoveEscapeWindow(WindowID WndID)
	{
		Remove(WndID);
	}

	/// <summary>
	/// Escapes everything listed; a handler that lists something again does not loop.
	/// </summary>
	public void HideAllWindow()
	{
		for (int count = EscapeList.Count; count > 0 && EscapeList.Count > 0; --count)
		{
			EscapeTop();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && EscapeList.Count > 0)
		{
			EscapeTop();
		}
	}

	private void EscapeTop()
	{
		KeyValuePair<object, Action> top = EscapeList[EscapeList.Count - 1];
		EscapeList.RemoveAt(EscapeList.Count - 1);
		top.Value();
	}

	private void Add(object key, Action onEscape)
	{
		Remove(key);
		EscapeList.Add(new KeyValuePair<object, Action>(key, onEscape));
	}

	private void Remove(object key)
	{
		EscapeList.RemoveAll(e => Equals(e.Key, key));
	}
}
