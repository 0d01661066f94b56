// Stands in for the HSP SDK's core (sign-in, mapping, results, settings, device facts): any sign-in answers this device's member number and a fresh ticket.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using NE.Hsp;

public enum HSP_RESULT_CODE
{
	CANCEL = 1,
	SERVER_NETWORK_ERROR,
	SERVER_CONNECTION_FAILED,
	HSP_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO
}

public class HSPResult
{
	private readonly int m_code;
	private readonly string m_message;

	private HSPResult( int code, string message )
	{
		m_code = code;
		m_message = message;
	}

	internal static HSPResult Success()
	{
		return new HSPResult( 0, "success" );
	}

	internal static HSPResult Failure( HSP_RESULT_CODE code, string message )
	{
		return new HSPResult( (int)code, message );
	}

	public bool IsSuccess() { return m_code == 0; }
	public int GetCode() { return m_code; }
	public int GetDetailCode() { return 0; }
	public string GetMessage() { return m_message; }
}

public static class HSPConfiguration
{
	public static HSPLogLevelType LogLevel { get; set; }
	public static HSPLaunchingZoneType LaunchingZone { get; set; }
}

public static class HSPUtil
{
	// This machine, user name and settings file (GAME_PREFS) name the device: the same id, and so the same guest
	// member number, on every run; a player with its own settings file is another device.
	private static byte[] DeviceHash()
	{
		return SHA256.HashData( Encoding.UTF8.GetBytes( Environment.MachineName + "/" + Environment.UserName + "/" + Environment.GetEnvironmentVariable( "GAME_PREFS" ) ) );
	}

	internal static long DeviceMemberNo()
	{
		return 1000000000L + (long)( BitConverter.ToUInt64( DeviceHash(), 16 ) % 9000000000UL );
	}

	public static string GetUniqueDeviceID()
	{
		return new Guid( DeviceHash().AsSpan( 0, 16 ) ).ToString();
	}

	public static string GetCountryCode()
	{
		// The invariant culture's region "IV" is no country.
		string region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
		return region == "IV" ? "US" : region;
	}

	public static string GetSystemLanguageCode()
	{
		string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		return language == "iv" ? "en" : language;
	}
}

public class HSPCore
{
	public enum HSPOAuthProviderType
	{
		GUEST,
		GOOGLE,
		FACEBOOK
	}

	public enum HSPLoginType
	{
		NONE,
		GUEST,
		GOOGLE,
		FACEBOOK
	}

	public enum HSPMappingType
	{
		GOOGLE,
		FACEBOOK
	}

	public interface HSPLoginCB
	{
		void OnLogin( HSPResult result, bool isPlayable );
	}

	public interface HSPLogoutCB
	{
		void OnLogout( HSPResult result );
	}

	public interface HSPResumeCB
	{
	}

	public interface HSPReMappingAndMemberNoCB
	{
		void OnIdpIDMap( HSPResult result, long prevMemberNo );
	}

	private static HSPCore s_instance;

	private readonly HSPServiceProperties m_properties = new HSPServiceProperties();
	private HSPLoginType m_loginType = HSPLoginType.NONE;
	private long m_memberNo;
	private string m_ticket = string.Empty;

	public static bool IsLoggedIn { get { return s_instance != null && s_instance.m_loginType != HSPLoginType.NONE; } }

	public static bool CreateInstance( string configPath )
	{
		if( s_instance == null )
			s_instance = new HSPCore();
		return true;
	}

	public static HSPCore GetInstance()
	{
		return s_instance;
	}

	public long GetMemberNo() { return m_memberNo; }
	public string GetTicket() { return m_ticket; }
	public HSPLoginType GetLoginType() { return m_loginType; }
	public HSPServiceProperties GetServiceProperties() { return m_properties; }

	public void Login( HSPOAuthProviderType providerType, HSPLoginCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			m_memberNo = HSPUtil.DeviceMemberNo();
			m_ticket = Convert.ToBase64String( RandomNumberGenerator.GetBytes( 24 ) );
			m_loginType = (HSPLoginType)Enum.Parse( typeof( HSPLoginType ), providerType.ToString() );
			Debug.Log( string.Format( "[HSP] login {0}: member {1}", m_loginType, m_memberNo ) );
			callback.OnLogin( HSPResult.Success(), true );
		} );
	}

	public void Logout( HSPLogoutCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			m_loginType = HSPLoginType.NONE;
			m_memberNo = 0;
			m_ticket = string.Empty;
			Debug.Log( "[HSP] logout" );
			callback.OnLogout( HSPResult.Success() );
		} );
	}

	public void Resume( HSPResumeCB callback )
	{
		Debug.Log( "[HSP] resume" );
	}

	// Links the signed-in account to the provider: the member number stays, the login type becomes the provider.
	public void RequestMappingToAccount( HSPMappingType mappingType, bool overwrite, HSPReMappingAndMemberNoCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			if( !IsLoggedIn )
			{
				callback.OnIdpIDMap( HSPResult.Failure( HSP_RESULT_CODE.CANCEL, "not signed in" ), 0 );
				return;
			}
			m_loginType = (HSPLoginType)Enum.Parse( typeof( HSPLoginType ), mappingType.ToString() );
			Debug.Log( string.Format( "[HSP] member {0} mapped to {1}", m_memberNo, m_loginType ) );
			callback.OnIdpIDMap( HSPResult.Success(), 0 );
		} );
	}
}

public class HSPServiceProperties
{
	public enum HSPLaunchingState
	{
		HSP_LAUNCHINGSTATE_OK,
		HSP_LAUNCHINGSTATE_GAME_INFO_FAIL,
		HSP_LAUNCHINGSTATE_CLIENT_VERSION_FAIL,
		HSP_LAUNCHINGSTATE_CLIENT_LATESET_VERSION_EXIST,
		HSP_LAUNCHINGSTATE_HANGAME_INSPECTION,
		HSP_LAUNCHINGSTATE_GAME_INSPECTION,
		HSP_LAUNCHINGSTATE_PLATFORM_INSPECTION,
		HSP_LAUNCHINGSTATE_RESOURCE_UPDATE_FAIL,
		HSP_LAUNCHINGSTATE_BLOCKED_DEVICE,
		HSP_LAUNCHINGSTATE_NOT_USABLE_DEVICE,
		HSP_LAUNCHINGSTATE_SERVICE_CLOSED,
		HSP_LAUNCHINGSTATE_INTERNAL_ERROR,
		HSP_LAUNCHINGSTATE_ACCESS_DENIED
	}

	public interface HSPLoadServicePropertiesCB
	{
		void OnServicePropertiesLoad( HSPResult result );
	}

	public HSPLaunchingState GetLaunchingState()
	{
		return HSPLaunchingState.HSP_LAUNCHINGSTATE_OK;
	}

	public void LoadServiceProperties( HSPLoadServicePropertiesCB callback )
	{
		HSPUnityPluginController.Post( () => callback.OnServicePropertiesLoad( HSPResult.Success() ) );
	}
}
