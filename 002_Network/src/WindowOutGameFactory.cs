using System;
using System.Collections;
using System.Collections.Generic;
using RenneRa.Window;
using Singleton.Data;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Makes the lobby windows: each is registered under its WindowID with its class and made from the
/// prefab of the class's name under the cache root, where its Awake sets it up hidden.
/// </summary>
public class WindowOutGameFactory
{
	private static readonly Dictionary<WindowID, Type> _swipeWindows = new Dictionary<WindowID, Type>
	{
	};

	private static readonly Dictionary<WindowID, Type> _outGameWindows = new Dictionary<WindowID, Type>
	{
		{ WindowID.MAIN_WINDOW_LOGIN, typeof(UI_Window_Main_Login) },
	};

	private readonly Dictionary<WindowID, WindowBase> _windows = new Dictionary<WindowID, WindowBase>();
	private GameObject _cacheRoot;

	public void SetWindowCacheRoot(GameObject _root)
	{
		_cacheRoot = _root;
	}

	public void GetAllRegistedWindowID_Swipe(ref List<WindowID> _list)
	{
		_list.AddRange(_swipeWindows.Keys);
	}

	public void GetAllRegistedWindowID_OutGame(ref List<WindowID> _list)
	{
		_list.AddRange(_outGameWindows.Keys);
	}

	public WindowBase GetWindow(WindowID _id)
	{
		WindowBase wnd;
		return _windows.TryGetValue(_id, out wnd) ? wnd : null;
	}

	/// <summary>
	/// Hands null to _done for an id that is not registered. The prefab is loaded a frame before
	/// the window is made, as an asynchronous load would.
	/// </summary>
	public IEnumerator CreateWindowAsync(WindowID _id, Action<WindowBase> _done)
	{
		Type type;
		if (false == _swipeWindows.TryGetValue(_id, out type) && false == _outGameWindows.TryGetValue(_id, out type))
		{
			_done(null);
			yield break;
		}

		GameObject prefab = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, type.Name);
		yield return null;

		GameObject go = Object.Instantiate(prefab, null == _cacheRoot ? null : _cacheRoot.transform) as GameObject;
		WindowBase wnd = go.GetComponent(type) as WindowBase;

		_windows[_id] = wnd;
		_done(wnd);
	}
}
