using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The server list the patch step downloads: for each game server type, the addresses of its
/// match, web and chat servers, whether it is under inspection (maintenance) and whether it takes
/// coupons.
/// </summary>
public static class ServerConfig
{
	public class ServerInfo
	{
		public string GameServer;
		public string SecondGameServer;
		public string ChatServer;
		public bool Inspection;
		public string InspectionURL;
		public bool Coupon;
	}

	// Written by a server selection of an earlier run, as the type's number.
	private const string KEY_LAST_SERVICE_GAME_SERVER = "last_service_game_server";

	private static Dictionary<GameServerType, ServerInfo> _servers = new Dictionary<GameServerType, ServerInfo>();

	public static GameServerType curGameServerType = GameServerType.Unknown;

	/// <summary>
	/// Text that is not a server list leaves the one loaded before in place and returns false.
	/// </summary>
	public static bool Load(string _text)
	{
		try
		{
			var servers = JsonConvert.DeserializeObject<Dictionary<GameServerType, ServerInfo>>(_text);
			if (null == servers)
				return false;

			_servers = servers;
			Debug.LogFormat("ServerConfig loaded. servers = '{0}'", string.Join(", ", _servers.Keys));
			return true;
		}
		catch (Exception e)
		{
			Debug.LogErrorFormat("ServerConfig invalid server list. {0}", e.Message);
			return false;
		}
	}

	public static GameServerType LoadLastServiceGameServer()
	{
		GameServerType type = (GameServerType)PlayerPrefs.GetInt(KEY_LAST_SERVICE_GAME_SERVER, (int)GameServerType.Unknown);
		return Enum.IsDefined(typeof(GameServerType), type) ? type : GameServerType.Unknown;
	}

	/// <summary>
	/// Null while the current type is not in the list; the addresses then read as empty.
	/// </summary>
	private static ServerInfo Current
	{
		get
		{
			ServerInfo info;
			return _servers.TryGetValue(curGameServerType, out info) ? info : null;
		}
	}

	public static string CurGameServerIP()
	{
		return null != Current ? Current.GameServer : string.Empty;
	}

	public static string CurSecondGameServerIP()
	{
		return null != Current ? Current.SecondGameServer : string.Empty;
	}

	public static string CurChatServerIP()
	{
		return null != Current ? Current.ChatServer : string.Empty;
	}

	public static bool IsCurrentServerInspection()
	{
		return null != Current && Current.Inspection;
	}

	public static string GetCurrentServerInspectionURL()
	{
		return null != Current ? Current.InspectionURL : string.Empty;
	}

	public static bool IsCurrentServerCoupon()
	{
		return null != Current && Current.Coupon;
	}
}
