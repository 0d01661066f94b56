/*
 * Boots the lobby scene. InitController sets up logging, the game database, the singleton
 * registries and the screen sleep setting, and StartController then plays the title music.
 * IEnumInitialize is a coroutine that builds the lobby's managers and windows one step per frame,
 * and it posts each step's name to the patch screen through SetPatchMessage. Step order matters
 * because later steps fetch instances that earlier steps create, such as LobbyManager before its
 * Init and WindowOutGameManager before LobbyUI.
 */
using UnityEngine;
using System.Collections;

public class LobbyController : ControllerInstance<LobbyController>
{
    /// <summary>
    /// Set in the inspector and passed to ServerIP.SetEditorServerIP during InitController.
    /// </summary>
    [SerializeField]
    private ServerIP.ServiceType ServiceType;

	public bool quick_matching = true;
	
    public bool IsReplayMode = false;
    public int ReplaySkipFrame = 0;
    
    private bool isInitializedIEnum = false;
    
    /// <summary>
    /// Hides the inherited Instance with a typed view of ControllerInstance.baseInstance, and the
    /// explicit cast requires that base instance to be a LobbyController.
    /// </summary>
    public static new LobbyController  Instance
    {
        get
        {
            return (LobbyController)ControllerInstance.baseInstance;
        }
    }

    protected override void InitController()
    {
		UnityEngine.Debug.Log("LobbyController::InitController() Begin");
		FocusHandler.Create();
        ServerIP.SetEditorServerIP(ServiceType);

		#region [ COMMON FRAMEWORK ]
		common.log.initialize(new Core.Logger());
        // GameDB is loaded only while it is not yet initialized, so a second InitController reuses
        // the loaded data instead of loading it again.
        if( ! common.util.singleton<common.GameDB>.instance.initialized )
        {
            common.util.singleton<common.GameDB>.instance.initialize(new GameDB_Loader());
        }		
		#endregion //! COMMON FRAMEWORK.
		
        ComponentSingletons.CreateInstances();

        Singleton.Data.SingletonData.InitSingletons();
        Singleton.Component.SingletonComponent.InitSingletons();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Assigning the property its own current value runs its setter, so whatever the setter
        // does happens once at startup with the saved value.
        GameOption.IsBatterySaveMode = GameOption.IsBatterySaveMode;

        UnityEngine.Debug.Log("LobbyController::InitController() End");
    }

    protected override void StartController()
    {
        Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlayBGM("title", true, 1f);
    }

    protected override void DestroyContoller()
    {
        
    }

    protected override void UpdateController()
    {
        
    }
    
    public IEnumerator IEnumInitialize()
    {
        // The flag is checked and set before the first yield, so a second start, even one made
        // while the first run is still in progress, ends at once without repeating any step.
        if (isInitializedIEnum)
        {
            yield break;
        }
        isInitializedIEnum = true;
        
        UnityEngine.Debug.Log("LobbyController::IEnumInitialize() Begin.");
        // Each yield null lets one frame pass, so the patch screen can redraw the step name set
        // just before it.
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Bundle");
        Singleton.Data.SingletonData<Localization>.Instance.LoadBundleData();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Network");
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.Initialize();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Community");
        Singleton.Component.SingletonComponent<Network.Game.CommunityHandler>.Instance.Initialize();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "TopWindow");
        MostTopWindowRoot.CreateMostTopWindows_ForLobby();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Create Manager");
        LobbyManager.CreateInstance();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Init Manager");
        AbstractGlobalInstance<LobbyManager>.Get().Init();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "RT");
        LobbyRTMgr.CreateInstance();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Dice");
        GameDiceManager.CreateInstance();
        yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Window");
        WindowOutGameManager.CreateInstance();
        yield return null;

        // Yielding the nested enumerator in a Unity coroutine waits until that initialization
        // finishes before LobbyUI is created.
        yield return AbstractGlobalInstance<WindowOutGameManager>.Get().IEnumInitialize();
        yield return null;

        LobbyUI.CreateInstance();
        yield return null;

		common.log.info("---------- Start IEnumInitialize_AfterAwake");
		// Real time since startup is read around the after-awake pass, so its duration in seconds
		// is logged unaffected by Time.timeScale.
		float t0 = Time.realtimeSinceStartup;
		yield return AbstractGlobalInstance<WindowOutGameManager>.Get().IEnumInitialize_AfterAwake();
		common.log.info("---------- End IEnumInitialize_AfterAwake time = {0}", Time.realtimeSinceStartup - t0);
		yield return null;

        SetPatchMessage(UIWindow_Patch.DoingTxt.GAMEINIT, "Init UI Mgr");
        AbstractGlobalInstance<LobbyUI>.Get().InitializeLobbyUI();
        yield return null;

        UnityEngine.Debug.Log("LobbyController::IEnumInitialize() End.");
    }

    public void SetPatchMessage(UIWindow_Patch.DoingTxt dt, string str_param)
    {
        if (AbstractGlobalInstance<PatchUI>.Get() != null)
        {
            AbstractGlobalInstance<PatchUI>.Get().SetDoingMessage(dt, str_param);
        }
    }
}
