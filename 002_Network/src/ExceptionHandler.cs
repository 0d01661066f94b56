/*
 * Forwards Unity log messages that report exceptions to a remote log endpoint over HTTP. One
 * persistent GameObject carries the component: Awake subscribes OnLogEvent to
 * Application.logMessageReceived, and OnDestroy unsubscribes it. OnLogEvent picks out messages
 * whose type is Exception or whose first 50 characters mention "Exception". SendLog then drops a
 * message identical to the previous one and builds a GET or POST request. Every field value except
 * the device ID is sent as Base64 of its UTF-8 text, and a coroutine waits for the request and
 * logs the outcome.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ExceptionHandler : MonoBehaviour
{
	enum SendType
	{
		Get,
		Post,
	}
		
	private const bool USE_EXCEPTION_LOG = true;
	const char RSLASH = '\\';
	private static ExceptionHandler _instance;

	private SendType _sendType = SendType.Post;
	private string url = "http://203.0.113.6:11424/Log/cdnlog";
    private string _lastSendMsg = string.Empty;

	private ExceptionHandler() {}

	public static void Create()
	{
		// Reading Instance builds the GameObject on first use, so Create only forces that to
		// happen early and hooks logging before any error occurs.
		_instance = Instance;		
	}

	public static ExceptionHandler Instance
	{
		get{
			if( null == ExceptionHandler._instance)
			{
				GameObject go = new GameObject();
				go.name = "ExceptionHandler";
				_instance = go.AddComponent<ExceptionHandler>();
				// Keeps the handler and its log subscription alive across scene loads.
				GameObject.DontDestroyOnLoad(go);
			}
			return ExceptionHandler._instance;
		}
	}

	void Awake()
	{
		Application.logMessageReceived += OnLogEvent;
	}

	void OnDestroy()
	{
		Application.logMessageReceived -= OnLogEvent;
	}

	void OnLogEvent(string _condition, string _stack_trace, LogType _type)
	{
		string msg;
		bool fireException = false;
		// Only the first 50 characters are searched, so a 120-character condition whose word
		// "Exception" sits at position 60 is forwarded only when its type is Exception.
		if( _condition.Length > 50 )
		{
			msg = _condition.Substring(0, 50);
		}
		else
		{
			msg = _condition;
		}
		if(msg.Contains("Exception") && !msg.Contains("ExceptionHandler.cs"))
		{
			fireException = true;
		}

		if(_type == LogType.Exception || fireException)
		{
			string exception = string.Format("{0}\n{1}", _condition, _stack_trace);
			SendLog(exception);
		}
	}

	private string uniqueID
	{
		get{
			return HSPMgr.GetDeviceID();
		}
	}

    public void SendLog(string _msg)
	{
		if(string.IsNullOrEmpty(url))
		{
			return;
		}
        // Only the single previous message is compared, so a sequence A, B, A sends all three; an
        // empty url returns before _lastSendMsg is updated.
        if (_lastSendMsg.Equals(_msg))
        {
            return;
        }
        _lastSendMsg = _msg;
		string msg = _msg.Replace(RSLASH, '/');

		switch(_sendType)
		{
		case SendType.Get:
			SendGet(msg);
			break;
		case SendType.Post:
			SendPost(msg);
			break;
		}
	}


    /// <summary>
    /// Returns empty when there is no lobby manager or status, so reports sent before login carry
    /// an empty nickname.
    /// </summary>
    private string UserNickName()
    {
        LobbyManager manager = LobbyManager.Get();
        if (null != manager)
        {
            ClientLobbyStatus status = manager.LobbyStatus;
            if (null != status)
                return status.GetAccountNickName();
        }
        return string.Empty;
    }

    private void SendGet(string _msg)
    {
        string param = string.Format("{0}deviceId={1}&param1={2}&param2={3}&param3={4}&param4={5}&param5={6}&info={7}", url, uniqueID, EncodedString(ReleaseInfo.releaseFolderName), EncodedString(AppInfo.RunTime.curGameVersion), EncodedString(ReleaseInfo.BuildDate), EncodedString(Application.platform.ToString()), EncodedString(UserNickName()), EncodedString(_msg));
        WWW www = new WWW(param);
        StartCoroutine(IEnumSend(www));
    }

	private void SendPost(string _msg)
	{
		WWWForm form = new WWWForm();

		form.AddField("deviceId", uniqueID);
		form.AddField("param1", EncodedString(ReleaseInfo.releaseFolderName));
		form.AddField("param2", EncodedString(AppInfo.RunTime.curGameVersion));
		form.AddField("param3", EncodedString(ReleaseInfo.BuildDate));
		form.AddField("param4", EncodedString(Application.platform.ToString()));
        form.AddField("param5", EncodedString(UserNickName()));
        form.AddField("info", EncodedString(_msg));
		
		WWW www = new WWW(url, form);
		
		StartCoroutine(IEnumSend(www));
	}

	private IEnumerator IEnumSend(WWW www)
	{
		// Yielding the WWW suspends the coroutine until the request finishes; a non-null error
		// marks a failed send.
		yield return www;
		if(www.error != null)
		{
			Debug.LogErrorFormat("[IEnumSend] fail {0}", www.error);
		}
		else
		{
			Debug.Log("[IEnumSend] success");
		}		
	}

	/// <summary>
	/// For example, "hi" becomes "aGk="; a null msg makes GetBytes throw, which is swallowed and
	/// gives an empty string.
	/// </summary>
	public static string EncodedString(string msg)
	{
		try
		{
			var plainText = Encoding.UTF8.GetBytes (msg);
			var base64 = Convert.ToBase64String (plainText);
			return base64;
		}
		catch(Exception)
		{
		}
		return string.Empty;
	}

	/// <summary>
	/// Reverses EncodedString; input that is not valid Base64 gives an empty string instead of
	/// throwing.
	/// </summary>
	public static string DecodedString(string encodedString)
	{
		try
		{
			var plainText = Convert.FromBase64String (encodedString);
			var base64 = Encoding.UTF8.GetString (plainText);
			return base64;
		}
		catch(Exception)
		{
		}
		return string.Empty;

	}
}
