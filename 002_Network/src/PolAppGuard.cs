/*
 * Wraps PerftestManager: Initialize registers the callback object and language once, and Login
 * passes the member number, product name and a version tag. CallBack turns the encoded JSON
 * messages it receives into readable log lines and sends them to ExceptionHandler. The private
 * parsing and code-to-name helpers are used by CallBack.
 */
using UnityEngine;
using System;

using System.Runtime.InteropServices;
using SimpleJSON;

public static class PolAppGuard {
	/// <summary>
	/// Private and set only by the static constructor and Initialize, so registration runs at most
	/// once per process.
	/// </summary>
	static private bool _initialized;
	static PolAppGuard()
	{
		_initialized = false;
	}

	static public void Initialize()
	{
		if(_initialized == true)
			return;
		Debug.Log("PolAppGuard::Initialize()");

		// 콜백연결
		PerftestManager.registerCallbackObjectName("PolAppGuard", "CallBack");
		PerftestManager.setLanguage(GetLanguage());
		_initialized = true;
	}

	static public void Login(string _member_no)
	{
		Debug.Log("PolAppGuard::Login()");

		string _game_code = Application.productName;
		// The version tag is "Real_" followed by the current game version, for example
		// "Real_1.2.3".
		string _app_version = string.Format("{0}_{1}", "Real", AppInfo.RunTime.curGameVersion);
		PerftestManager.login(_member_no, _game_code, _app_version);
	}

	/// <summary>
	/// Logs and reports only when both codes parse and map to known names; anything else is dropped
	/// without a log.
	/// </summary>
	static public void CallBack (string _msg_base64_json)
	{
		if (string.IsNullOrEmpty (_msg_base64_json)) {
			return;
		}

		// parse arg.
		int callbck_type, callback_data;
		callbck_type = callback_data = -1;
		if (ParseCallbackMsg (_msg_base64_json, out callbck_type, out callback_data) == true) {
			string callbck_type_msg = GetCallbackTypeMsg (callbck_type);
			string callback_data_msg = GetCallbackDataString (callback_data);
			if (string.IsNullOrEmpty (callbck_type_msg) == false && string.IsNullOrEmpty (callback_data_msg) == false) {
				var log = string.Format ("[Appguard] detect[{0}({1})] => action='{2}({3})'", callback_data_msg, callback_data, callbck_type_msg, callbck_type);
				Debug.LogErrorFormat ("PolAppGuard::CallBack() logging. desc={0}", log);
				ExceptionHandler.Instance.SendLog (log);
			}
		}
	}

	static public void OnChangedFocus ()
	{
		Debug.Log("PolAppGuard::OnChangedFocus()");
		PerftestManager.onFocusChanged();
	}

// private method.
	static private bool ParseCallbackMsg (string _msg_base64_json, out int _type, out int _data)
	{
		_type = -1;
		_data = -1;

		if (string.IsNullOrEmpty (_msg_base64_json) == true)
			return false; 

		// The argument passes through ExceptionHandler.DecodedString before JSON parsing; an empty
		// result fails the parse.
		var msg_raw = ExceptionHandler.DecodedString (_msg_base64_json);
		if( string.IsNullOrEmpty(msg_raw) == true )
			return false;

		JSONNode RefJSONNodeResult = null;

		try 
		{
			// Parse errors are swallowed, and the null check below is the failure signal.
			RefJSONNodeResult = JSON.Parse( msg_raw );  
		}
		catch( Exception )
		{
		}

		// The cast makes JSONNode's own == operator decide the null test.
		if ( (JSONNode)null == RefJSONNodeResult )
		{
			return false;
		} 
			 
		JSONNode RefJSONNodeInfo = RefJSONNodeResult["info"];
		if ( (JSONNode)null == RefJSONNodeInfo )
		{
			return false;
		}

		string typestr = (string) RefJSONNodeInfo["type"];
		string datastr = (string) RefJSONNodeInfo["data"];

		_type = ExtendUtility.ParseInt (typestr, _type);
		_data = ExtendUtility.ParseInt (datastr, _data);
		return true; 
 	}

	/// <summary>
	/// Only 2 and 4 have names; any other action code yields an empty string.
	/// </summary>
	static private string GetCallbackTypeMsg (int _type)
	{
		string log = string.Empty;
		switch (_type) {
			case 2:
				log = "Detected";
				break;
			case 4:
				log = "Blocked";
				break;
		}
		return log;
	}

	/// <summary>
	/// Unlisted codes return an empty string, which suppresses the log in CallBack.
	/// </summary>
	static private string GetCallbackDataString (int _data)
	{
		string log = string.Empty;
		switch (_data) {
			case 100:
				log = "Detect_AbuseTools";
				break;
			case 200:
				log = "Falsification_Speed";
				break;
			case 300:
				log = "Detect_RootingDevice";
				break;
			case 401:
				log = "Falsification_Signing";
				break;
			case 402:
				log = "Falsification_Appguard";
				break;
			case 403:
				log = "Falsification_Cocos2dx";
				break;
			case 404:
				log = "Falsification_Classesdex";
				break;
			case 405:
				log = "Falsification_Unity";
				break;
			case 406:
				log = "Falsification_Androidmanifest";
				break;
			case 500:
				log = "Detect_Emulator";
				break;
			case 600:
				log = "Detext_Debuger";
				break;
		}
		return log;
	}

	/// <summary>
	/// Simplified and traditional Chinese get their own plugin languages; every other language,
	/// English included, uses LANG_EN.
	/// </summary>
	static private PerftestManager.Language GetLanguage()
	{
		PerftestManager.Language ret = PerftestManager.Language.LANG_EN;
		switch(Localization.GetDefaultLanguage())
		{
			case Language.CHINESES_SIMPLIFIED: ret = PerftestManager.Language.LANG_CN_SIM; break; 
			case Language.CHINESES_TRADEITIONAL: ret = PerftestManager.Language.LANG_CN_TRA; break;
			case Language.ENGLISH: ret = PerftestManager.Language.LANG_EN; break;
			default: ret = PerftestManager.Language.LANG_EN; break;
		}
		return ret;
	}
}
