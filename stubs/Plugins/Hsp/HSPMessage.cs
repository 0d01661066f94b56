// Stands in for the HSP SDK's push messages and web views: settings are kept and answered, pushes and pages are only reported.
using UnityEngine;
using NE.Hsp;

public static class HSPMessage
{
	public interface HSPSendPushNotificationCB
	{
		void OnPushNotificationSend( HSPResult result );
	}

	public interface HSPSetPushNotificationCB
	{
		void OnPushNotificationSet( HSPResult result );
	}

	public delegate void HSPAdPushAgreementCB( bool adAgreement, bool nightAgreement, HSPResult result );

	private static bool s_push = true;
	private static bool s_ad;
	private static bool s_night;

	public static bool IsEnablePushNotification()
	{
		return s_push;
	}

	public static void SendPushNotification( long memberNo, string message, string sound, HSPSendPushNotificationCB callback )
	{
		Debug.Log( string.Format( "[HSP] push to member {0}: {1}", memberNo, message ) );
		HSPUnityPluginController.Post( () => callback.OnPushNotificationSend( HSPResult.Success() ) );
	}

	public static void SetPushNotification( bool enable, HSPSetPushNotificationCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			s_push = enable;
			callback.OnPushNotificationSet( HSPResult.Success() );
		} );
	}

	public static void SetAdPushAgreement( bool adAgreement, bool nightAgreement, bool showToast, HSPAdPushAgreementCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			s_ad = adAgreement;
			s_night = nightAgreement;
			callback( s_ad, s_night, HSPResult.Success() );
		} );
	}

	public static void GetAdPushAgreement( HSPAdPushAgreementCB callback )
	{
		HSPUnityPluginController.Post( () => callback( s_ad, s_night, HSPResult.Success() ) );
	}
}

public class HSPUiUri
{
	private readonly string m_action;
	private readonly System.Collections.Generic.Dictionary<string, string> m_parameters = new System.Collections.Generic.Dictionary<string, string>();

	internal HSPUiUri( string action )
	{
		m_action = action;
	}

	public void SetParameter( string key, string value )
	{
		m_parameters[key] = value;
	}

	public override string ToString()
	{
		return m_action + "?" + string.Join( "&", m_parameters );
	}
}

public static class HSPUiFactory
{
	public static HSPUiUri GetUiUri( string action )
	{
		return new HSPUiUri( action );
	}
}

public class HSPUiLauncher
{
	private static readonly HSPUiLauncher s_instance = new HSPUiLauncher();

	public static HSPUiLauncher GetInstance()
	{
		return s_instance;
	}

	public bool Launch( HSPUiUri uri )
	{
		Debug.Log( "[HSP] web view: " + uri );
		return true;
	}
}
