/*
 * Turns "host:port" strings into a host/port pair and a resolved IPAddress. ResolveDNS first runs
 * ParseAddressInfo to get the port. It then hands the whole URL to ResolvedIPAddress, which builds
 * a Uri through GetURI and resolves its host. A literal IP is used directly; otherwise the native
 * resolver is tried before the managed Dns lookup. Failures are logged and returned as null rather
 * than thrown.
 */
using UnityEngine;
using System;
using System.Net;

using BestHTTP.PlatformSupport.TcpClient.General;


//! @brief 풀 어드레스 { 192.168.0.1:9100 }
public class NetAddressInfo
{
	public string	address;
	public int		port;

	public override string ToString()
	{
		return string.Format("{0}:{1}", address, port);
	}

	/// <summary>
	/// Any exception while reading the OS flag is treated as no IPv6 support.
	/// </summary>
	public static bool IsSupportsIPv6()
	{
		try
		{
			return System.Net.Sockets.Socket.OSSupportsIPv6;
		}
		catch (Exception)
		{
		}

		return false;
	}

	//! static
	//	server_url			: public server_ip+"/~~~/" + gate fqdn:gate port" == Extension string
	public static IPAddress ResolveDNS(string _url, out string _ip, out ushort _port)
	{
		// The outs are cleared first, so callers see an empty string and port 0 on every failure
		// path.
		_ip = String.Empty;
		_port = 0;

		Debug.LogFormat("NetAddressInfo::ResolveDNS() Start");
		// 1. _server_url에서 호스트명 획득
		NetAddressInfo tinfo = ParseAddressInfo(_url);
		if ( null == tinfo )
		{
			Debug.LogErrorFormat("Invalid host. used = '{0}'", _url);
			return null;
		}

		// The port comes from ParseAddressInfo but the address comes from the full URL, so the
		// input must also be a form GetURI can turn into an absolute Uri.
		IPAddress addr = ResolvedIPAddress(_url);
		if (null == addr )
		{
			Debug.LogErrorFormat("Failed resolve ip address. used = '{0}'", _url);
			return null;
		}

		_ip = addr.ToString();
		// The int port is narrowed without a range check; for example 70000 becomes 4464.
		_port = (ushort)tinfo.port;

		Debug.LogFormat("NetAddressInfo::ResolveDNS() End\n url = {0}\n IPAddress = {1}\n ip = {2}\n port = {3}", _url, addr, _ip, _port);

		return addr;
	}

	public static NetAddressInfo ParseAddressInfo(string address)
	{
		Debug.LogFormat("NetAddressInfo::ParseAddressInfo() url = '{0}'", address);

		if (string.IsNullOrEmpty(address))
			return null;
		
		// The last colon separates the port, so a scheme colon earlier in the string stays in the
		// host. A result of 0 or below rejects strings with no colon or with a colon at index 0.
		int lPos = address.LastIndexOf(':');
		if (lPos <= 0 || lPos >= address.Length)
			return null;

		string host = address.Substring(0, lPos).Trim();

		if (string.IsNullOrEmpty(host))
			return null;
	
		string portSTR = address.Substring(lPos + 1);

		// Anything after the first slash that follows the port is dropped: "host:9100/gate" yields
		// the port text "9100".
		int idxOfSignEnd = portSTR.IndexOf('/');
		if (idxOfSignEnd > 0)
			portSTR = portSTR.Substring(0, idxOfSignEnd);

		int port;
		// An empty or non-numeric port, as in "host:", makes the whole parse return null.
		if (int.TryParse(portSTR, out port) == false)
			return null;

		var addressInfo = new NetAddressInfo();
		addressInfo.address = host;
		addressInfo.port = port;

		return addressInfo;
	}

	// google.com 도메인을 standard dns로 ip 변환
	public static IPAddress ResolvedIPAddress(string _server_url)
	{
		return ResolvedIPAddress(GetURI(_server_url));
	}

	public static IPAddress ResolvedIPAddress(Uri _uri)
	{
		if (null == _uri)
		{
			Debug.LogError("NetAddressInfo::ResolvedIPAddress() Uri is null.");
			return null;
		}

		Debug.LogFormat("NetAddressInfo::ResolvedIPAddress() url = '{0}'", _uri.Host);

		if (String.IsNullOrEmpty(_uri.Host))
			return null;

		try
		{
			IPAddress tIP = null;
			
			// A host already written as an IP address skips DNS.
			if (IPAddress.TryParse(_uri.Host, out tIP))
				return tIP;

			tIP = NativeDNSResolvedIPAddress(_uri.Host);

			// The managed lookup runs only when the native one gives nothing; exceptions it throws
			// land in the catch below and become null.
			if (null == tIP)
				tIP = ManagedDNSResolvedIPAddress(_uri.Host);

			return tIP;
		}
		catch (Exception ex)
		{
			Debug.LogWarning("NetAddressInfo::ResolvedIPAddress() error = " + ex);
		}

		return null;
	}

	public static Uri GetURI(string _url)
	{
		if (String.IsNullOrEmpty(_url))
			return null;

		Uri tUri = null;

		string url = _url;

		int lPos = _url.LastIndexOf(':');
		if (lPos > 10)
			url = url.Substring(0, lPos);

		try
		{
			// Uri construction throws on relative or malformed text, which is logged and reported
			// as null.
			tUri = new Uri(url);
		}
		catch (Exception ex)
		{
			Debug.LogErrorFormat("ServerIP::GetURI() invliad dns. try = '{0}'\n error : {1}", _url, ex);
			return null;
		}

		return tUri;
	}

	private static IPAddress NativeDNSResolvedIPAddress(string serverNameOrURL)
	{
		Debug.LogFormat("NetAddressInfo::NativeDNSResolvedIPAddress() url = {0}", serverNameOrURL);

		string addrStr = null;

		// NConnector returns the address as text; empty text, or text that does not parse as an
		// IP, counts as no result.
		addrStr = NConnector.GetIpAddressByDNS(serverNameOrURL);

		if (string.IsNullOrEmpty(addrStr))
			return null;

		IPAddress addr = null;

		if (IPAddress.TryParse(addrStr, out addr))
			return addr;

		return null;
	}

	private static IPAddress ManagedDNSResolvedIPAddress(string serverNameOrURL)
	{
		IPAddress[] addrs = Dns.GetHostAddresses(serverNameOrURL);

		if (null != addrs && 0 < addrs.Length)
		{
			// A single result is returned as-is. With several, the unspecified addresses are
			// skipped and the first IPv4 or IPv6 entry wins, so a list holding only other families
			// gives null.
			if (1 == addrs.Length)
			{
				return addrs[0];
			}
			else
			{
				foreach (IPAddress addr in addrs)
				{
					if (addr.Equals(IPAddress.Any) || addr.Equals(IPAddress.IPv6Any))
						continue;

					if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
						|| addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
						return addr;
				}
			}
		}

		return null;
	}

}
