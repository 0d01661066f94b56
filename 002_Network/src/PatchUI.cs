/*
 * Owns the patch screen's UI. InitializePatchUI builds a window root with a canvas and
 * instantiates UIWindow_Patch from resources under it. The other methods forward progress, status
 * text and visibility calls to that window. ShowPatchAlarm passes the callback and download size
 * to the alarm popup, creating the popup the first time. SetPatchProgressMessage and
 * SetDoingMessage dereference _WndPatch without a check, so they need the window to exist.
 * SetVisibleProgressBox skips the call when it is missing.
 */
using UnityEngine;

public class PatchUI : AbstractGlobalInstance<PatchUI>
{
	private const string	WINDOW_ROOT_NAME = "_WINDOWS_ROOT";
	private const string	CANVAS_NAME = "UI_CANVAS";
	private const string	CAMERA_NAME = "UI_CAMERA";
	
	/// <summary>
	/// Holds the canvas transform returned by SetupUISystem, not the "_WINDOWS_ROOT" object.
	/// HidePatchUI deactivates this canvas.
	/// </summary>
	public Transform		_RootWindow;
	
    private UIWindow_Patch           _WndPatch;
    private UIWindow_Popup_PatchAlarm _patchAlarm;
    public UIWindow_Patch WndPatch
    {
        get { return _WndPatch; }
    }
	
	void Start()
    {
        SetDoingMessage(UIWindow_Patch.DoingTxt.CHECK_VERSION, string.Empty);
	}
	
	public void InitializePatchUI()
	{
        _RootWindow = SetupUISystem(transform);
		
		MakePatchUI( _RootWindow ); 

	    SetVisibleProgressBox(false);
    }
	
	void MakePatchUI( Transform TrParent )
    {
	    GameObject goRes = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<GameObject>( ResourceMgr.ResType.USE_RESDIR_BEGIN, "UIWindow_Patch");
	    GameObject goNew = GameObject.Instantiate(goRes) as GameObject;
	    goNew.transform.localScale = Vector3.one;
	    goNew.transform.localRotation = Quaternion.identity;
	    // With worldPositionStays false, the scale and rotation set above stay as the local values
	    // under the canvas.
	    goNew.transform.SetParent(TrParent, false);
        _WndPatch = goNew.GetComponent<UIWindow_Patch>();
    }

    public void SetPatchProgressMessage(int cur, int total)
    {
        _WndPatch.SetProgressMsg(cur,total);
    }

    public void SetVisibleProgressBox(bool _is_show)
    {
        if (null != _WndPatch)
        {
            _WndPatch.SetVisibleProgressBox(_is_show);
        }
    }

    public void SetDoingMessage(UIWindow_Patch.DoingTxt DT, string str_param)
    {
        _WndPatch.SetDoingText(DT,str_param);
    }

    public void HidePatchUI()
    {
        _RootWindow.gameObject.SetActive(false);
    }

    public void ShowPatchAlarm(System.Action<bool> _func, float _down_size)
    {
        // The info is set on every call. The popup is only created and activated on the first
        // call; later calls update the info without reactivating it.
        UIWindow_Popup_PatchAlarm.SetInfo(_func,_down_size);

        if (null == _patchAlarm)
        {
            GameObject goRes = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, "UIWindow_PopUp_PatchAlarm");
            GameObject goNew = GameObject.Instantiate(goRes) as GameObject;
            goNew.transform.localScale = Vector3.one;
            goNew.transform.localRotation = Quaternion.identity;
            goNew.transform.SetParent(_RootWindow, false);
            goNew.SetActive(true);
            _patchAlarm = goNew.GetComponent<UIWindow_Popup_PatchAlarm>();
        }
    }

	public static void CreateInstance()
	{
		// The guard checks for a GameUI instance, not a PatchUI. A "_PATCHUI" object is created
		// only when no GameUI exists.
		if( AbstractGlobalInstance<GameUI>.Get() == null )
		{
			var go = new GameObject("_PATCHUI");
			go.transform.position = Vector3.zero;
			go.layer = LayerMask.NameToLayer("UI");
			
			PatchUI pui = go.AddComponent<PatchUI>();
		}
	}
	
    /// <summary>
    /// Returns the canvas made under the new window root, and that canvas becomes the parent for
    /// all patch windows.
    /// </summary>
    private Transform SetupUISystem(Transform transform)
    {
        //윈도우 컨테이너를 생성한다
        GameObject goWindowRoot = new GameObject(WINDOW_ROOT_NAME);
        goWindowRoot.transform.position = Vector3.zero;
        goWindowRoot.transform.localRotation = Quaternion.identity;
        goWindowRoot.transform.localScale = Vector3.one;
        goWindowRoot.transform.SetParent(transform, false);
        
        goWindowRoot.layer = LayerMask.NameToLayer("UI");
        
        // UI Root 캔버스 만들기
        GameObject kGOCanvas = CanvasMaker.MakeRootCanvas(goWindowRoot.transform, 5.0f, false);

        return kGOCanvas.transform;
    }
}
