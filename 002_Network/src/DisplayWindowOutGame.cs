/*
 * Keeps a registry of out-of-game windows keyed by WindowID, filled by asking the factory for its
 * swipe and out-game IDs, creating each window asynchronously, moving it under Holder and storing
 * it. ShowWindow, HideWindow and IsShownWindow all read that registry through GetOutgameWindow, so
 * they only work once registration has finished. The async variants report progress through
 * LobbyController patch messages, with one running count across both ID lists.
 */
using System.Collections;
using System.Collections.Generic;
using RenneRa.Window;
using UnityEngine;

public class DisplayWindowOutGame
{
	private GameObject Holder;

	private WindowOutGameFactory Factory;

	/// <summary>
	/// Filled only by AttachToHolder; Dictionary.Add throws if the same WindowID is attached twice,
	/// for example when registration runs a second time.
	/// </summary>
	private Dictionary<WindowID, WindowOutGame> AllOutGameWindowList = new Dictionary<WindowID, WindowOutGame>();

	public DisplayWindowOutGame(WindowOutGameFactory Factory, GameObject Holder)
	{
		this.Factory = Factory;
		this.Holder = Holder;
	}

	public void ShowWindow(WindowID windowID, bool isAnimation)
	{
		WindowOutGame outgameWindow = GetOutgameWindow(windowID);
		// A call on a window that is already shown does nothing, and an unregistered ID only logs
		// an error.
		if (null != outgameWindow && !outgameWindow.IsShown)
		{
			outgameWindow.ShowWindow(isAnimation);
		}
	}

	public void HideWindow(WindowID windowID, bool isAnimation)
	{
		WindowOutGame outgameWindow = GetOutgameWindow(windowID);
		// Hiding is skipped unless the window is currently shown.
		if (null != outgameWindow && outgameWindow.IsShown)
		{
			outgameWindow.HideWindow(isAnimation);
		}
	}

	public bool IsShownWindow(WindowID windowID)
	{
		WindowOutGame outgameWindow = GetOutgameWindow(windowID);
		if (null == outgameWindow)
		{
			return false;
		}
		return outgameWindow.IsShown;
	}

	/// <summary>
	/// Returns null and logs an error when the ID has no entry yet, including while registration
	/// coroutines are still running.
	/// </summary>
	private WindowOutGame GetOutgameWindow(WindowID windowID)
	{
		WindowOutGame value;
		if (AllOutGameWindowList.TryGetValue(windowID, out value))
		{
			return value;
		}
		Debug.LogErrorFormat("Not found outgame window. used win id = '{0}'", windowID);
		return null;
	}

	/// <summary>
	/// Starts the attach coroutines on the window manager without waiting for them, so unlike the
	/// async version below this returns before the windows register.
	/// </summary>
	public void RegistAllLobbyWindows()
	{
		List<WindowID> _allSwipeWindowID = new List<WindowID>();
		Factory.GetAllRegistedWindowID_Swipe(ref _allSwipeWindowID);
		for (int i = 0; i < _allSwipeWindowID.Count; i++)
		{
			WindowOutGameManager.Get().StartCoroutine(AttachToHolder(_allSwipeWindowID[i]));
		}
		List<WindowID> _allOutGameWindowID = new List<WindowID>();
		Factory.GetAllRegistedWindowID_OutGame(ref _allOutGameWindowID);
		for (int j = 0; j < _allOutGameWindowID.Count; j++)
		{
			WindowOutGameManager.Get().StartCoroutine(AttachToHolder(_allOutGameWindowID[j]));
		}
	}

	public IEnumerator IEnumRegistAllLobbyWindows()
	{
		int windowCount = 0;
		List<WindowID> _allSwipeWindowID = new List<WindowID>();
		Factory.GetAllRegistedWindowID_Swipe(ref _allSwipeWindowID);
		for (int i = 0; i < _allSwipeWindowID.Count; i++)
		{
			// The counter carries over from the swipe loop, so with 3 swipe windows the first
			// out-game window shows "Register Wnd (4)".
			int windowNumber = ++windowCount;
			LobbyController.Instance.SetPatchMessage(UIWindow_Patch.DoingTxt.Common, string.Format("Register Wnd ({0})", windowNumber));
			yield return AttachToHolder(_allSwipeWindowID[i]);
		}
		List<WindowID> _allOutGameWindowID = new List<WindowID>();
		Factory.GetAllRegistedWindowID_OutGame(ref _allOutGameWindowID);
		for (int j = 0; j < _allOutGameWindowID.Count; j++)
		{
			int windowNumber = ++windowCount;
			LobbyController.Instance.SetPatchMessage(UIWindow_Patch.DoingTxt.Common, string.Format("Register Wnd ({0})", windowNumber));
			yield return AttachToHolder(_allOutGameWindowID[j]);
		}
	}

	public IEnumerator Initialize_AfterAwake_Async()
	{
		int windowCount = 0;
		List<WindowID> _allSwipeWindowID = new List<WindowID>();
		Factory.GetAllRegistedWindowID_Swipe(ref _allSwipeWindowID);
		for (int i = 0; i < _allSwipeWindowID.Count; i++)
		{
			int windowNumber = ++windowCount;
			LobbyController.Instance.SetPatchMessage(UIWindow_Patch.DoingTxt.Common, string.Format("Init Wnd ({0})", windowNumber));
			// The window is read from Factory, not from AllOutGameWindowList, and each window's
			// own async initialization finishes before the next one starts.
			WindowOutGame window = Factory.GetWindow(_allSwipeWindowID[i]) as WindowOutGame;
			yield return window.Initialize_AfterAwake_Async();
		}
		List<WindowID> _allOutGameWindowID = new List<WindowID>();
		Factory.GetAllRegistedWindowID_OutGame(ref _allOutGameWindowID);
		for (int j = 0; j < _allOutGameWindowID.Count; j++)
		{
			int windowNumber = ++windowCount;
			LobbyController.Instance.SetPatchMessage(UIWindow_Patch.DoingTxt.Common, string.Format("Init Wnd ({0})", windowNumber));
			WindowOutGame window = Factory.GetWindow(_allOutGameWindowID[j]) as WindowOutGame;
			yield return window.Initialize_AfterAwake_Async();
		}
	}

	private IEnumerator AttachToHolder(WindowID windowID)
	{
		WindowOutGame _windowOutGame = null;
		// The delegate captures the created window; if the result is not a WindowOutGame, the cast
		// leaves _windowOutGame null and the else branch logs it.
		yield return Factory.CreateWindowAsync(windowID, delegate(WindowBase go)
		{
			_windowOutGame = go as WindowOutGame;
		});
		if (null != _windowOutGame)
		{
			RectTransform rectTransform = _windowOutGame.gameObject.GetComponent<RectTransform>();
			// SetParent keeps the world position by default, so the window moves under Holder
			// without being repositioned.
			rectTransform.SetParent(Holder.transform);
			AllOutGameWindowList.Add(windowID, _windowOutGame);
			// Waits one frame after each successful attach before the coroutine ends.
			yield return null;
		}
		else
		{
			Debug.LogErrorFormat("Empty LobbyWindow. window_id='{0}'", windowID);
		}
	}
}
