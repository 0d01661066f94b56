/*
 * Pairs a host name with a port as an EndPoint, set once at construction.
 */
namespace System.Net
{
	public class DnsEndPoint : EndPoint
	{
		public DnsEndPoint(string host, int port)
		{
			this.Host = host;
			this.Port = port;
		}

		public string Host { get; private set; }
		public int Port { get; private set; }
	}
}
