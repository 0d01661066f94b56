// Stands in for the SuperSocket.ClientEngine classes the socket handlers use: EasyClient over a real TCP (and TLS) connection to the address mapped through StandIn.HostSetting.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using SuperSocket.ProtoBase;

namespace SuperSocket.ClientEngine
{
	public class ErrorEventArgs : EventArgs
	{
		public ErrorEventArgs( Exception exception )
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}

	public class ProxyEventArgs : EventArgs
	{
	}

	public class SecurityOption
	{
		public SecurityOption( SslProtocols enabledSslProtocols )
		{
			EnabledSslProtocols = enabledSslProtocols;
		}

		public SslProtocols EnabledSslProtocols { get; set; }
		public bool AllowUnstrustedCertificate { get; set; }
		public bool AllowNameMismatchCertificate { get; set; }
	}

	// Connected, Error and Closed, and the package handler, run on the connection's worker thread, as in SuperSocket.
	public class EasyClient
	{
		private Func<byte[], int, int> m_deliver;
		private Socket m_socket;
		private Stream m_stream;
		private readonly object m_sendLock = new object();
		private volatile bool m_connected;
		private volatile bool m_closing;

		public bool IsConnected { get { return m_connected; } }
		public bool NoDelay { get; set; }
		public SecurityOption Security { get; set; }

		public event EventHandler Connected;
		public event EventHandler Closed;
		public event EventHandler<ErrorEventArgs> Error;

		public void Initialize<TPackageInfo>( IReceiveFilter<TPackageInfo> receiveFilter, Action<TPackageInfo> handler )
			where TPackageInfo : IPackageInfo
		{
			// Hands every whole package in buffer[0, count) to the handler; returns how many bytes were taken.
			m_deliver = ( buffer, count ) =>
			{
				int taken = 0;
				while( taken < count )
				{
					var data = new BufferList();
					data.Add( new ArraySegment<byte>( buffer, taken, count - taken ) );
					int rest;
					var package = receiveFilter.Filter( data, out rest );
					if( receiveFilter.State == FilterState.Error )
						throw new ProtocolViolationException( "the receive filter refused the data" );
					if( package == null )
						break;
					taken = count - rest;
					handler( package );
				}
				return taken;
			};
		}

		public void BeginConnect( EndPoint remoteEndPoint )
		{
			m_closing = false;
			Task.Run( () => Run( remoteEndPoint ) );
		}

		public void Send( byte[] data )
		{
			var stream = m_stream;
			if( !m_connected || stream == null )
				throw new InvalidOperationException( "The socket is not connected." );
			try
			{
				lock( m_sendLock )
					stream.Write( data, 0, data.Length );
			}
			catch( Exception e )
			{
				OnError( e );
				Close();
			}
		}

		public void Close()
		{
			m_closing = true;
			var stream = m_stream;
			var socket = m_socket;
			if( stream != null )
				stream.Dispose();
			if( socket != null )
				socket.Dispose();
		}

		private async Task Run( EndPoint remoteEndPoint )
		{
			Stream stream;
			try
			{
				var endPoint = StandIn.HostSetting.Map( remoteEndPoint );
				m_socket = new Socket( endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp ) { NoDelay = NoDelay };
				await m_socket.ConnectAsync( endPoint );
				stream = new NetworkStream( m_socket, true );
				var security = Security;
				if( security != null && security.EnabledSslProtocols != SslProtocols.None )
				{
					var ssl = new SslStream( stream, false, ( sender, certificate, chain, errors ) => ValidateRemoteCertificate( security, certificate, chain, errors ) );
					await ssl.AuthenticateAsClientAsync( StandIn.HostSetting.Host, null, security.EnabledSslProtocols, false );
					stream = ssl;
				}
			}
			catch( Exception e )
			{
				if( m_socket != null )
					m_socket.Dispose();
				if( !m_closing )
					OnError( e );
				return;
			}

			m_stream = stream;
			m_connected = true;
			var connected = Connected;
			if( connected != null )
				connected( this, EventArgs.Empty );

			var buffer = new byte[4096];
			int count = 0;
			try
			{
				while( true )
				{
					if( count == buffer.Length )
						Array.Resize( ref buffer, buffer.Length * 2 );
					int read = await stream.ReadAsync( buffer, count, buffer.Length - count );
					if( read <= 0 )
						break;
					count += read;
					int taken = m_deliver( buffer, count );
					Buffer.BlockCopy( buffer, taken, buffer, 0, count - taken );
					count -= taken;
				}
			}
			catch( Exception e )
			{
				if( !m_closing )
					OnError( e );
			}

			m_connected = false;
			m_stream = null;
			stream.Dispose();
			var closed = Closed;
			if( closed != null )
				closed( this, EventArgs.Empty );
		}

		private void OnError( Exception e )
		{
			var error = Error;
			if( error != null )
				error( this, new ErrorEventArgs( e ) );
		}

		// SuperSocket's rule: a name mismatch passes when allowed; chain errors pass when untrusted certificates are allowed
		// and the only fault is a self-signed root. A root named by the GAME_CA file counts as trusted.
		private bool ValidateRemoteCertificate( SecurityOption security, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors )
		{
			if( ( errors & SslPolicyErrors.RemoteCertificateChainErrors ) != 0 && TrustedByGameCA( certificate ) )
				errors &= ~SslPolicyErrors.RemoteCertificateChainErrors;
			if( security.AllowNameMismatchCertificate )
				errors &= ~SslPolicyErrors.RemoteCertificateNameMismatch;
			if( errors == SslPolicyErrors.None )
				return true;
			if( !security.AllowUnstrustedCertificate || errors != SslPolicyErrors.RemoteCertificateChainErrors )
				return false;
			foreach( var status in chain.ChainStatus )
			{
				bool selfSigned = certificate.Subject == certificate.Issuer && status.Status == X509ChainStatusFlags.UntrustedRoot;
				if( !selfSigned && status.Status != X509ChainStatusFlags.NoError )
					return false;
			}
			return true;
		}

		private static bool TrustedByGameCA( X509Certificate certificate )
		{
			string path = Environment.GetEnvironmentVariable( "GAME_CA" );
			if( string.IsNullOrEmpty( path ) || !File.Exists( path ) )
				return false;
			using( var chain = new X509Chain() )
			{
				chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				chain.ChainPolicy.CustomTrustStore.Add( X509CertificateLoader.LoadCertificateFromFile( path ) );
				return chain.Build( new X509Certificate2( certificate ) );
			}
		}
	}
}
