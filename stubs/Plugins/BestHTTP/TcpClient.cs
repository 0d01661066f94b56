// Stands in for BestHTTP's TcpClient with the requestCustomConnect hook: opens the HTTP connections, to the address mapped through StandIn.HostSetting.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.PlatformSupport.TcpClient.General
{
	public class TcpClient
	{
		private static readonly TimeSpan s_connectTimeout = TimeSpan.FromSeconds( 20 );

		// When set, the hook connects the client itself (ServerIP.cs resolves the host and calls Connect).
		public static event Action<TcpClient, Uri, int> requestCustomConnect;

		private Socket m_socket;

		public void Connect( IPAddress[] ipAddresses, int port )
		{
			Exception last = new SocketException( (int)SocketError.HostNotFound );
			foreach( var address in ipAddresses )
			{
				var endPoint = StandIn.HostSetting.Map( new IPEndPoint( address, port ) );
				var socket = new Socket( endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp );
				try
				{
					if( !socket.ConnectAsync( endPoint ).Wait( s_connectTimeout ) )
						throw new TimeoutException( "connect to " + endPoint + " timed out" );
					m_socket = socket;
					return;
				}
				catch( Exception e )
				{
					socket.Dispose();
					last = e is AggregateException ? e.InnerException : e;
				}
			}
			throw last;
		}

		internal static async ValueTask<Stream> ConnectAsync( SocketsHttpConnectionContext context, CancellationToken token )
		{
			var client = new TcpClient();
			int port = context.DnsEndPoint.Port;
			var hook = requestCustomConnect;
			if( hook != null )
				hook( client, context.InitialRequestMessage.RequestUri, port );
			else
				client.Connect( await Dns.GetHostAddressesAsync( context.DnsEndPoint.Host, token ), port );
			if( client.m_socket == null )
				throw new IOException( "requestCustomConnect did not connect" );
			return new NetworkStream( client.m_socket, true );
		}
	}
}

namespace BestHTTP.PlatformSupport.TcpClient.General.ClientProxies
{
	// GameHandler.cs imports this namespace and uses nothing from it.
	internal static class Imported
	{
	}
}
