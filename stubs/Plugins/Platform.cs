// Stands in for the platform plugins (GLink cafe, the app guard, NConnector): they only report, and the DNS answer is the one setting's host.
using System.Net;
using UnityEngine;

public class GLink
{
	private static readonly GLink s_instance = new GLink();

	public static GLink sharedInstance()
	{
		return s_instance;
	}

	public void executeHome()
	{
		Debug.Log( "[GLink] home" );
	}

	public void startWidget()
	{
		Debug.Log( "[GLink] widget" );
	}
}

public static class PerftestManager
{
	public enum Language
	{
		LANG_EN,
		LANG_CN_SIM,
		LANG_CN_TRA
	}

	public static void registerCallbackObjectName( string objectName, string methodName )
	{
		Debug.Log( string.Format( "[AppGuard] callback {0}.{1}", objectName, methodName ) );
	}

	public static void setLanguage( Language language )
	{
		Debug.Log( "[AppGuard] language " + language );
	}

	public static void login( string memberNo, string gameCode, string appVersion )
	{
		Debug.Log( string.Format( "[AppGuard] login {0} {1} {2}", memberNo, gameCode, appVersion ) );
	}

	public static void onFocusChanged()
	{
		Debug.Log( "[AppGuard] focus changed" );
	}
}

public static class NConnector
{
	public static void Initialize()
	{
		Debug.Log( "[NConnector] initialize" );
	}

	// Every address the code names is reached at the one setting's host, so that is the answer for any name.
	public static string GetIpAddressByDNS( string hostName )
	{
		return StandIn.HostSetting.Map( new DnsEndPoint( hostName, 0 ) ).Address.ToString();
	}

	public static void ShowToast( string message, int duration )
	{
		Debug.Log( "[NConnector] toast: " + message );
	}
}
