using System.Collections;
using System.Collections.Generic;
using RenneRa.Window;
using UnityEngine;

/// <summary>
/// The lobby's window system: a canvas with a cache root for the factory's windows and a holder
/// for the registered ones, which the displayer shows and hides by id. CreateInstance builds the
/// canvas; IEnumInitialize then makes and registers every lobby window.
/// </summary>
public class WindowOutGameManager : AbstractGlobalInstance<WindowOutGameManager>
{
	public const string WINDOW_ROOT_NAME = "_WINDOWS_ROOT";
	public const string WINDOW_CACHE_ROOT = "WINDOW_CACHE_ROOT";
	public const string WINDOW_HOLDER = "WINDOW_HOLDER_OutGame";

	private WindowOutGameFactory Factory;
	private DisplayWindowOutGame DisplayerWindow_OutGame;

	private GameObject goHolder_OutGame;
	private GameObject goFactoryWndCache;

	public Canvas UICanvas { get; private set; }
	public Camera UICamera { get; protected set; }

	public static void CreateInstance()
	{
		if (null == Get())
		{
			GameObject goRootWindow = new GameObject("_LOBBY_WINDOW_MANAGER");
			goRootWindow.transform.position = Vector3.zero;
			goRootWindow.layer = LayerMask.NameToLayer("UI");
			WindowOutGameManager WindowManager = goRootWindow.AddComponent<WindowOutGameManager>();

			WindowManager.CreateRootWindow(goRootWindow.transform);
		}
	}

	public IEnumerator IEnumInitialize()
	{
		Factory = new WindowOutGameFactory();
		Factory.SetWindowCacheRoot(goFactoryWndCache);

		DisplayerWindow_OutGame = new DisplayWindowOutGame(Factory, goHolder_OutGame);
		yield return DisplayerWindow_OutGame.IEnumRegistAllLobbyWindows();
		List<WindowID> outgame = new List<WindowID>(), swipe = new List<WindowID>();
		Factory.GetAllRegistedWindowID_OutGame(ref outgame);
		Factory.GetAllRegistedWindowID_Swipe(ref swipe);
		Debug.LogFormat("WindowOutGameManager::IEnumInitialize() windows registered = '{0}' swipe = '{1}'", outgame.Count, swipe.Count);
	}

	public IEnumerator IEnumInitialize_AfterAwake()
	{
		yield return DisplayerWindow_OutGame.Initialize_AfterAwake_Async();
	}

	/// <summary>
	/// Null, with an error logged, for a window that is not registered.
	/// </summary>
	public WindowBase GetWindow(WindowID WndID)
	{
		WindowBase wnd = Factory.GetWindow(WndID);
		if (null == wnd)
			Debug.LogErrorFormat("WindowOutGameManager::GetWindow({0}) is null", WndID);

		return wnd;
	}

	public void GetAllRegistedWindowID_Swipe(ref List<WindowID> _list)
	{
		Factory.GetAllRegistedWindowID_Swipe(ref _list);
	}

	public void ShowWindowLobby(WindowID WndID, bool isAnimation = true)
	{
		DisplayerWindow_OutGame.ShowWindow(WndID, isAnimation);
	}

	public void HideWindowLobby(WindowID WndID, bool isAnimation = true)
	{
		DisplayerWindow_OutGame.HideWindow(WndID, isAnimation);
	}

	public bool IsShownWindowLobby(WindowID WndID)
	{
		return DisplayerWindow_OutGame.IsShownWindow(WndID);
	}

	private void CreateRootWindow(Transform transform)
	{
		GameObject goRootWindow = new GameObject(WINDOW_ROOT_NAME);
		goRootWindow.transform.SetParent(transform, false);
		goRootWindow.layer = LayerMask.NameToLayer("UI");

		GameObject goCanvas = CanvasMaker.MakeRootCanvas(goRootWindow.transform, 10f, false);
		UICanvas = goCanvas.GetComponent<Canvas>();
		UICamera = UICanvas.worldCamera;

		goFactoryWndCache = MakeStretched(WINDOW_CACHE_ROOT, goCanvas.transform);
		goHolder_OutGame = MakeStretched(WINDOW_HOLDER, goCanvas.transform);
	}

	/// <summary>
	/// A child that fills its parent, so the windows under it fill the screen.
	/// </summary>
	private static GameObject MakeStretched(string _name, Transform _parent)
	{
		GameObject go = new GameObject(_name);
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.SetParent(_parent);
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.offsetMin = Vector2.zero;
		rect.offsetMax = Vector2.zero;
		rect.localScale = Vector3.one;
		go.layer = LayerMask.NameToLayer("UI");
		return go;
	}
}
