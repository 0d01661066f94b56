// Stands in for the socket servers' transport: a certificate the program makes itself at start, and TLS listeners of [ushort length][ushort id][body] frames on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace StandIn.Server
{
	public sealed class TlsListener : IDisposable
	{
		private readonly TcpListener m_listener;
		private readonly X509Certificate2 m_certificate;
		private readonly object m_gate;
		private readonly Action<Connection> m_opened;
		private readonly Action<Connection, ushort, byte[]> m_received;
		private readonly Action<Connection> m_closed;

		/// <summary>
		/// The handlers run one at a time under gate, which the server's state shares.
		/// </summary>
		public TlsListener(int port, X509Certificate2 certificate, object gate, Action<Connection> opened, Action<Connection, ushort, byte[]> received, Action<Connection> closed)
		{
			m_certificate = certificate;
			m_gate = gate;
			m_opened = opened;
			m_received = received;
			m_closed = closed;
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			Task.Run(Accept);
		}

		public void Dispose()
		{
			m_listener.Stop();
		}

		/// <summary>
		/// A self-signed certificate for 127.0.0.1 and localhost, written as PEM to the file GAME_CA names (by default
		/// game-ca.cer beside the program, which GAME_CA is then set to), where the socket clients look for the root
		/// they trust.
		/// </summary>
		public static X509Certificate2 MakeCertificate()
		{
			string path = Environment.GetEnvironmentVariable("GAME_CA");
			if (string.IsNullOrEmpty(path))
			{
				path = Path.Combine(AppContext.BaseDirectory, "game-ca.cer");
				Environment.SetEnvironmentVariable("GAME_CA", path);
			}

			using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256);
				var names = new SubjectAlternativeNameBuilder();
				names.AddIpAddress(IPAddress.Loopback);
				names.AddDnsName("localhost");
				request.CertificateExtensions.Add(names.Build());
				request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
				var now = DateTimeOffset.UtcNow;
				using (var made = request.CreateSelfSigned(now.AddDays(-1), now.AddYears(1)))
				{
					File.WriteAllText(path, made.ExportCertificatePem());
					Console.WriteLine("certificate: {0}", path);
					return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
				}
			}
		}

		/// <summary>
		/// Runs action under gate after delay, as the servers' timers do.
		/// </summary>
		public static void Later(object gate, TimeSpan delay, Action action)
		{
			Task.Delay(delay).ContinueWith(_ =>
			{
				lock (gate)
					action();
			});
		}

		private async Task Accept()
		{
			while (true)
			{
				TcpClient tcp;
				try
				{
					tcp = await m_listener.AcceptTcpClientAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(tcp));
			}
		}

		private async Task Serve(TcpClient tcp)
		{
			var connection = new Connection(tcp);
			bool opened = false;
			try
			{
				tcp.NoDelay = true;
				var ssl = new SslStream(tcp.GetStream(), false);
				await ssl.AuthenticateAsServerAsync(m_certificate);
				connection.stream = ssl;
				lock (m_gate)
				{
					opened = true;
					m_opened(connection);
				}

				var header = new byte[common.constant.header.total_size];
				while (await Fill(ssl, header))
				{
					var body = new byte[BitConverter.ToUInt16(header, 0)];
					if (!await Fill(ssl, body))
						break;
					lock (m_gate)
						m_received(connection, BitConverter.ToUInt16(header, common.constant.header.body_size), body);
				}
			}
			catch (Exception e) when (!(e is IOException || e is ObjectDisposedException || e is System.Security.Authentication.AuthenticationException))
			{
				Console.WriteLine("socket {0}: {1}", ((IPEndPoint)m_listener.LocalEndpoint).Port, e);
			}
			catch (Exception)
			{
			}

			connection.Close();
			if (opened)
				lock (m_gate)
					m_closed(connection);
		}

		private static async Task<bool> Fill(Stream stream, byte[] buffer)
		{
			for (int count = 0; count < buffer.Length;)
			{
				int read = await stream.ReadAsync(buffer, count, buffer.Length - count);
				if (read <= 0)
					return false;
				count += read;
			}
			return true;
		}
	}

	public sealed class Connection
	{
		private readonly TcpClient m_tcp;
		internal Stream stream;

		/// <summary>
		/// The account that signed in on this connection, null before.
		/// </summary>
		public Owned owner;

		public Connection(TcpClient tcp)
		{
			m_tcp = tcp;
		}

		public void Send(ushort id, byte[] body)
		{
			var frame = new byte[common.constant.header.total_size + body.Length];
			BitConverter.GetBytes((ushort)body.Length).CopyTo(frame, 0);
			BitConverter.GetBytes(id).CopyTo(frame, common.constant.header.body_size);
			body.CopyTo(frame, common.constant.header.total_size);
			try
			{
				lock (this)
					stream.Write(frame, 0, frame.Length);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
				Close();
			}
		}

		public void Close()
		{
			m_tcp.Close();
		}
	}
}
