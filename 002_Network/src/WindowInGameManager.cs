/*
 * Builds and fronts the in-game window system. CreateInstance makes the _GAME_WINDOW_MANAGER
 * object and, under it, a _WINDOWS_ROOT with its own canvas. That canvas holds three full-screen
 * children: a cache root for the window factory, an in-game holder and a stackable holder.
 * Initialize must run afterwards, because it wires the factory and the two displayers to those
 * children. The public methods then pass window requests to the in-game displayer or to the
 * push/pop stack. They also toggle the game's block info for windows the factory marks.
 */
using UnityEngine;
using RenneRa.Window;
using System.Collections.Generic;
using System;
using Singleton.Data;

public class WindowInGameManager : AbstractGlobalInstance<WindowInGameManager>
{
    // It's Name of Root Window of Window System
    public const string WINDOW_ROOT_NAME = "_WINDOWS_ROOT";

    // It's Root of Window Which are previously created or hidden. Window factory is use this object. 
    public const string WINDOW_CACHE_ROOT = "WINDOW_CACHE_ROOT";

    public const string WINDOW_HODLER = "WINDOW_HOLDER";

    // It's Name of Root Window's Canvas Object. HUDs Root Window has another Root System.
    public const string CANVAS_NAME = "UI_CANVAS";
    public const string CAMERA_NAME = "UI_CAMERA";

    /// <summary>
    /// Created in Initialize and shared by both displayers.
    /// </summary>
    WindowInGameFactory Factory;

    DisplayWindowInGame DisplayerWindow_InGame;
    DisplayWindowStackable DisplayerWindow_Stackable;

    // It's Window which is contained window are displayed on in-game.
    GameObject goHolder_InGame;
    GameObject goHolder_Stackable;

    // It's Window which are cached for displaied or hidden.
    GameObject goFactoryWndCache;

    /// <summary>
    /// Both are set by CreateRootWindow from the canvas it builds; UICamera is that canvas's world
    /// camera.
    /// </summary>
    public Canvas UICanvas { get; private set; }
    public Camera UICamera { get; protected set; }

    /// <summary>검색해야할 escape window들</summary>
    Dictionary<WindowID, bool> _escapeWindowDic = new Dictionary<WindowID, bool>();

    public void Initialize()
    {
        Factory = new WindowInGameFactory();
        // Needs the cache root made by CreateRootWindow, so this runs only after CreateInstance
        // has built the hierarchy.
        Factory.SetWindowCacheRoot(goFactoryWndCache);

        // DisplayWindow Initialize
        DisplayerWindow_InGame = new DisplayWindowInGame(Factory, goHolder_InGame);
        // In-game windows are registered up front; the stackable displayer gets no such step here.
        DisplayerWindow_InGame.RegistAllInGameWindows();

        DisplayerWindow_Stackable = new DisplayWindowStackable(Factory, goHolder_Stackable);
    }

    public WindowBase GetWindow(WindowID WndID)
    {
        WindowBase wnd = Factory.GetWindow(WndID);
        if (null == wnd) {
            string err = string.Format("WindowInGameManager::GetWindow({0}) is null", WndID);
            Debug.LogErrorFormat(err);
            // A missing window is logged and reported but not treated as fatal, so callers still
            // receive null and must check for it.
            ExceptionHandler.Instance.SendLog(err);
        }

        return wnd;
    }

    public void ForceQuitWindows()
    {
        Factory.ForceQuitWindows();
    }

    public void ShowWindowInGame(WindowID WndID, bool isAnimation = true)
    {
        DisplayerWindow_InGame.ShowWindow(WndID, isAnimation);
        if (Factory.IsBlockInfoMaskWindow(WndID))
        {
            // Windows the factory marks as masking block info stop the game UI from showing it
            // while they are open, and HideWindowInGame turns it back on.
            GameUI.Get().SetCanShowBlockInfo(false);
        }
	}

	public void HideWindowInGame(WindowID WndID, bool isAnimation = true)
	{
		DisplayerWindow_InGame.HideWindow(WndID, isAnimation);
        if (Factory.IsBlockInfoMaskWindow(WndID))
        {
            GameUI.Get().SetCanShowBlockInfo(true);
        }
    }

    public void HideAllWindowsInGame()
    {
        DisplayerWindow_InGame.HideAllWindows();
    }

    public void PushWindow(WindowID WndID)
    {
        DisplayerWindow_Stackable.PushWindow(WndID);
    }

    public void PopWindow()
    {
        DisplayerWindow_Stackable.PopWindow();
    }

    public static void CreateInstance()
    {
        // Does nothing when an instance already exists, so the root hierarchy is built only once.
        if (null == Get())
        {
            // create root windows game object
            GameObject goRootWindow = new GameObject("_GAME_WINDOW_MANAGER");
            goRootWindow.transform.position = Vector3.zero;
            goRootWindow.layer = LayerMask.NameToLayer("UI");
            WindowInGameManager WindowManager = goRootWindow.AddComponent<WindowInGameManager>();

            // make window holder & it's Canvas which WindowManager will display windows 
            WindowManager.CreateRootWindow(goRootWindow.transform);
        }
    }

    void CreateRootWindow(Transform transform)
    {
        GameObject goRootWindow = new GameObject(WINDOW_ROOT_NAME);
        // Set at the origin with identity rotation and unit scale before parenting with
        // worldPositionStays false, so these values carry over as local ones.
        goRootWindow.transform.position = Vector3.zero;
        goRootWindow.transform.localRotation = Quaternion.identity;
        goRootWindow.transform.localScale = Vector3.one;
        goRootWindow.transform.SetParent(transform, false);
        goRootWindow.layer = LayerMask.NameToLayer("UI");    

        // Create _WINDOWS_ROOT.UI_CANVAS
        GameObject goCanvas = CanvasMaker.MakeRootCanvas(goRootWindow.transform, 10f, false);
        UICanvas = goCanvas.GetComponent<Canvas>();
        UICamera = UICanvas.worldCamera;

        goCanvas.AddComponent<UIComponent_TooltipHide>();

        // for WindowFactory
        goFactoryWndCache = new GameObject(WINDOW_CACHE_ROOT);
        // Stretch anchors with zero offsets make the cache root fill the canvas; the two holders
        // below use the same layout.
        RectTransform CacheRootTransform = goFactoryWndCache.AddComponent<RectTransform>();
        // SetParent keeps world placement by default, hence the explicit scale reset below.
        CacheRootTransform.SetParent(goCanvas.transform);
        CacheRootTransform.anchorMin = Vector2.zero;
        CacheRootTransform.anchorMax = Vector2.one;
        CacheRootTransform.offsetMin = Vector2.zero;
        CacheRootTransform.offsetMax = Vector2.zero;
        CacheRootTransform.localScale = Vector3.one;
        goFactoryWndCache.layer = LayerMask.NameToLayer("UI");

		// for In-Game holder
		goHolder_InGame = new GameObject("WINDOW_HOLDER_InGame");
		RectTransform HolderRootTransform_InGame = goHolder_InGame.AddComponent<RectTransform>();
		HolderRootTransform_InGame.SetParent(goCanvas.transform);
		HolderRootTransform_InGame.anchorMin = Vector2.zero;
		HolderRootTransform_InGame.anchorMax = Vector2.one;
		HolderRootTransform_InGame.offsetMin = Vector2.zero;
		HolderRootTransform_InGame.offsetMax = Vector2.zero;
		HolderRootTransform_InGame.localScale = Vector3.one;
		goHolder_InGame.layer = LayerMask.NameToLayer("UI");

        // for Stackable holder
        goHolder_Stackable = new GameObject("WINDOW_HOLDER_Stackable");
        RectTransform HolderRootTransform_Stackable = goHolder_Stackable.AddComponent<RectTransform>();
        HolderRootTransform_Stackable.SetParent(goCanvas.transform);
        HolderRootTransform_Stackable.anchorMin = Vector2.zero;
        HolderRootTransform_Stackable.anchorMax = Vector2.one;
        HolderRootTransform_Stackable.offsetMin = Vector2.zero;
        HolderRootTransform_Stackable.offsetMax = Vector2.zero;
        HolderRootTransform_Stackable.localScale = Vector3.one;
        goHolder_Stackable.layer = LayerMask.NameToLayer("UI");

        // Set Parent
        RectTransform transfRoot = goCanvas.GetComponent<RectTransform>();
        transfRoot.SetParent(goRootWindow.transform);
    }
}
