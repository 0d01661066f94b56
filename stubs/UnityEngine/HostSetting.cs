// Stands in for the game's server addresses: every address the code names is pointed at GAME_HOST (default 127.0.0.1).
using System;
using System.Net;

namespace StandIn
{
	public static class HostSetting
	{
		public static string Host
		{
			get
			{
				string host = Environment.GetEnvironmentVariable("GAME_HOST");
				return string.IsNullOrWhiteSpace(host) ? "127.0.0.1" : host.Trim();
			}
		}

		// Keeps the scheme, port, path and query; replaces the host.
		public static Uri Map(Uri uri)
		{
			return new UriBuilder(uri) { Host = Host }.Uri;
		}

		public static string Map(string url)
		{
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || uri.IsFile)
				return url;
			return Map(uri).ToString();
		}

		public static IPEndPoint Map(EndPoint endPoint)
		{
			int port = endPoint is IPEndPoint ip ? ip.Port : endPoint is DnsEndPoint dns ? dns.Port : 0;
			IPAddress address;
			if (!IPAddress.TryParse(Host, out address))
				address = Dns.GetHostAddresses(Host)[0];
			return new IPEndPoint(address, port);
		}
	}
}
