/*
 * Supplies server endpoints from ServerConfig and routes BestHTTP TCP connects through the system
 * DNS. The static constructor hooks TcpClient.requestCustomConnect, so a connect request resolves
 * the URI host and passes every returned address to TcpClient.Connect. The game and chat lookups
 * go through NetAddressInfo.ResolveDNS.
 */
using System;
using System.Collections.Generic;
using System.Net;
using BestHTTP.PlatformSupport.TcpClient.General;
using UnityEngine;

public class ServerIP
{
	public enum ServiceType
	{
		NONE,
		LOCAL,
		DEV,
		PUBLIC,
		DRABEBEX,
		TORLAVEX,
		DEV_QA,
		VALDEVEL,
	}

	private static List<IPAddress> customAddrList = new List<IPAddress>();
	private static ServiceType _forceServiceTypeInEditor = ServiceType.NONE;

	public ServerIP()
	{
	}

	static ServerIP()
	{
		BestHTTP.PlatformSupport.TcpClient.General.TcpClient.requestCustomConnect += OnRequestCustomConnect;
	}

	~ServerIP()
	{
		BestHTTP.PlatformSupport.TcpClient.General.TcpClient.requestCustomConnect -= OnRequestCustomConnect;
	}

	static void OnRequestCustomConnect (TcpClient _tcp_instance, Uri _uri, int _port)
	{
		// There is no exception handling here, so a DNS failure from Dns.GetHostAddresses
		// propagates out of the handler.
		IPAddress[] s = Dns.GetHostAddresses(_uri.Host);
		_tcp_instance.Connect(s, _port);
	}

	public static void SetEditorServerIP(ServiceType _new_service_type)
	{
		_forceServiceTypeInEditor = _new_service_type;
	}

	public static GameServerType GetSelectedGameServer()
	{
		GameServerType saveType = ServerConfig.LoadLastServiceGameServer();

		// Falls back to Global when nothing has been saved.
		if(GameServerType.Unknown == saveType)
			return GetDefaultGameServer();
		
		return saveType;
	}

	private static GameServerType GetDefaultGameServer()
	{
		return GameServerType.Global;
	}

	public static void ShowAddress()
	{
	}

	public static bool IsPrivateService()
	{
		return false;
	}

	public static IPAddress GetMatchServerIP(out string _ip, out ushort _port)
	{
		_ip = "192.168.10.86";
		_port = 2012;

		// ResolveDNS resets the outs, so whatever was assigned above is replaced. On failure they
		// come back as an empty string and 0, and null is returned.
		return NetAddressInfo.ResolveDNS(ServerConfig.CurGameServerIP(), out _ip, out _port);
	}

	public static string GetWebServerIP()
	{
		return ServerConfig.CurSecondGameServerIP();
	}

	public static IPAddress GetChatServerIP(out string _ip, out ushort _port)
	{
		_ip = "192.168.10.86";
		_port = 2031;

		// Same contract as GetMatchServerIP, using the chat server address from ServerConfig.
		return NetAddressInfo.ResolveDNS(ServerConfig.CurChatServerIP(), out _ip, out _port);
	}
}
