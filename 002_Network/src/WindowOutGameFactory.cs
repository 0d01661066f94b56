using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;

/// <summary>
/// Makes the lobby windows. Each id is made from its window class on a prefab of the class's name,
/// under the cache root; a made window is kept under its id and handed on. The swipe pages are
/// listed in page order.
/// </summary>
public class WindowOutGameFactory
{
	private static readonly KeyValuePair<WindowID, Type>[] SwipeWindows =
	{
		Pair(WindowID.SWIPE_WINDOW_CHARACTER, typeof(UI_Window_Swipe_Character)),
		Pair(WindowID.SWIPE_WINDOW_CARDDECK, typeof(UI_Window_Swipe_CardDeck)),
		Pair(WindowID.SWIPE_WINDOW_WORLDTOUR, typeof(UI_Window_Swipe_WorldTour)),
		Pair(WindowID.SWIPE_WINDOW_STORE, typeof(UI_Window_Swipe_Store)),
		Pair(WindowID.SWIPE_WINDOW_COMMUNITY, typeof(UI_Window_Swipe_Community)),
	};

	private static readonly KeyValuePair<WindowID, Type>[] OutGameWindows =
	{
		Pair(WindowID.MAIN_WINDOW_LOGIN, typeof(UI_Window_Main_Login)),
		Pair(WindowID.MAIN_WINDOW_CONTROLLER, typeof(UI_Window_Main_Controller)),
		Pair(WindowID.POPUP_WINDOW_MESSAGEBOX, typeof(UI_Window_PopUp_MessageBox)),
	};

	private readonly Dictionary<WindowID, WindowBase> CreatedWindows = new Dictionary<WindowID, WindowBase>();
	private GameObject CacheRoot;

	private static KeyValuePair<WindowID, Type> Pair(WindowID _id, Type _type)
	{
		return new KeyValuePair<WindowID, Type>(_id, _type);
	}

	public void SetWindowCacheRoot(GameObject _root)
	{
		CacheRoot = _root;
	}

	public void GetAllRegistedWindowID_Swipe(ref List<WindowID> _list)
	{
		foreach (KeyValuePair<WindowID, Type> w in SwipeWindows)
			_list.Add(w.Key);
	}

	public void GetAllRegistedWindowID_OutGame(ref List<WindowID> _list)
	{
		foreach (KeyValuePair<WindowID, Type> w in OutGameWindows)
			_list.Add(w.Key);
	}

	/// <summary>
	/// Null for an id not made yet.
	/// </summary>
	public WindowBase GetWindow(WindowID _id)
	{
		WindowBase window;
		CreatedWindows.TryGetValue(_id, out window);
		return window;
	}

	/// <summary>
	/// Hands on null for an id the factory does not know; an id made before is handed on again.
	/// </summary>
	public IEnumerator CreateWindowAsync(WindowID _id, Action<WindowBase> _on_created)
	{
		WindowBase window = GetWindow(_id);
		Type type = FindType(_id);
		if (null == window && null != type)
		{
			GameObject prefab = null;
			yield return UIUtility.CreateWindow_OutGame_Async(type.Name, p => prefab = p);
			GameObject go = UnityEngine.Object.Instantiate(prefab, null == CacheRoot ? null : CacheRoot.transform);
			go.name = type.Name;
			window = go.GetComponent(type) as WindowBase;
			if (null != window)
				CreatedWindows[_id] = window;
		}
		_on_created(window);
	}

	private static Type FindType(WindowID _id)
	{
		foreach (KeyValuePair<WindowID, Type> w in SwipeWindows)
			if (w.Key == _id)
				return w.Value;
		foreach (KeyValuePair<WindowID, Type> w in OutGameWindows)
			if (w.Key == _id)
				return w.Value;
		return null;
	}
}
