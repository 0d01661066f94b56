/*
 * Wraps the HSP platform SDK for a Unity game as one persistent MonoBehaviour. It configures and
 * creates the SDK core, then exposes login, account remapping, logout, profile, product info,
 * purchase, item delivery, push settings and terms flows. Each flow is a nested task derived from
 * HSPTask, which blocks overlapping calls with a Begin/End pair and clears itself on logout or
 * restart according to its flags. Callers drive the asynchronous steps through the Wait*
 * coroutines, which start a task and poll its state each frame until the SDK callback arrives.
 * Awake must run before Start so the plugin controller exists and the tasks are registered before
 * the SDK is initialized. Failures become localized popups that quit, restart or only notify.
 */
using UnityEngine;

using common;
using common.db;
using common.db.model;
using common.dto;
using common.dto.log;
using common.dto.web;
using log=common.log;
using common.net;
using common.util;
using common.util.net;
using protocol;
using protocol.Battle;
using protocol.Data;
using protocol.Data.Web;
using protocol.Game;
using protocol.Net;
using protocol.Target;
using protocol.Web;
using Singleton.Data;

using NE.Hsp;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

public class HSPMgr : MonoBehaviour
{
	/// <summary>
	/// Launching zone shared by HSPSetup and HSPUnityPluginController_Awake, so HSPConfiguration
	/// and the plugin are both given the same zone.
	/// </summary>
	private static HSPLaunchingZoneType _launchServerZoen = HSPLaunchingZoneType.REAL_TOAST;
	/// <summary>
	/// Log level applied to HSPConfiguration in HSPSetup.
	/// </summary>
	private static HSPLogLevelType		_hspLogLevelType = HSPLogLevelType.LOW;

	/// <summary>
	/// These are bit values tested with &amp; in HSPTask.HasResetFlag. DontReset (0) never matches
	/// anything, so a task built with it is reset by ResetForLogout or Restart only if its own
	/// override does extra work.
	/// </summary>
	public enum HSPResetFlag
	{
		DontReset		= 0,
		LogoutReset		= 1,
		RestartReset	= 2,
	}
	/// <summary>
	/// OnceCall makes Begin refuse a task once End has recorded a successful result, until a reset
	/// clears that record.
	/// </summary>
	public enum HSPBeginFlag
	{
		None		= 0,
		OnceCall	= 1,
	}
	/// <summary>
	/// The codes are grouped in numbered bands. GetHSPErrorLocalKey picks a localization key by
	/// finding the Begin..End band that holds a code, and LocalzationHSPErrorCode puts the number
	/// into the message. A new code must sit inside its band's Begin and End values to get that
	/// band's key.
	/// </summary>
	public enum HSPErrorCode
	{
		Common_Begin						= 0,
		Common_Invalid_HSP_Core_Instance	= 1,
		Common_End							= 2,

		Init_Begin							= 100,
		Init_Plugin_Controller_Setting		= 101,
		Init_HSP_Configuration_Setting		= 102,
		Init_HSP_Load_Service_Properties	= 103,
		Init_HSP_Create_Instance			= 104,
		Init_End							= 105,

		Login_Begin							= 200,
		Login_IOS_GameCenter_Login			= 201,
		Login_End							= 202,

		Remapping_Begin						= 300,
		Remapping_Already_Platform_Login	= 301,
		Remapping_End						= 302,

		Logout_Begin						= 400,
		Logout_Guest_user					= 401,
		Logout_End							= 402,

		Purchase_Begin						= 1000,
		Purchase_BuyItem					= 1001,
		Purchase_InvalidProductID			= 1002,
		Purchase_End						= 1003,
	}
	/// <summary>
	/// Seconds TaskMyProfile waits for its callback before QuitWaitingTimeout shows the quit box.
	/// </summary>
	private const float WATING_TIME_OUT = 30.0f;
	private const bool USE_PUSH = true;




	
	/// <summary>
	/// The game number and id are copied into both the plugin and the controller in
	/// HSPUnityPluginController_Awake.
	/// </summary>
	public const int	HSPGameNo	= 0;
	public const string	HSPgameId	= "YOUR_HSP_GAME_ID";
	public const string HSP_Integrated_Google_App_ID = "YOUR_GOOGLE_APP_ID";
	public const string	HSP_Integrated_Facebook_App_Name = "RenneRa";
	public const string HSP_Integrated_Facebook_App_ID = "YOUR_FACEBOOK_APP_ID";
	private const LogLevelType _logLevelType = LogLevelType.INFO;
	private const bool		_dontUseSDK			= false;
	private const bool		_useLog				= true;
	/// <summary>
	/// Sentinel for 'no SDK result code'. When LocalzationHSPErrorCode sees it, it leaves off the
	/// '::code' suffix.
	/// </summary>
	public const int		NONE_HSP_RESULT_CODE = -1000;
	
	//==============================================================================
	/**
	 *	member var
	 */
	private bool		_initialized_SDK		= false;


	/// <summary>
	/// Becomes true once Initialize has created the HSP core. HSPCoreInstance and WaitForInitialize
	/// both depend on it.
	/// </summary>
	public bool IsInitialized
	{
		get{ return _initialized_SDK;}
	}







	
	//==============================================================================
	/**
	 *	manager. 
	 */
	private HSPUnityPluginController _controller;
	



	//==============================================================================
	/**
	 *	Tasks.
	 */
	private TaskLoadServiceProperties	_hspLoadProperties	= new TaskLoadServiceProperties();
	private TaskTerms					_hspTerms			= new TaskTerms();
	private TaskLogin					_hspLogin			= new TaskLogin();
	private TaskResume			_hspResume			= new TaskResume();
	private HSPTaskRelogin				_hspRelogin			= new HSPTaskRelogin();
	private TaskLoginRemapping			_hspLoginRemapping	= new TaskLoginRemapping();
	private TaskLogout					_hspLogout			= new TaskLogout();
	private TaskMyProfile				_hspMyProfile		= new TaskMyProfile();
	private TaskProfiles				_hspProfiles		= new TaskProfiles();
	private TaskProductInfos			_hspProductInfos	= new TaskProductInfos();
	private TaskPurchase				_hspPurchase		= new TaskPurchase();
	private TaskItemDelivery			_hspItemDelivery	= new TaskItemDelivery();
	private TaskLocalPush				_hspLocalPush		= new TaskLocalPush();
	private TaskPushSetting				_hspPushSetting		= new TaskPushSetting();

	/// <summary>
	/// InitTasks registers every task here, so Update, ResetForLogout and Restart can pass each
	/// call to all of them in this order.
	/// </summary>
	private List<HSPTask>				_taskList			= new List<HSPTask>();
	
	/// <summary>
	/// Backing field for the lazily created Instance.
	/// </summary>
	private static HSPMgr _instance;

	/// <summary>
	/// The controller's awake hook is assigned before the controller component is added, so the
	/// hook is already in place while the controller wakes. Tasks are registered here, before Start
	/// initializes the SDK.
	/// </summary>
	private void Awake()
	{
		HSPUnityPluginController.awakeNotifyToHSPMgr	= HSPUnityPluginController_Awake;
		// An existing controller found in the scene is reused. Only when none exists is a new
		// child object created for it.
		this.AddComponent<HSPUnityPluginController>(out _controller);
		InitTasks();
	}

	private void Start()
	{
		// A false return means either the SDK was already initialized or core creation failed.
		// Creation failure has already shown the exit box.
		if(Initialize() == false)
		{
		}
	}	

	public void Update()
	{
		// max is read once. Tasks are only added in InitTasks, so the count stays fixed while the
		// loop runs.
		for (int i = 0, max = _taskList.Count; i < max; ++i)
		{
			_taskList[i].Update(Time.deltaTime);
		}
	}

	/// <summary>
	/// Static, so a pause handler can call it without a reference to the manager. On resume (pause
	/// == false) it asks the core to resume with no callback. It does nothing while no core exists.
	/// </summary>
	public static void OnPause(bool pause)
	{
		if (HSPCore.GetInstance() != null && pause == false)
		{
			HSPCore.GetInstance().Resume(null);
		}
	}

	//==============================================================================
	/**
	 *	Task manage methods.
	 */
	private void InitTasks()
	{
		// Clearing first means a second call to InitTasks cannot add duplicates, which would make
		// a task update twice per frame.
		this._taskList.Clear();
		this._taskList.Add(this._hspLoadProperties);
		this._taskList.Add(this._hspTerms);
		this._taskList.Add(this._hspLogin);
		this._taskList.Add(this._hspResume);
		this._taskList.Add(this._hspRelogin);
		this._taskList.Add(this._hspLoginRemapping);
		this._taskList.Add(this._hspLogout);
		this._taskList.Add(this._hspMyProfile);
		this._taskList.Add(this._hspProfiles);
		this._taskList.Add(this._hspProductInfos);
		this._taskList.Add(this._hspPurchase);
		this._taskList.Add(this._hspItemDelivery);
		this._taskList.Add(this._hspLocalPush);
		this._taskList.Add(this._hspPushSetting);
	}

	/// <summary>
	/// Guarded access to the HSP core. If the SDK isn't initialized or the core is missing, it
	/// shows the exit box with Common_Invalid_HSP_Core_Instance and throws, so a caller never
	/// receives a null core. Reading Instance here also creates the manager if it doesn't exist
	/// yet.
	/// </summary>
	public static HSPCore HSPCoreInstance
	{
		get
		{
			if(Instance.IsInitialized == false || HSPCore.GetInstance() == null)
			{
				Msgbox_ExitGame(HSPErrorCode.Common_Invalid_HSP_Core_Instance, HSPMgr.NONE_HSP_RESULT_CODE);
				throw new System.Exception("Invalid HSP Instance.");
			}
			return HSPCore.GetInstance();
		}
	}

	/// <summary>
	/// 인터페이스 대기중 실패
	/// </summary>
	/// <param name="_wait_task">Wait task.</param>
	private void QuitWaitingTimeout(string _wait_task)
	{
		// The quit box shows the localized failure text followed by the task name, e.g. '<text>
		// LoadMyProfile'. A log with the task name and WATING_TIME_OUT is also sent through
		// ExceptionHandler.
		string localstr = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_FAILTOLOGIN_ENDGAME");
		string msg = string.Format("{0} {1}", localstr, _wait_task);
		Helper_Msgbox.Show_Quit(string.Empty, msg);

		string log = string.Format("HSPMyProfile.LoadMyProfile() time out. task = '{0}' seconds = '{1}'", _wait_task, WATING_TIME_OUT);
		ExceptionHandler.Instance.SendLog(log);
	}

	/// <summary>
	/// Runs after a logout completes. Only tasks whose reset flags include LogoutReset, or whose
	/// Logout override does more, change state.
	/// </summary>
	public void ResetForLogout()
	{
		for (int i = 0, max = _taskList.Count; i < max; ++i)
		{
			_taskList[i].Logout();
		}
	}

	/// <summary>
	/// Restarts the task state without recreating the manager.
	/// </summary>
	public void Restart()
	{
		// Coroutines started on this manager, such as the login permission coroutines, are stopped
		// first. This keeps them from reaching a task after it has been reset.
		StopAllCoroutines();
		for (int i = 0, max = _taskList.Count; i < max; ++i)
		{
			_taskList[i].Restart();
		}
	}

	/// <summary>
	/// Compares the lower-cased country code from HSPUtil with 'kr'.
	/// </summary>
	public bool IsKorean()
	{
		return GetCountry().Equals("kr");
	}
	public string GetCountry()
	{
		return HSPUtil.GetCountryCode().ToLower();
	}
	public string GetSystemLanguage()
	{
		return HSPUtil.GetSystemLanguageCode().ToLower();	
	}

	public bool IsLoginHSP()
	{
		return HSPCore.IsLoggedIn;
	}
	/// <summary>
	/// NONE and GUEST both count as not logged in to a platform account, and any other login type
	/// counts as one. This goes through HSPCoreInstance, so it shows the exit box and throws when
	/// the core isn't ready.
	/// </summary>
	public bool IsPlatformLogin()
	{
		HSPCore.HSPLoginType loginType = GetLoginType();
		if(loginType == HSPCore.HSPLoginType.NONE)
			return false;
		return loginType != HSPCore.HSPLoginType.GUEST;
	}

	public static string GetDeviceID()
	{
		return HSPUtil.GetUniqueDeviceID();
	}

	/// <summary>
	/// Logs the formatted device line and returns the same string. WaitLoadServiceProperties calls
	/// it first.
	/// </summary>
	public static string PrintDeviceID()
	{
        string str = string.Format("Device unique id = '{0}'", GetDeviceID());
		Debug.Log(str);
		return str;
	}

	/// <summary>
	/// These three accessors go through HSPCoreInstance, so each one shows the exit box and throws
	/// if the core is unavailable.
	/// </summary>
	public long GetMemberNo()
	{
		return HSPCoreInstance.GetMemberNo();
	}
	public string GetTicket()
	{
		return HSPCoreInstance.GetTicket();
	}
	public HSPCore.HSPLoginType GetLoginType()
	{
		return HSPCoreInstance.GetLoginType();
	}
	
	/// <summary>
	/// Lazy singleton. The first access creates a GameObject named HSPMgr that survives scene
	/// loads, then adds this component, whose Awake runs during AddComponent.
	/// </summary>
	public static HSPMgr Instance
	{
		get
		{
			if( null == _instance )
			{
				// 생성된 Instance가 없는 경우 새로 생성하여 프로시져 실행
				GameObject go = new GameObject();
				go.name = "HSPMgr";
				DontDestroyOnLoad( go );
				
				_instance = go.AddComponent<HSPMgr>();
			}
			
			return _instance;
		}
	}
	/// <summary>
	/// Reads Instance only for its side effect of creating the manager.
	/// </summary>
	public static void CreateInstance()
	{
		HSPMgr tmp = HSPMgr.Instance;
	}

	/// <summary>
	/// Both switches are fixed to true.
	/// </summary>
	public static bool useHSP
	{
		get
		{
			return true;
		}
	}
	public static bool useInapp
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Every log helper adds the '[HSPMgr]' prefix through MakeLogMsg. The arguments are formatted
	/// there, so the string handed to Unity is already complete.
	/// </summary>
	private static void Log(string format, params object[] args)
	{
		Debug.LogFormat(MakeLogMsg(format, args));
	}
	private static void LogWarning(string format, params object[] args)
	{
		Debug.LogWarningFormat(MakeLogMsg(format, args));
	}
	private static void LogError(string format, params object[] args)
	{
		Debug.LogError(MakeLogMsg(format, args));
	}
	/// <summary>
	/// Example: MakeLogMsg("{0} done", "Login") returns "[HSPMgr] Login done".
	/// </summary>
	private static string MakeLogMsg(string _format, params object[] _args)
	{
		return string.Format("[HSPMgr] {0}", string.Format(_format, _args));
	}
	/// <summary>
	/// These code-based overloads build the localized message and pass it to the string overloads
	/// of the same name.
	/// </summary>
	private static void Msgbox_ExitGame(HSPErrorCode _code, int _hsp_result_code = HSPMgr.NONE_HSP_RESULT_CODE)
	{
		Msgbox_ExitGame(string.Empty, LocalzationHSPErrorCode(_code, _hsp_result_code), string.Empty);
	}
	private static void Msgbox_RestartGame(HSPErrorCode _code, int _hsp_result_code = HSPMgr.NONE_HSP_RESULT_CODE)
	{
		Msgbox_RestartGame(string.Empty, LocalzationHSPErrorCode(_code, _hsp_result_code), string.Empty);
	}
	/// <summary>
	/// Only informs the player. The popup has no result callback, so closing it neither quits nor
	/// restarts.
	/// </summary>
	private static void Msgbox_Notify(HSPErrorCode _code, int _hsp_result_code = HSPMgr.NONE_HSP_RESULT_CODE)
	{
		string msg = LocalzationHSPErrorCode(_code, _hsp_result_code);
		LogError(msg);
		
		UICommon_Popup.Show(null, string.Empty, msg, EMessageButtonType.OK, string.Empty, string.Empty);
	}
	/// <summary>
	/// Builds '&lt;localized text&gt; (&lt;enum number&gt;)', plus '::&lt;sdk code&gt;' when an SDK
	/// code is given. Example: Purchase_BuyItem with SDK code 5 gives '&lt;text&gt; (1001)::5'.
	/// With NONE_HSP_RESULT_CODE it gives '&lt;text&gt; (1001)'.
	/// </summary>
	private static string LocalzationHSPErrorCode(HSPErrorCode _code, int _hsp_result_code = HSPMgr.NONE_HSP_RESULT_CODE)
	{
		string hsp_error_key = GetHSPErrorLocalKey(_code);
		string localstr_hsp_error = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(hsp_error_key);
		string hsp_result_code = _hsp_result_code == NONE_HSP_RESULT_CODE ? string.Empty : string.Format("::{0}", _hsp_result_code);
		string msg = string.Format("{0} ({1}){2}", localstr_hsp_error, (int)_code, hsp_result_code);
		return msg;
	}
	/// <summary>
	/// _add_msg is appended on a new line after ':' only when it is non-empty. The popup's callback
	/// quits the game on close.
	/// </summary>
	private static void Msgbox_ExitGame(string _title, string _msg, string _add_msg = "")
	{
		string msg = string.IsNullOrEmpty(_add_msg) ? _msg : string.Format("{0}\n:{1}", _msg, _add_msg);
		LogError(msg);

		UICommon_Popup.Show(
			MsgboxResult_ExitGame,
			_title,
			msg, EMessageButtonType.OK,
			string.Empty,
			string.Empty);
	}
	/// <summary>
	/// Same message building as Msgbox_ExitGame, but closing the popup restarts through LoadTaskMgr
	/// instead of quitting.
	/// </summary>
	private static void Msgbox_RestartGame(string _title, string _msg, string _add_msg = "")
	{
		string msg = string.IsNullOrEmpty(_add_msg) ? _msg : string.Format("{0}\n:{1}", _msg, _add_msg);
		LogError(msg);

		UICommon_Popup.Show(
			MsgboxResult_RestartGame,
			_title,
			msg, EMessageButtonType.OK,
			string.Empty,
			string.Empty);
	}
	/// <summary>
	/// The result flag isn't consulted, so any close of the exit box quits.
	/// </summary>
	static private void MsgboxResult_ExitGame(bool _is_ok)
	{
		LoadTaskMgr.DoQuit();
	}
	static private void MsgboxResult_RestartGame(bool _is_ok)
	{
		LoadTaskMgr.Restart();
	}
	/// <summary>
	/// A code-specific key wins. Otherwise the first band that contains the code picks the key.
	/// Example: Purchase_InvalidProductID (1002) has no detail key and falls in 1000..1003, which
	/// gives HSP_ERROR_PURCHASE. Common codes and anything outside the bands fall back to
	/// HSP_ERROR_COMMON.
	/// </summary>
	private static string GetHSPErrorLocalKey(HSPErrorCode _code)
	{
		string detail_key = GetHSPErrorDetailLocalKey(_code);
		if(string.IsNullOrEmpty(detail_key) == false)
		{
			return detail_key;
		}
		if(IsBetween(_code, HSPErrorCode.Init_Begin, HSPErrorCode.Init_End))
		{
			return "HSP_ERROR_INITIALIZE";
		}
		if(IsBetween(_code, HSPErrorCode.Login_Begin, HSPErrorCode.Login_End))
		{
			return "HSP_ERROR_LOGIN";
		}
		if(IsBetween(_code, HSPErrorCode.Remapping_Begin, HSPErrorCode.Remapping_End))
		{
			return "HSP_ERROR_REMAPPING";
		}
		if(IsBetween(_code, HSPErrorCode.Logout_Begin, HSPErrorCode.Logout_End))
		{
			return "HSP_ERROR_LOGOUT";
		}
		if(IsBetween(_code, HSPErrorCode.Purchase_Begin, HSPErrorCode.Purchase_End))
		{
			return "HSP_ERROR_PURCHASE";
		}
		
		return "HSP_ERROR_COMMON";
	}
	/// <summary>
	/// Only Login_IOS_GameCenter_Login has a detail key. An empty string tells GetHSPErrorLocalKey
	/// to use the band key instead.
	/// </summary>
	private static string GetHSPErrorDetailLocalKey(HSPErrorCode _code)
	{
		switch (_code)
		{
			case HSPErrorCode.Login_IOS_GameCenter_Login:
				return "HSP_ERROR_DETAIL_LOGIN_IOS_GAME_CENTER_LOGIN";
		}
		return string.Empty;
	}
	/// <summary>
	/// Inclusive range test that accepts its bounds in either order. Example: IsBetween(201, 202,
	/// 200) sets min 200 and max 202, then returns true.
	/// </summary>
	public static bool IsBetween(HSPErrorCode _cur, HSPErrorCode _p1, HSPErrorCode _p2)
	{
		HSPErrorCode min = _p1 < _p2 ? _p1 : _p2;
		HSPErrorCode max = _p1 > _p2 ? _p1 : _p2;

		if(min <= _cur && _cur <= max)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks for an existing component of type T anywhere in the scene. Only when none is found
	/// does it create a GameObject named after the type and parent it under this manager. That
	/// object then shares the manager's DontDestroyOnLoad lifetime.
	/// </summary>
	private void AddComponent<T>(out T _instance) where T : Component
	{
		_instance = GameObject.FindObjectOfType<T>();
		if (null == _instance)
		{
			GameObject go = new GameObject();
			go.name = typeof(T).ToString();
			_instance = go.AddComponent<T>();
			_instance.transform.SetParent(transform);
		}
	}

	//==============================================================================
	/**
	 *	SDK 초기화.
	 */
	//
	// 인터페이스 성공을 보장하지 않음.
	//
	private bool Initialize()
	{
		// A second call returns false without doing anything, so it can't create a second core.
		// Configuration comes before HSPCore.CreateInstance, so the log level and zone are in
		// place when the core is created.
		if(this._initialized_SDK == true)
		{
			return false;
		}
	
		Log("HSPConfiguration");
		HSPSetup();
		Log("HSPConfiguration Success");
		
		Log("CreateInstance()");
		// On failure the exit box is shown and _initialized_SDK stays false. WaitForInitialize
		// then keeps waiting until the box quits the game.
		if (false == HSPCore.CreateInstance((string)null))
		{
			Msgbox_ExitGame(HSPErrorCode.Init_HSP_Create_Instance, HSPMgr.NONE_HSP_RESULT_CODE);
			return false;
		}
		
		this._initialized_SDK = true;
		Log("CreateInstance() success");
		return true;
	}
	
	//
	//	HSPConfiguration
	//	
	private void HSPSetup()
	{
		// An exception here is reported three ways: the exit box, a remote log through
		// ExceptionHandler and a local error log. Initialize still goes on to create the core
		// afterwards.
		try{
			HSPConfiguration.LogLevel		= _hspLogLevelType;
			HSPConfiguration.LaunchingZone	= _launchServerZoen;
		}catch(System.Exception e){
			Msgbox_ExitGame(HSPErrorCode.Init_HSP_Configuration_Setting, HSPMgr.NONE_HSP_RESULT_CODE);
			
			ExceptionHandler.Instance.SendLog(string.Format("HSP initialize error. err={0}", e));

			LogError("{0}", e);
		}
	}

	/// <summary>
	/// Static hook for the plugin controller's Awake. Each setting is written to both the static
	/// HSPUnityPlugin field and the controller instance, so the two hold the same values. The game
	/// version is read from AppInfo at runtime.
	/// </summary>
	static public void HSPUnityPluginController_Awake()
	{
		HSPUnityPluginController controller = HSPUnityPluginController.Instance;
		// gameid;
		HSPUnityPlugin.GameNo		= controller.gameNo		= HSPGameNo;
		HSPUnityPlugin.GameId		= controller.gameId		= HSPgameId;
		HSPUnityPlugin.GameVersion	= controller.gameVersion= AppInfo.RunTime.curGameVersion;
		// LaunchingZone;
		HSPUnityPlugin.ServiceZone	= controller.serviceZone = _launchServerZoen;
		// HSPInitParam
		HSPUnityPlugin.LogLevel = controller.logLevel		= LogLevelType.INFO;
		HSPUnityPlugin.AndroidMarket = controller.androidMarket = HSPAndroidMarkets.NONE;
		HSPUnityPlugin.IOSMarket = controller.iosMarket		= HSPIOSMarkets.NONE;
		HSPUnityPlugin.UseUiForVersionCheck		= controller.useUiForVersionCheck		= true;
		HSPUnityPlugin.UseUiForWelcomeMessage	= controller.useUiForWelcomeMessage		= true;
		HSPUnityPlugin.UseUiForMaintenance		= controller.useUiForMaintenance		= true;
	}

    ////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// 코루틴 함수.
    ////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 초기화를 대기함.
    /// </summary>
    /// <returns></returns>
    public IEnumerator WaitForInitialize()
	{
		// Polls once per frame. It never finishes if core creation failed.
		while (_initialized_SDK == false)
		{
			yield return null;
		}
	}

	//==============================================================================
	/**
	 *	restore process for consume.
	 */
	public void Restore()
	{
		// Does nothing when not logged in. Otherwise it asks the item-delivery task for pending
		// items, and that task's Begin ignores the request while an earlier one is in flight.
		if(IsLoginHSP() == false)
		{
			return;
		}
		_hspItemDelivery.RequestItem();
	}

	//==============================================================================
	/**
	 *	HSPLoadServiceProperties
	 */
	public IEnumerator WaitLoadServiceProperties()
	{
		// Returns at once when the properties are already loaded. Otherwise it starts the load and
		// polls until the callback marks them loaded. On a failed load the flag stays false and
		// the exit box takes over.
		PrintDeviceID();
		if (_hspLoadProperties.isLoadedProperties == true)
		{
			yield break;
		}
		
		_hspLoadProperties.LoadServiceProperties();
		while (_hspLoadProperties.isLoadedProperties == false)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Static entry that sends a push message through the local push task.
	/// </summary>
	public static void LocalPushMsg(string _msg)
	{
		Instance._hspLocalPush.Push(_msg);
	}

	//==============================================================================
	/**
	 *	login.
	 */
	public IEnumerator WaitLogin()
	{
		// Tries an automatic login with the saved provider. With none saved, it shows the login
		// box so the player can pick GoogleLogin, FacebookLogin or GuestLogin.
		Log("HSPLogin::Login()");
		if(_hspLogin.LoginAuto() == false)
		{
			AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleLoginBox(true);
		}

		// Waits until the core reports a login and the login task has no call in flight, so a
		// login still being finished isn't treated as done.
		while (IsLoginHSP() == false || _hspLogin.isProcessing == true)
		{
			yield return null;
		}
	}
	public void GoogleLogin()
	{
		_hspLogin.Login(HSPCore.HSPOAuthProviderType.GOOGLE);
	}
	
	public void GameCenterLogin()
	{
	}

	public void FacebookLogin()
	{
		_hspLogin.Login(HSPCore.HSPOAuthProviderType.FACEBOOK);
	}
	
	public void GuestLogin()
	{
		_hspLogin.Login(HSPCore.HSPOAuthProviderType.GUEST);
	}

	//==============================================================================
	/**
	 *	mapping.
	 */
	public void SetLoginTypeFromRemapped(HSPCore.HSPOAuthProviderType _login_type)
	{
		// Saves the provider as the last login type, so the next LoginAuto uses the remapped
		// account.
		_hspLogin.SetLoginTypeFromRemapping(_login_type);
	}
	/// <summary>
	/// The first mapping attempt passes overwrite false. The result is false when the task couldn't
	/// begin or the player is already on a platform account.
	/// </summary>
	public bool RequestGoogleMapping()
	{
		return _hspLoginRemapping.RemappingLogin(HSPCore.HSPMappingType.GOOGLE, false);
	}
	public bool RequestGameCenterMapping()
	{
		return false;
	}
	public bool RequestFacebookMapping()
	{
		return _hspLoginRemapping.RemappingLogin(HSPCore.HSPMappingType.FACEBOOK, false);
	}
	/// <summary>
	/// Both user choices act only while RemapLoginUtil holds an active remap.
	/// </summary>
	public bool UserSelect_CurrentData()
	{
		if (RemapLoginUtil.remapInfo.activated == false)
		{
			return false;
		}
		return _hspLoginRemapping.SelectCurrentData();

	}
	public bool UserSelect_PreviewData()
	{
		if (RemapLoginUtil.remapInfo.activated == false)
		{
			return false;
		}
		return _hspLoginRemapping.SelectPreviewData();
	}
	/// <summary>
	/// Drops the pending remap state without another SDK call.
	/// </summary>
	public void CancelRemapping()
	{
		RemapLoginUtil.Clear();
	}

	/// <summary>
	/// Platform accounts log out through the logout task. A guest is shown the option window's
	/// guest-to-platform box instead.
	/// </summary>
	public static void Logout()
	{
		if(Instance.IsPlatformLogin())
		{
			Instance._hspLogout.Logout();
		}
		else
		{
			UI_PopupWindow_Option.SetVisibleGuestToPlatformBox(true);
		}
	}

	//==============================================================================
	/**
	 *	HSPMyProfile
	 */
	public IEnumerator WaitMyProfile()
	{
		// Starts the profile load and waits while the task is busy. If Begin refuses (OnceCall
		// after a success), isProcessing is already false and the wait ends at once. A call that
		// never returns is caught by the timeout in TaskMyProfile.Update.
		_hspMyProfile.MyProfileLoad();
		while (_hspMyProfile.isProcessing)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Skips when already loaded. The flag is also set by a failed load, so this wait ends on
	/// failure too.
	/// </summary>
	public IEnumerator WaitProductInfo()
	{
		if (_hspProductInfos.loadedProductInfo == true)
		{
			yield break;
		}

		_hspProductInfos.LoadProductInfo();
		while (_hspProductInfos.loadedProductInfo == false)
		{
			yield return null;
		}
	}

	//==============================================================================
	/**
	 *	TaskPurchase
	 */
	public bool Purchase(string _belling_code)
	{
		// Returns false when not logged in or when the purchase task refuses. True only means the
		// request reached the SDK.
		if(IsLoginHSP() == false)
		{
			return false;
		}
		return _hspPurchase.Purchase(_belling_code);
	}







	//==============================================================================
	/**
	 *	TaskPushSetting.
	 */
	public void InitPushNotification()
	{
		// Sends the saved options to the SDK, the general push switch first, then ad and night. If
		// the first request is still in flight, TaskPushSetting queues the second and sends it
		// after the first callback.
		Instance._hspPushSetting.SetPush(GameOption.PushNotify);
		Instance._hspPushSetting.SetAdPush(GameOption.PushAdNotify, GameOption.PushNightNotify);
	}
	public static void SetPushNotification(bool _is_use)
	{
		if(Instance._hspPushSetting.SetPush(_is_use))
		{

		}
	}
	/// <summary>
	/// Changes only the ad flag and takes the night flag from GameOption, because SetAdPush always
	/// sends both together.
	/// </summary>
	public static void SetAdPushNotification(bool _ad)
	{
		if (Instance._hspPushSetting.SetAdPush(_ad, GameOption.PushNightNotify))
		{

		}
	}
	/// <summary>
	/// Changes only the night flag and keeps the ad flag from GameOption.
	/// </summary>
	public static void SetNightPushNotification(bool _night)
	{
		if (Instance._hspPushSetting.SetAdPush(GameOption.PushAdNotify, _night))
		{

		}
	}

	//==============================================================================
	/**
	 *	HSPTaskRelogin.
	 */
	public void Relogin()
	{
		// Acts only while logged in. It runs the logout-then-login chain in HSPTaskRelogin.
		if(IsLoginHSP() == false)
		{
			return;
		}
		_hspRelogin.Relogin();
	}

	//==============================================================================
	/**
	 *	UserTerms
	 */
	public IEnumerator WaitAgreeTerms()
	{
		// Agreement is stored in PlayerPrefs, so a device that has already agreed skips the box.
		// Otherwise it shows the terms box and polls until the UI calls AgreeTerms.
		if (_hspTerms.IsAgreeTerms == true)
		{
			yield break;
		}

		_hspTerms.ShowTerms();
		while (_hspTerms.IsAgreeTerms == false)
		{
			yield return null;
		}		
	}
	/// <summary>
	/// Chooses the Korean-language page when the current localization is Korean, and the other page
	/// otherwise. The page opens in the SDK web view through the terms task.
	/// </summary>
	public static void ShowTermsOfService()
	{
		string title = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_INIT_TERMS_TITLE");
		string url = "http://www.gamestudio.example/service/etc/en/term_of_service.asp";
		if(Singleton.Data.SingletonData<Localization>.Instance.IsKoreanLanguage)
		{
			url = "http://www.gamestudio.example/service/etc/term_of_service.asp";
		}
		
		Instance._hspTerms.LaunchWebView(title, url);
	}
	public static void ShowPrivacyAgreement()
	{
		string title = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_INIT_PRIVACY_TITLE");
		string url = "http://www.gamestudio.example/service/etc/en/privacy_policy.asp";
		if(Singleton.Data.SingletonData<Localization>.Instance.IsKoreanLanguage)
		{
			url = "http://www.gamestudio.example/service/etc/privacy_policy.asp";
		}
		
		Instance._hspTerms.LaunchWebView(title, url);
	}
	/// <summary>
	/// Hides the terms box and records agreement, which lets WaitAgreeTerms finish on its next
	/// frame.
	/// </summary>
	public static void AgreeTerms()
	{
		// View꺼줌
		AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleTermsBox(false);
		
		// 진행하여라
		Instance._hspTerms.OnAgreeTerms();
	}

	//==============================================================================
	/**
	 *	HSPInquiry_Funcs.
	 */
	public static void ShowInquiry()
	{
		// The FAQ address is built from the country code of the current language, then opened in
		// the web view.
		string title = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_INQUIRY_TITLE");
		string country = Singleton.Data.SingletonData<Localization>.Instance.ContryCodeByCurrentLanguage;
		string url = string.Format("http://toastchannel.cloud.toast.com/RenneRa/{0}/faq/list", country);
		Instance._hspTerms.LaunchWebView(title, url);
	}











	//==============================================================================
	/**
	 *	Task Refactroing.
	 */
	protected class HSPTask
	{
		/// <summary>
		/// Base of every SDK task. isProcessing marks a call in flight between Begin and End or
		/// CancelBegin. _hasSuccessCallback records that End saw a success, which a OnceCall task
		/// uses to refuse later Begins. The reset flags decide whether Logout or Restart clears
		/// both.
		/// </summary>
		private HSPBeginFlag		_beginFlag;
		private HSPResetFlag		_resetFlag;
		private bool				_hasSuccessCallback;
	
		/// <summary>
		/// Reset is private and not virtual, so the constructor clears only the base state.
		/// </summary>
		public HSPTask(HSPBeginFlag _begin_flag, HSPResetFlag _reset_flag)
		{
			_beginFlag	= _begin_flag;
			_resetFlag	= _reset_flag;
			Reset();
		}
		/// <summary>
		/// Example: with _resetFlag RestartReset (2), HasResetFlag(LogoutReset) computes 2 &amp; 1
		/// = 0, which is false. HasResetFlag(RestartReset) computes 2 &amp; 2 = 2, which is true.
		/// </summary>
		protected bool HasBeginFlag(HSPBeginFlag _flag) { return 0 != (_beginFlag & _flag); }
		protected bool HasResetFlag(HSPResetFlag _flag) { return 0 != (_resetFlag & _flag); }
		/// <summary>
		/// Only Begin, End, CancelBegin and Reset set this. The Wait* coroutines poll it.
		/// </summary>
		public bool isProcessing { get; private set; }
		public virtual void Logout()
		{
			if(HasResetFlag(HSPResetFlag.LogoutReset))
			{
				Reset();
			}
		}
		public virtual void Restart()
		{
			if(HasResetFlag(HSPResetFlag.RestartReset))
			{
				Reset();
			}
		}
		private void Reset()
		{
			this.isProcessing = false;
			this._hasSuccessCallback = false;
		}
		/// <summary>
		/// HSPMgr.Update calls this every frame. TaskMyProfile is the only override here.
		/// </summary>
		public virtual void Update(float _delta_time)
		{

		}
		
		/// <summary>
		/// Refuses when a call is already in flight, or when a OnceCall task has already succeeded,
		/// and logs the reason. Otherwise it marks the task busy. Every successful Begin needs a
		/// matching End or CancelBegin, or the task stays busy and later calls are refused.
		/// </summary>
		protected bool Begin()
		{
			if(isProcessing)
			{
				TaskLogError("Begin", "already processing", this);
				return false;
			}
			HSPBeginFlag exclude = CheckBeginFlag();
			if(exclude != HSPBeginFlag.None)
			{
				// Placeholder {1} selects exclude, because argument {0} is the task itself.
				TaskLogError("Begin", "excluded flag. => {1}", this, exclude);
				return false;
			}
			isProcessing = true;
			TaskLog("Begin", string.Empty);
			return true;
		}
		private HSPBeginFlag CheckBeginFlag()
		{
			if(HasBeginFlag(HSPBeginFlag.OnceCall))
			{
				if (this._hasSuccessCallback == true)
				{
					return HSPBeginFlag.OnceCall;
				}
			}
			return HSPBeginFlag.None;
		}
		/// <summary>
		/// Clears the busy state without recording success. Paths that stop before an SDK callback,
		/// or that have none, use it.
		/// </summary>
		protected void CancelBegin()
		{
			TaskLog("CancelBegin", string.Empty);
			this.isProcessing = false;
		}
		/// <summary>
		/// Clears the busy state first, even for a null result, so a failed callback can't leave
		/// the task blocked. Returns whether the result succeeded. A success is what arms the
		/// OnceCall refusal.
		/// </summary>
		protected bool End(HSPResult _result)
		{
			this.isProcessing = false;
			if(_result == null)
			{
				TaskLogError("End", "result is null.");
				return false;
			}

			TaskLog("End", "result = '{0}'", _result.IsSuccess());
			
			if (_result.IsSuccess())
			{
				this._hasSuccessCallback = true;
			}
			else
			{
				TaskLogError("End", "Error code : {0}, detail : {1}, msg : {2}", 
					_result.GetCode(), 
					_result.GetDetailCode(),
					_result.GetMessage()
					);
			}

			return _result.IsSuccess();
		}

		/// <summary>
		/// Messages take the shape '[HSPMgr] &lt;task type&gt;::&lt;func&gt;() &lt;text&gt;'. An
		/// empty format leaves only the prefix part.
		/// </summary>
		protected void TaskLog(string _func_name, string _format, params object[] _args)
		{
            string msg = string.IsNullOrEmpty(_format) ? string.Empty : string.Format(_format, _args);
            Debug.Log(MakeLogMsg("{0}::{1}() {2}", this, _func_name, msg));
		}
		protected void TaskLogError(string _func_name, string _format, params object[] _args)
		{
			string msg = string.IsNullOrEmpty(_format) ? string.Empty : string.Format(_format, _args);
			Debug.LogError(MakeLogMsg("{0}::{1}() {2}", this, _func_name, msg));
		}
	}

	/// <summary>
	/// Fetches the items the SDK holds for delivery and forwards them to the game server. It isn't
	/// OnceCall, so it can be requested again after each callback, and only Restart resets it.
	/// </summary>
	private class TaskItemDelivery : HSPMgr.HSPTask, HSPItemDelivery.HSPRequestItemDeliveryCB
	{
		private StringBuilder _refBuilder = new StringBuilder();
		public TaskItemDelivery() : base(HSPBeginFlag.None, HSPResetFlag.RestartReset)
		{
		}

		public void RequestItem()
		{
			if (Begin() == false)
			{
				return;
			}

			TaskLog("RequestItem", string.Empty);
			HSPItemDelivery.RequestItemDelivery(this);
		}
		/// <summary>
		/// End runs first, so the task is free again whatever follows.
		/// </summary>
		public void OnRequestItemDelivery(HSPResult result, long transactionId, List<HSPItemDelivery.HSPItemInfo> itemInfoList, string receipt)
		{
			if (End(result) == false)
			{
				return;
			}

			// A missing receipt, a null list or an empty list each stop here, so no delivery
			// without items reaches the game server.
			if (string.IsNullOrEmpty(receipt))
			{
				Debug.LogError("Ivalid receipt");
				return;
			}
			if (itemInfoList == null)
			{
				Debug.LogError("Ivalid item info.");
				return;
			}

			if (itemInfoList.Count <= 0)
			{
				Debug.LogError("Empty delivery items");
				return;
			}

			// The builder is reused across callbacks. Clearing it keeps the previous delivery out
			// of this log.
			this._refBuilder.Remove(0, this._refBuilder.Length);
			Debug.LogFormat("receipt is empty : {0}. length : {1}", string.IsNullOrEmpty(receipt), receipt.Length);

			// Copies the transaction id, the receipt and each item's fields into the server DTO,
			// and repeats them in the log text.
			common.dto.web.item_delivery itemDelivery = new common.dto.web.item_delivery();
			itemDelivery.receipt = receipt;
			itemDelivery.transaction_id = transactionId;

			this._refBuilder.AppendFormat("transactionId : {0}\n", transactionId);
			this._refBuilder.AppendFormat("receipt : {0}\n", receipt);

			foreach (var item_info in itemInfoList)
			{
				common.dto.web.item_info info = new common.dto.web.item_info();
				info.item_id = item_info.GetItemId();
				info.item_sequence = item_info.GetItemSequence();
				info.item_quantity = item_info.GetQuantity();
				info.store_id = item_info.GetStoreId();
				info.item_sent_member_no = item_info.GetSentMemberNo();

				itemDelivery.item_infos.Add(info);

				this._refBuilder.Append("---------------------------------------------\n");
				this._refBuilder.AppendFormat("item id : {0}\n", info.item_id);
				this._refBuilder.AppendFormat("item sequence : {0}\n", info.item_sequence);
				this._refBuilder.AppendFormat("quantity : {0}\n", info.item_quantity);
				this._refBuilder.AppendFormat("store id : {0}\n", info.store_id);
				this._refBuilder.AppendFormat("sent member no : {0}\n", info.item_sent_member_no);
			}
			TaskLog("OnRequestItemDelivery", "{0}", this._refBuilder.ToString());
			PurchaseUtil.ReqGameServer_ItemDelivery(itemDelivery);
		}
	}

	/// <summary>
	/// Loads the SDK service properties once per run. OnceCall blocks a second Begin after a
	/// success, and DontReset keeps that through logout and restart.
	/// </summary>
	private class TaskLoadServiceProperties : HSPMgr.HSPTask, HSPServiceProperties.HSPLoadServicePropertiesCB
	{
		private bool _loaded_service_properties;
		
		public TaskLoadServiceProperties() : base(HSPBeginFlag.OnceCall, HSPResetFlag.DontReset)
		{
		}

		public bool isLoadedProperties { get { return _loaded_service_properties; } }
		
		public void LoadServiceProperties()
		{
			if (Begin() == false)
			{
				return;
			}
			if (_loaded_service_properties == true)
			{
				return;
			}

			// IsAbleState only logs the launching state. The load result arrives in
			// OnServicePropertiesLoad.
			HSPServiceProperties properties = HSPCore.GetInstance().GetServiceProperties();
			IsAbleState(properties.GetLaunchingState());
			properties.LoadServiceProperties(this);
		}

		/// <summary>
		/// Success sets the flag that WaitLoadServiceProperties polls. Failure shows the exit box
		/// and leaves the flag false.
		/// </summary>
		public void OnServicePropertiesLoad(HSPResult result)
		{
			if (End(result))
			{
				_loaded_service_properties = true;
			}
			else
			{
				HSPMgr.Msgbox_ExitGame(HSPErrorCode.Init_HSP_Load_Service_Properties, HSPMgr.NONE_HSP_RESULT_CODE);
			}
		}
		
		/// <summary>
		/// Writes one log line for each launching state. ACCESS_DENIED and any state not listed
		/// share the last message.
		/// </summary>
		private bool IsAbleState(HSPServiceProperties.HSPLaunchingState _hsp_launging_state)
		{
			switch (_hsp_launging_state) 
			{
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_OK:
					UnityEngine.Debug.Log("HSPLaunchingState : OK");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_GAME_INFO_FAIL:
					UnityEngine.Debug.Log("HSPLaunchingState : 등록되지 않은 게임입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_CLIENT_VERSION_FAIL:
					UnityEngine.Debug.Log("HSPLaunchingState : 필수 업그레이드해야 하는 최신 버전의 게임이 발견되었습니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_CLIENT_LATESET_VERSION_EXIST:
					UnityEngine.Debug.Log("HSPLaunchingState : 권장 업그레이드해야 하는 최신 버전의 게임이 발견되었습니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_HANGAME_INSPECTION:
					UnityEngine.Debug.Log("HSPLaunchingState : 한게임 점검 중입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_GAME_INSPECTION:
					UnityEngine.Debug.Log("HSPLaunchingState : 게임 점검 중입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_PLATFORM_INSPECTION:
					UnityEngine.Debug.Log("HSPLaunchingState : 플랫폼 점검 중입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_RESOURCE_UPDATE_FAIL:
					UnityEngine.Debug.Log("HSPLaunchingState : 리소스 업데이트에 실패했습니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_BLOCKED_DEVICE:
					UnityEngine.Debug.Log("HSPLaunchingState : 차단된 기기입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_NOT_USABLE_DEVICE:
					UnityEngine.Debug.Log("HSPLaunchingState : 사용할 수 없는 기기입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_SERVICE_CLOSED:
					UnityEngine.Debug.Log("HSPLaunchingState : 서비스가 종료되었습니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_INTERNAL_ERROR:
					UnityEngine.Debug.Log("HSPLaunchingState : 내부 오류 입니다.");
					break;
				case HSPServiceProperties.HSPLaunchingState.HSP_LAUNCHINGSTATE_ACCESS_DENIED:
				default:
					UnityEngine.Debug.Log("HSPLaunchingState : 서버와의 연결에 실패했습니다.");
					break;
			}
			return true;
		}
	}
	
	/// <summary>
	/// Sends a push message to the current member's own number. Empty messages are dropped before
	/// Begin, so they never mark the task busy. While a send is in flight, further messages are
	/// refused rather than queued.
	/// </summary>
	private class TaskLocalPush : HSPMgr.HSPTask, HSPMessage.HSPSendPushNotificationCB
	{
		public TaskLocalPush() : base(HSPBeginFlag.None, HSPResetFlag.RestartReset)
		{

		}

		public void Push(string _msg)
		{
			if(string.IsNullOrEmpty(_msg))
			{
				return;
			}
			if(Begin() == false)
			{
				return;
			}
			long memberNo = HSPMgr.Instance.GetMemberNo();
			HSPMessage.SendPushNotification(memberNo, _msg, null, this);
		}
		public void OnPushNotificationSend(HSPResult result)
		{
			End(result);
		}
	}

	/// <summary>
	/// Logs in with a chosen provider and stores the provider in PlayerPrefs under 'LoginType', so
	/// later runs can log in automatically. OnceCall blocks a second login after a success until
	/// Restart resets the task.
	/// </summary>
	private class TaskLogin : HSPMgr.HSPTask, HSPCore.HSPLoginCB
	{
		const string KEY_SAVE_LOGIN_TYPE = "LoginType";
		public TaskLogin() : base(HSPBeginFlag.OnceCall, HSPResetFlag.RestartReset)
		{

		}
		/// <summary>
		/// base.Logout doesn't reset this task, because it only has RestartReset. Clearing the
		/// saved type makes the next WaitLogin show the login box instead of logging in
		/// automatically.
		/// </summary>
		public override void Logout()
		{
			base.Logout();
			LoadLoginType = string.Empty;
		}
		/// <summary>
		/// Returns true when a saved type exists and a login was attempted. Begin may still refuse
		/// that attempt.
		/// </summary>
		public bool LoginAuto()
		{
			string lastLoginType = LoadLoginType;
			if(string.IsNullOrEmpty(lastLoginType))
			{
				return false;
			}
			else
			{
				HSPCore.HSPOAuthProviderType hspLoginType = GetProviderType();
				Login(hspLoginType);
				return true;
			}
		}
		/// <summary>
		/// When Begin refuses, the login box is shown again so the player still has a way to log
		/// in.
		/// </summary>
		public void Login(HSPCore.HSPOAuthProviderType _idp_type)
		{
			if(Begin() == false)
			{
				AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleLoginBox(true);
				return;
			}

			TaskLog("Login", "providerType – {0}", _idp_type);
			// Runs as a coroutine on the manager so the Google permission request can finish
			// first. StopAllCoroutines in Restart cancels it.
			HSPMgr.Instance.StartCoroutine(InumLogin(_idp_type));
		}
		/// <summary>
		/// A Google login needs the account permission. Without it, the busy state is cancelled,
		/// the login box returns and no SDK login is made.
		/// </summary>
		private IEnumerator InumLogin(HSPCore.HSPOAuthProviderType _idp_type)
		{
			if(_idp_type == HSPCore.HSPOAuthProviderType.GOOGLE)
			{
				yield return Singleton.Component.SingletonComponent<AndroidPermissionMgr>.Instance.IENumRequestPermission(EPermission.GET_ACCOUNTS);
				if (Singleton.Component.SingletonComponent<AndroidPermissionMgr>.Instance.HasPermission(EPermission.GET_ACCOUNTS) == false)
				{
					CancelBegin();
					AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleLoginBox(true);
					yield break;
				}
			}

			HSPCoreInstance.Login(_idp_type, this);
			yield return null;
		}
		/// <summary>
		/// On success, the provider is saved for auto-login, the login box is hidden and the member
		/// number is passed to PolAppGuard.Login. Failures are handled by result code below.
		/// </summary>
		public void OnLogin(HSPResult result, bool isPlayable)
		{
			if(End(result))
			{
				// Stores the enum name of the login type the core reports. GetProviderType later
				// matches that name against GOOGLE, FACEBOOK and GUEST.
				LoadLoginType = HSPCoreInstance.GetLoginType().ToString();
				TaskLog("OnLogin", "LoginType : {0} MemberNo : {1}", LoadLoginType, HSPCoreInstance.GetMemberNo());
				AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleLoginBox(false);
				PolAppGuard.Login(HSPCoreInstance.GetMemberNo().ToString());
			}
			else
			{
				string error = string.Format("HSP Login Fail. errCode = '{0}'", result.GetCode());
				// Code 16389 with detail 1001, 1002 or 1003 shows the exit box keyed for
				// Login_IOS_GameCenter_Login. Other details of that code reopen the login box.
				// Every other code, network and connection errors included, is logged remotely and
				// shown in a quit box.
				if(result.GetCode() == 16389)
				{
					switch (result.GetDetailCode())
					{
					case 1001:
					case 1002:
					case 1003:
						Msgbox_ExitGame(HSPErrorCode.Login_IOS_GameCenter_Login, NONE_HSP_RESULT_CODE);
						break;
					default :
						AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleLoginBox(true);
						break;
					}
				}
				else if(result.GetCode() == (int)HSP_RESULT_CODE.SERVER_NETWORK_ERROR
					|| result.GetCode() == (int)HSP_RESULT_CODE.SERVER_CONNECTION_FAILED)
				{
					ExceptionHandler.Instance.SendLog(error);
					LoginFailToExitGame(result.GetCode());
				}
				else
				{
					ExceptionHandler.Instance.SendLog(error);
					LoginFailToExitGame(result.GetCode());
				}	
			}
		}

		/// <summary>
		/// Example: localized text 'X' and code 7 give 'X(7)'.
		/// </summary>
		private void LoginFailToExitGame(int _error_code)
		{
			string localstr = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_FAILTOLOGIN");
			string msg = string.Format("{0}({1})", localstr, _error_code);
			Helper_Msgbox.Show_Quit(string.Empty, msg);
		}

		/// <summary>
		/// Reads and writes PlayerPrefs directly. A missing key reads as an empty string, which
		/// LoginAuto treats as no saved login.
		/// </summary>
		private string LoadLoginType 
		{ 
			get { return PlayerPrefs.GetString(KEY_SAVE_LOGIN_TYPE); }
			set { PlayerPrefs.SetString(KEY_SAVE_LOGIN_TYPE, value); }
		}

		public void SetLoginTypeFromRemapping(HSPCore.HSPOAuthProviderType _login_type)
		{
			LoadLoginType = _login_type.ToString();
		}

		/// <summary>
		/// Maps the saved name back to a provider. Empty names and any name other than the three
		/// listed fall back to GUEST. Example: 'FACEBOOK' gives FACEBOOK.
		/// </summary>
		public HSPCore.HSPOAuthProviderType GetProviderType()
		{
			string lastLoginType = LoadLoginType;
			if(string.IsNullOrEmpty(lastLoginType))
			{
				return HSPCore.HSPOAuthProviderType.GUEST;
			}
			if("GOOGLE" == lastLoginType)
			{
				return HSPCore.HSPOAuthProviderType.GOOGLE;
			}
			if("FACEBOOK" == lastLoginType)
			{
				return HSPCore.HSPOAuthProviderType.FACEBOOK;
			}
			if("GUEST" == lastLoginType)
			{
				return HSPCore.HSPOAuthProviderType.GUEST;
			}
			return HSPCore.HSPOAuthProviderType.GUEST;
		}
	}

	/// <summary>
	/// Links a guest account to a Google or Facebook account. The pending link and the member
	/// number it started from are kept in RemapLoginUtil. Restart clears that state along with the
	/// task, while logout resets only the task.
	/// </summary>
	private class TaskLoginRemapping : HSPMgr.HSPTask, HSPCore.HSPReMappingAndMemberNoCB
	{
		public TaskLoginRemapping() : base(HSPBeginFlag.OnceCall, HSPResetFlag.LogoutReset)
		{
			
		}
		public override void Restart()
		{
			base.Restart();
			RemapLoginUtil.Clear();
		}
		/// <summary>
		/// Refuses when Begin fails, or when the account already uses a platform login, in which
		/// case it shows a notify box and cancels the busy state. Before the SDK call, the mapping
		/// type and current member number go to RemapLoginUtil so the callback can refer to them.
		/// SelectCurrentData retries with overwrite true.
		/// </summary>
		public bool RemappingLogin(HSPCore.HSPMappingType _mapping_type, bool _overwrite)
		{
			if(Begin())
			{
				if(Instance.IsPlatformLogin() == true)
				{
					Msgbox_Notify(HSPErrorCode.Remapping_Already_Platform_Login, HSPMgr.NONE_HSP_RESULT_CODE);
					CancelBegin();
					return false;
				}
				// 현재 사용자의 링크 타입을 기억
				RemapLoginUtil.SetRemapping(_mapping_type, Instance.GetMemberNo());
				TaskLog("RemappingLogin", "RequestMappingToAccount({0}, {1})", _mapping_type, _overwrite);
				HSPCoreInstance.RequestMappingToAccount(_mapping_type, _overwrite, this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Hides the guest-to-platform box first, whatever the result. On success, it saves the
		/// mapped provider for auto-login and asks RemapLoginUtil to finish the remap.
		/// </summary>
		public void OnIdpIDMap(HSPResult result, long prevMemberNo)
		{
			UI_PopupWindow_Option.SetVisibleGuestToPlatformBox(false);
			if (End(result) == true)
			{
				HSPCore.HSPOAuthProviderType loginType = RemapLoginUtil.remapInfo.ConvertOAuthProviderType();
				Instance.SetLoginTypeFromRemapped(loginType);
				RemapLoginUtil.ReqRemappingFinish();
			}
			else
			{
				// These four flags only feed the debug log. The branches below test the main code
				// alone.
				bool isAlready = (result.GetCode() == (int)HSP_RESULT_CODE.HSP_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO);
				bool isCancel = (result.GetCode() == (int)HSP_RESULT_CODE.CANCEL);
				bool isAlreadyD = (result.GetDetailCode() == (int)HSP_RESULT_CODE.HSP_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO);
				bool isCancelD = (result.GetDetailCode() == (int)HSP_RESULT_CODE.CANCEL);
				UnityEngine.Debug.LogFormat("isAlready = {0}\n isCancel = {1}\n isAlreadyD = {2}\n isCancelD = {3}",
					isAlready, isCancel, isAlreadyD, isCancelD);

				if (result.GetCode() == (int)HSP_RESULT_CODE.HSP_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO)
				{
					TaskLog("OnIdpIDMap", "HSP_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO. prev='{0}'", prevMemberNo);
					// An already-mapped account with no valid previous member number shows an
					// error box. Otherwise the previous member's info is requested so the player
					// can choose which data to keep.
					if (prevMemberNo <= 0)
					{
						string alert = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ACCOUNT");
						string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ERROR__INVALID_PREV_MEMBER_NO");
						UICommon_Popup.Show(null, alert, msg, EMessageButtonType.OK, string.Empty, string.Empty);
					}
					else
					{
						RemapLoginUtil.ReqPrevMemberInfo(prevMemberNo);
					}
				}
				else if (result.GetCode() == (int)HSP_RESULT_CODE.CANCEL)
				{
					string alert = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ACCOUNT");
					string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ERROR__USER_CANCELED");
					UICommon_Popup.Show(null, alert, msg, EMessageButtonType.OK, string.Empty, string.Empty);
				}
				else
				{
					TaskLogError("OnIdpIDMap", "result code='{0}'", result.GetCode());
					string alert = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ACCOUNT");
					string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_ACCOUNT_LINK_GAMESERVER_ERROR");
					msg += " (" + result.GetCode() + ")";
					Helper_Msgbox.Show_Restart(alert, msg);
				}
			}
		}
		/// <summary>
		/// Keeps the current data: records the choice, then maps again with overwrite true. The
		/// failed first attempt went through End without success, so OnceCall still lets this Begin
		/// through.
		/// </summary>
		public bool SelectCurrentData()
		{
			RemapLoginUtil.remapInfo.UserSelect_CurrentData();
			return RemappingLogin(RemapLoginUtil.remapInfo.mappingType, true);
		}
		/// <summary>
		/// Keeps the previously linked data: saves its provider for auto-login and finishes the
		/// remap without another SDK call.
		/// </summary>
		public bool SelectPreviewData()
		{
			HSPCore.HSPOAuthProviderType loginType = RemapLoginUtil.remapInfo.ConvertOAuthProviderType();
			Instance.SetLoginTypeFromRemapped(loginType);
			RemapLoginUtil.remapInfo.UserSelect_PreviewData();
			RemapLoginUtil.ReqRemappingFinish();
			return true;
		}
	}
	
	/// <summary>
	/// Logs out a platform account. Guests are refused with a notify box before Begin.
	/// </summary>
	private class TaskLogout : HSPMgr.HSPTask, HSPCore.HSPLogoutCB
	{
		public TaskLogout() : base(HSPBeginFlag.OnceCall, HSPResetFlag.LogoutReset)
		{
			
		}
		public void Logout()
		{
			if(Instance.IsPlatformLogin() == false)
			{
				LogError("Do not logout guest.");
				Msgbox_Notify(HSPErrorCode.Logout_Guest_user, HSPMgr.NONE_HSP_RESULT_CODE);
				return;
			}
			if(Begin() == false)
			{
				return;
			}
			TaskLog("Logout", string.Empty);
			HSPCoreInstance.Logout(this);
		}
		public void OnLogout(HSPResult result)
		{
			if(End(result))
			{
			}
			// Runs whether or not the SDK reported success: every task gets its logout reset and
			// the loading flow restarts.
			Instance.ResetForLogout();
			LoadTaskMgr.Restart();
		}
	}
	
	/// <summary>
	/// Loads the player's own profile, logs its fields and disposes it. waiting_seconds counts down
	/// in Update while the call is in flight. When it reaches zero, QuitWaitingTimeout shows the
	/// quit box.
	/// </summary>
	private class TaskMyProfile : HSPMgr.HSPTask, HSPMyProfile.HSPLoadMyProfileCB
	{
		private float waiting_seconds;
		
		public TaskMyProfile() : base(HSPBeginFlag.OnceCall, HSPResetFlag.RestartReset)
		{

		}
		public void MyProfileLoad()
		{
			if(Begin())
			{
				this.waiting_seconds = WATING_TIME_OUT;
				
				HSPMyProfile.LoadMyProfile(this);
			}
		}
		/// <summary>
		/// The profile is disposed only on success, after its last field is read.
		/// </summary>
		public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result)
		{
			if(End(result))
			{
				TaskLog("OnMyProfileLoad", "Member No - {0}" , myProfile.GetMemberNo());
				TaskLog("OnMyProfileLoad", "Nickname - {0}" , myProfile.GetNickname() );
				TaskLog("OnMyProfileLoad", "Photo URL - {0}" , myProfile.GetProfileImageURL(false) );
				TaskLog("OnMyProfileLoad", "Thumbnail URL - {0}" , myProfile.GetProfileImageURL(true) );
				
				// profile에 대한 access가 끝났으면 내부에서 dispose를 호출해 준다.
				// 이 호출을 하지 하지 않으면 메모리 누수가 발생한다.
				myProfile.Dispose();
			}
		}
		/// <summary>
		/// Example: with 30 s left and frames of 0.5 s, the 60th frame brings it to 0 and triggers
		/// the timeout once. After that, the &lt;= 0 check prevents a repeat while the task stays
		/// busy.
		/// </summary>
		public override void Update(float _delta_time)
		{
			if (this.isProcessing == false)
			{
				return;
			}
			if (this.waiting_seconds <= 0)
			{
				return;
			}
			this.waiting_seconds -= _delta_time;
			if(this.waiting_seconds <= 0f)
			{
				Instance.QuitWaitingTimeout("LoadMyProfile");
			}
		}
	}

	
	/// <summary>
	/// Two-step load: first the SDK's product list, then store details for the ids ProductInfoMgr
	/// returns. One busy state spans both steps. End closes step one, Begin reopens it for step
	/// two, and the store callbacks release it with CancelBegin. _loadedProductInfo becomes true on
	/// every finish, failure included, and Restart clears it.
	/// </summary>
	private class TaskProductInfos : HSPMgr.HSPTask, HSPPayment.HSPStoreProductInfoCB, HSPPayment.HSPGoogleProductInfoCB, HSPPayment.HSPProductInfosCB
	{
		private bool _loadedProductInfo;

		public TaskProductInfos() : base(HSPBeginFlag.None, HSPResetFlag.DontReset)
		{

		}

		public bool loadedProductInfo { get { return this._loadedProductInfo; } }

		public override void Restart()
		{
			base.Restart();
			
			this._loadedProductInfo = false;
		}

		//==============================================================================
		/**
		 *	HSPTaskProductInfos.
		 */
		public void LoadProductInfo()
		{
			if (Begin() == false)
			{
				return;
			}
			HSPPayment.LoadProductInfos(this);
		}
		//==============================================================================
		/**
		 *	HSPStoreProductInfoCB.
		 */
		public void onProductInfos(List<HSPPaymentProductInfo> productInfos, HSPResult result)
		{
			// Overloads are told apart by list type: SDK products here, iOS store products and
			// Google products below. A failed first step marks the load finished so
			// WaitProductInfo ends.
			if (End(result) == true)
			{
				List<string> requestInfoList;
				Singleton.Data.SingletonData<ProductInfoMgr>.Instance.LoadProductInfo(productInfos, out requestInfoList);
				RequestPlatformProductList(requestInfoList);
			}
			else
			{
				this._loadedProductInfo = true;
			}
		}
		/// <summary>
		/// If Begin refuses, the loaded flag is set anyway so waiters don't hang.
		/// </summary>
		private void RequestPlatformProductList(List<string> _product_ids)
		{
			if (Begin())
			{
				StringBuilder build = new StringBuilder();
				build.Append("request product ids\n");
				foreach (var id in _product_ids)
				{
					build.AppendFormat("{0}\n", id);
				}
				Debug.Log(build.ToString());
				HSPPayment.LoadGoogleIabProductInfos(_product_ids, this);
			}
			else
			{
				this._loadedProductInfo = true;
			}
		}

		/// <summary>
		/// The store-detail callbacks close the second step with CancelBegin, since they get no
		/// HSPResult to pass to End.
		/// </summary>
		public void onProductInfos(List<StoreProductInfo> storeProductInfoList)
		{
			CancelBegin();
			Singleton.Data.SingletonData<ProductInfoMgr>.Instance.Addinfos_iOS(storeProductInfoList);
			this._loadedProductInfo = true;
		}
		public void onProductInfos(List<GoogleProductInfo> googleProductInfoList)
		{
			CancelBegin();
			Singleton.Data.SingletonData<ProductInfoMgr>.Instance.AddInfos_Android(googleProductInfoList);
			this._loadedProductInfo = true;
		}
	}
	
	/// <summary>
	/// Loads profiles for a list of member numbers, logs each one and disposes it after reading.
	/// </summary>
	private class TaskProfiles : HSPMgr.HSPTask, HSPProfile.HSPLoadProfilesCB
	{
		public TaskProfiles() : base(HSPBeginFlag.None, HSPResetFlag.RestartReset)
		{
			
		}

		public void ProfilesLoad(List<long> _member_no_list)
		{
			if(Begin())
			{
				HSPProfile.LoadProfiles(_member_no_list, this);
			}
		}
		public void OnProfilesLoad(List<HSPProfile> profiles, HSPResult result)
		{
			if(End(result))
			{
				for(int i=0,max=profiles.Count;i<max;i++)
				{
					TaskLog("OnProfilesLoad", "Member No - {0}" , profiles[i].GetMemberNo() );
					TaskLog("OnProfilesLoad", "Nickname - {0}" , profiles[i].GetNickname() );
					TaskLog("OnProfilesLoad", "Photo URL - {0}" , profiles[i].GetProfileImageURL(false) );
					TaskLog("OnProfilesLoad", "Thumbnail URL - {0}" , profiles[i].GetProfileImageURL(true) );
					
					// profile에 대한 access가 끝났으면 내부에서 dispose를 호출해 준다.
					// 이 호출을 하지 하지 않으면 메모리 누수가 발생한다.
					profiles[i].Dispose();
				}
			}
		}
	}
	
	/// <summary>
	/// Buys one product. The id is checked against ProductInfoMgr before any SDK call. An unknown
	/// id shows a notify box, sends a remote log and cancels the busy state. The id is kept so the
	/// callback can look up the product again.
	/// </summary>
	private class TaskPurchase : HSPMgr.HSPTask, HSPPayment.HSPPurchaseCB
	{
		string requestPurchaseProductID = string.Empty;
		public TaskPurchase() : base(HSPBeginFlag.None, HSPResetFlag.DontReset)
		{
		}
		public bool Purchase(string _builling_code)
		{
			if(Begin())
			{
				string productID = _builling_code;
				if(Singleton.Data.SingletonData<ProductInfoMgr>.Instance.HasProductID(productID) == false)
				{
					TaskLogError("Purchase", "invliad productID. used='{0}'", productID);
					Msgbox_Notify(HSPErrorCode.Purchase_InvalidProductID, HSPMgr.NONE_HSP_RESULT_CODE);

					string format = string.Format("invliad productID.used = '{0}'", productID);
					ExceptionHandler.Instance.SendLog(format);

					CancelBegin();
					return false;
				}

				TaskLog("Purchase", "product_id='{0}'", productID);
				this.requestPurchaseProductID = productID;
				HSPPayment.Purchase(productID, this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// On success, it records an analytics purchase, runs a restore pass through PurchaseUtil
		/// to deliver items, then tells the lobby which product was bought. On failure, the lobby
		/// shows a popup with the localized Purchase_BuyItem text and the SDK code.
		/// </summary>
		public void OnPurchase(HSPResult result)
		{
			if(End(result))
			{
				ProductInfo product = Singleton.Data.SingletonData<ProductInfoMgr>.Instance.FindValidProductInfo(this.requestPurchaseProductID);
				TCAnalyticsMgr.Instance.Purchase(product);
				PurchaseUtil.Restore();
				// callback to lobby.
				AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.DoPurchase(product.productID);
			}
			else
			{
				string msg = HSPMgr.LocalzationHSPErrorCode(HSPErrorCode.Purchase_BuyItem, result.GetCode());
				LogError(msg);
				AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_SHOP_BUY_FAILFTOPAYMENT", msg);
			}
		}
	}
	/// <summary>
	/// Sends push options one request at a time. A change made while a request is in flight waits
	/// in _reservePush, with one slot per setting type so a newer change replaces an older one.
	/// Each callback then sends one waiting change. Restart drops all waiting changes.
	/// </summary>
	private class TaskPushSetting : HSPMgr.HSPTask, HSPMessage.HSPSetPushNotificationCB
	{
		private Dictionary<PushSetType, PushSetStruct> _reservePush = new Dictionary<PushSetType, PushSetStruct>();

		private enum PushSetType
		{
			PushNotification,
			PushAdNightNotification,
		}
		private struct PushSetStruct
		{
			public PushSetType type;
			public bool push;
			public bool ad;
			public bool night;
			public PushSetStruct(PushSetType _type, bool _push, bool _ad, bool _night)
			{
				this.type = _type;
				this.push = _push;
				this.ad = _ad;
				this.night = _night;
			}
			public void Set(PushSetStruct _new_val)
			{
				this.type = _new_val.type;
				this.push = _new_val.push;
				this.ad = _new_val.ad;
				this.night = _new_val.night;
			}
		}
		
		public TaskPushSetting() : base(HSPBeginFlag.None, HSPResetFlag.RestartReset)
		{
			this._reservePush.Clear();
		}
		/// <summary>
		/// Pending changes are cleared together with the base reset, so none is sent after a
		/// restart.
		/// </summary>
		public override void Restart()
		{
			this._reservePush.Clear();
			base.Restart();
		}
		public bool SetPush(bool _is_use)
		{
			if(Instance.IsLoginHSP() == false)
			{
				return false;
			}
			// Example: SetPush(false) followed by SetPush(true) while busy leaves only the true
			// value waiting.
			if(this.isProcessing)
			{
				PushSetType key = PushSetType.PushNotification;
				AddPushSet(key, new PushSetStruct(key, _is_use, false, false));
				return true;
			}
			if(Begin())
			{
				TaskLog("SetPush", "SetPushNotification({0})", _is_use);
				HSPMessage.SetPushNotification(_is_use, this);
				return true;
			}
			CancelBegin();
			return false;
		}
		/// <summary>
		/// On success, the option is read back from the SDK so GameOption matches what the SDK
		/// holds. One waiting change is sent whether or not this request succeeded.
		/// </summary>
		public void OnPushNotificationSet(HSPResult result)
		{
			if(End(result))
			{
				GameOption.LoadPushNotify(HSPMessage.IsEnablePushNotification());
			}
			PopPushSet();
		}
		/// <summary>
		/// Nothing is sent or queued while not logged in.
		/// </summary>
		public bool SetAdPush(bool _ad, bool _night)
		{
			if(Instance.IsLoginHSP() == false)
			{
				return false;
			}
			// Ad and night settings are sent only while the main push switch is on in GameOption.
			if(GameOption.PushNotify == false)
			{
				return false;
			}
			if(isProcessing)
			{
				PushSetType key = PushSetType.PushAdNightNotification;
				AddPushSet(key, new PushSetStruct(key, false, _ad, _night));
				return true;
			}
			if(Begin())
			{
				TaskLog("SetAdPush", "SetAdPushAgreement({0}, {1})", _ad, _night);
				HSPMessage.SetAdPushAgreement(_ad, _night, false, OnAdNotification);
				return true;
			}
			CancelBegin();
			return false;
		}
		public void OnAdNotification(bool _ad, bool _night, HSPResult _result)
		{
			if (End(_result))
			{
				TaskLog("OnAdNotification", "adNotify='{0}' nightNotify='{1}'", _ad, _night);
				GameOption.LoadAdNightNotify(_ad, _night);
			}
			PopPushSet();
		}
		//==============================================================================
		/**
		 *	PushNotification.
		 */
		public void LoadIsEnablePushNotification()
		{
			// Copies the SDK's current push switch into GameOption, only while logged in.
			if(Instance.IsLoginHSP() == false)
			{
				return;
			}
			GameOption.LoadPushNotify(HSPMessage.IsEnablePushNotification());
		}
		
		//==============================================================================
		/**
		 *	AdPushAgreement.
		 */
		public void LoadIsAlertAdPushAgreement()
		{
			if(Instance.IsLoginHSP() == false)
			{
				return;
			}
			HSPMessage.GetAdPushAgreement(LoadedAdPushAgreement);
		}
		/// <summary>
		/// Copies the returned ad and night values into GameOption without checking the result.
		/// </summary>
		private void LoadedAdPushAgreement(bool _ad, bool _night, HSPResult _result)
		{
			GameOption.LoadAdNightNotify(_ad, _night);
		}

		/// <summary>
		/// Replaces any earlier waiting value of the same type, so at most two changes wait at
		/// once.
		/// </summary>
		private void AddPushSet(PushSetType _type, PushSetStruct _value)
		{
			if (this._reservePush.ContainsKey(_type))
			{
				this._reservePush.Remove(_type);
			}
			Debug.LogFormat("PushSetting::AddPushSet({0})", _type);
			this._reservePush.Add(_type, _value);
		}
		/// <summary>
		/// Takes the first entry the dictionary enumerator yields, removes it and resends it
		/// through SetPush or SetAdPush. That call marks the task busy again, so the next waiting
		/// entry is sent after the following callback.
		/// </summary>
		private void PopPushSet()
		{
			if (this._reservePush.Count <= 0)
			{
				return;
			}

			// The loop only copies the first entry, and break stops it there.
			PushSetStruct info = new PushSetStruct();
			var it = this._reservePush.GetEnumerator();
			while (it.MoveNext())
			{
				info.Set(it.Current.Value);
				break;
			}
			this._reservePush.Remove(info.type);
			Debug.LogFormat("PushSetting::PopPushSet({0}, {1}, {2}, {3})", info.type, info.push, info.ad, info.night);
			switch (info.type)
			{
				case PushSetType.PushNotification :
					SetPush(info.push);
					break;
				case PushSetType.PushAdNightNotification:
					SetAdPush(info.ad, info.night);
					break;
			}
		}
	}
	// Relogin
	private class HSPTaskRelogin : HSPMgr.HSPTask, HSPCore.HSPLoginCB, HSPCore.HSPLogoutCB
	{
		/// <summary>
		/// Logs out, logs in again with the saved provider, then restarts the game through
		/// RemapLoginUtil. This class never calls Begin or End, so its busy state never changes and
		/// OnceCall never applies.
		/// </summary>
		public HSPTaskRelogin() : base(HSPBeginFlag.OnceCall, HSPResetFlag.RestartReset)
		{
		}
		public override void Logout()
		{
			base.Logout();
		}
		public void Relogin()
		{
			TaskLog("Relogin", "[1/3:try logout]");
			HSPCoreInstance.Logout(this);
		}
		/// <summary>
		/// The saved provider is read from the login task after logout, so the new login uses the
		/// same account type.
		/// </summary>
		public void OnLogout(HSPResult result)
		{
			HSPCore.HSPOAuthProviderType hspLoginType = Instance._hspLogin.GetProviderType();
			TaskLog("Relogin", "[2/3:try login] providerType – {0}" , hspLoginType);
			
			Instance.StartCoroutine(InumLogin(hspLoginType));
		}
		/// <summary>
		/// Unlike TaskLogin, the login goes ahead even if the Google permission is refused.
		/// </summary>
		private IEnumerator InumLogin(HSPCore.HSPOAuthProviderType _idp_type)
		{
			if(_idp_type == HSPCore.HSPOAuthProviderType.GOOGLE)
			{
				yield return Singleton.Component.SingletonComponent<AndroidPermissionMgr>.Instance.IENumRequestPermission(EPermission.GET_ACCOUNTS);
			}
			HSPCoreInstance.Login(_idp_type, this);
		}
		/// <summary>
		/// Restarts whatever the result. isPlayable is only logged.
		/// </summary>
		public void OnLogin(HSPResult result, bool isPlayable)
		{
			TaskLog("Relogin", "[3/3:login] isPlayable – {0}", isPlayable);

			Restart();
		}
		private void Restart()
		{
			RemapLoginUtil.RestartGame_Remapping();
		}
	}
	
	/// <summary>
	/// Handles a login callback. On success it hides the login box and passes the member number to
	/// PolAppGuard, as TaskLogin does. It has no method that starts a call, so End here only clears
	/// state.
	/// </summary>
	private class TaskResume : HSPMgr.HSPTask, HSPCore.HSPLoginCB, HSPCore.HSPResumeCB
	{
		public TaskResume() : base(HSPBeginFlag.None, HSPResetFlag.RestartReset)
		{
		}

		public override void Logout()
		{
			base.Logout();
		}
		
		public void OnLogin(HSPResult result, bool isPlayable)
		{
			if(End(result))
			{
				string loginType = HSPCoreInstance.GetLoginType().ToString();
				TaskLog("OnLoginResume", "LoginType : {0} MemberNo : {1}" , loginType, HSPCoreInstance.GetMemberNo());
				AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleLoginBox(false);
				PolAppGuard.Login(HSPCoreInstance.GetMemberNo().ToString());
			}
		}
	}

	/// <summary>
	/// Keeps terms agreement in PlayerPrefs and opens web views. Begin and CancelBegin bracket the
	/// time the terms box is visible. Logout clears the stored agreement so the box appears again.
	/// </summary>
	private class TaskTerms : HSPMgr.HSPTask
	{
		const string KEY_IS_AGREE_TERMS			= "key_is_agree_terms";

		public TaskTerms() : base(HSPBeginFlag.OnceCall, HSPResetFlag.LogoutReset)
		{
		}

		public override void Logout()
		{
			base.Logout();
			IsAgreeTerms = false;
		}

		public void ShowTerms()
		{
			if(Begin() == false)
			{
				return;
			}
			// Already agreed, so there is nothing to show and the busy state is released at once.
			if(IsAgreeTerms == true)
			{
				CancelBegin();
				return;
			}
			AbstractGlobalInstance<PatchUI>.Get().WndPatch.SetVisibleTermsBox(true);
		}
		/// <summary>
		/// Releases the busy state taken in ShowTerms. This task never calls End, so OnceCall never
		/// arms for it.
		/// </summary>
		public void OnAgreeTerms()
		{
			CancelBegin();
			IsAgreeTerms = true;
		}
		/// <summary>
		/// Stored as an int: 1 for agreed, 0 otherwise. A missing key reads as 0.
		/// </summary>
		public bool IsAgreeTerms
		{
			get
			{
				int isAgreeInt = PlayerPrefs.GetInt(KEY_IS_AGREE_TERMS, 0);
				return isAgreeInt > 0 ? true : false;
			}
			private set
			{
				int isAgree = value ? 1 : 0;
				PlayerPrefs.SetInt(KEY_IS_AGREE_TERMS , isAgree);
			}
		}
		/// <summary>
		/// Builds a 'webview' UI uri with title and address parameters and launches it. The launch
		/// result is only logged.
		/// </summary>
		public void LaunchWebView(string _title, string _url)
		{
			TaskLog("LaunchWebView", "title='{0}' url='{1}'", _title, _url);
			string title = _title;
			HSPUiUri uri = HSPUiFactory.GetUiUri("webview");
			uri.SetParameter("_title"	, title);
			uri.SetParameter("weburl"	, _url);
			bool launch_result = HSPUiLauncher.GetInstance().Launch(uri);
			if ( launch_result )
			{
				Debug.Log( string.Format("Web view is launched. URL : {0}", _url) );
			}
			else
			{
				Debug.Log("Failed to launch web view.");
			}
		}
	}
}
