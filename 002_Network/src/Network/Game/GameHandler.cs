/*
 * Runs the TCP game-server connection on a SuperSocket EasyClient and moves all its events onto
 * the Unity main thread. Socket callbacks (connected, error, closed, decoded packets) only push
 * wheader items into a locked receive queue. Update pops one item per frame, handling internal
 * notices itself and passing game messages to the dispatch handler; then, while connected, it
 * sends one queued outgoing message. AwakeInstance must register the protocol types before any
 * packet is encoded or decoded, and initialize must run before connect.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;

using SuperSocket.ClientEngine;
using SuperSocket.ProtoBase;

using common;
using common.net.msg.game;
using common.protocol;

using Singleton.Component;
using ProtoBuf.Meta;
using UnityEngine;

using BestHTTP.PlatformSupport.TcpClient.General.ClientProxies;
using System.Net;
using BestHTTP.PlatformSupport.TcpClient.General;
using System.Security.Authentication;

using ErrorEventArgs = SuperSocket.ClientEngine.ErrorEventArgs;


namespace Network.Game
{
	using protocol_serializer = common.protocol.protocol_serializer;

	public class GameHandler : SingletonComponent<GameHandler>
	{
		private bool					initialized;
		private EasyClient				m_client;
		/// <summary>
		/// Read and written from both the socket threads and the main thread, so access goes
		/// through connect_state and its lock.
		/// </summary>
		private connection_state		m_connection_state;

		public delegate void			ErrorEventHandler(ErrorEventArgs e);
		private	ErrorEventHandler		_OnError;

		public	protocol_serializer		proto_serializer = new protocol_serializer();

		private Queue<wheader>			m_send_queue;
		private Queue<wheader>			m_recv_queue;

		private object					m_connection_state_lock = new object();
		private object					m_send_queue_lock = new object();
		private object					m_recv_queue_lock = new object();

		private idispatch_w				m_dispatch_handler;

		/// <summary>
		/// Pending result callback of the current connect. It is cleared once it fires with 1 or
		/// -1, and while it is set, errors go to it instead of to the _OnError listeners.
		/// </summary>
		private CallbackInt				_OnConnectResult;

		private	connection_state		connect_state
		{
			get { lock (m_connection_state_lock) { return m_connection_state; } }
			set { lock (m_connection_state_lock) { m_connection_state = value; } }
		}

		public GameHandler()
		{
			// MinValue marks "not paused".
			paused_time = DateTime.MinValue;
		}

		public bool connected
		{
			get { return connect_state == connection_state.connected; }
		}

		public string auth_token { get; set; }

		public DateTime paused_time { get; private set; }

		protected override void AwakeInstance()
		{
			// Fills the id-to-type table that register.find uses in both on_recv and
			// completion_send_stream.
			common.protocol.register.registration();

			UTILS.CheckEventSystem();
		}

		protected override bool InitInstance()
		{
			if (this.initialized)
				return true;

			return initialize();
		}

		protected override void ReleaseInstance()
		{
			close();
		}

		public void Start()
		{
		}

		public void Update()
		{
			// Receive runs before the state check, so connect, error and close notices are still
			// handled while disconnected.
			process_receive();

			if (connect_state != connection_state.connected)
				return;

			process_send();
		}

		public void	OnApplicationPause( bool pause )
		{
			if (pause)
			{
				paused_time = DateTime.UtcNow;
			}
			else
			{
				// With no prior pause, paused_time is MinValue, so the gap is huge and the
				// re-enter branch is taken.
				double elapsedSec = (DateTime.UtcNow - paused_time).TotalSeconds;

				// Short pauses are caught up locally: resuming after 3.2 s calls
				// SetForceSyncFastTime(3.2f), while 5 s or more sends "ForceReEnter".
				if (elapsedSec < 5.0f)
				{
					if (null != AbstractGlobalInstance<GameManager>.Get())
						AbstractGlobalInstance<GameManager>.Get().SetForceSyncFastTime((float)elapsedSec);
				}
				else if (NetProcessorManager.IsValid())
				{
					NetProcessorManager.Instance.SendEvent("ForceReEnter");
				}

				paused_time = DateTime.MinValue;
			}
		}

		// 어플 종료될 때 호출
		public void OnApplicationQuit()
		{
			close();
		}

		private bool initialize()
		{
			if (this.initialized)
			{
				common.log.info("GameHandler already initialized");
				return true;
			}

			m_connection_state = connection_state.disconnected;
			m_send_queue = new Queue<wheader>();
			m_recv_queue = new Queue<wheader>();

			auth_token = string.Empty;

			// TLS 1.0 to 1.2, with certificate name and trust checks on.
			SecurityOption security = new SecurityOption(SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12);
			security.AllowNameMismatchCertificate = false;
			security.AllowUnstrustedCertificate = false;

			m_client = new EasyClient();
			// on_recv runs on the socket's thread once receive_filter has cut a whole frame.
			m_client.Initialize(new receive_filter(), on_recv);
			m_client.Security = security;
			m_client.NoDelay = true;
			m_client.Connected += on_connected;
			m_client.Error += on_error;
			m_client.Closed += on_closed;

			return initialized = true;
		}

		public void connect(string ip, ushort port, CallbackInt OnConnectResult)
		{
			// A second call while connecting is ignored, and its callback never fires.
			if (connect_state == connection_state.connecting)
			{
				log.error("Connecting...");
				return;
			}				

			// Any non-idle session is closed and the call reports -1. The caller must connect
			// again once the close has been processed and the state is disconnected.
			if (connect_state != connection_state.disconnected)
			{
				close();
				log.error("gate disconnect");
				OnConnectResult(-1);
				return;
			}

			// Leftover messages from an earlier session are dropped before the new one starts.
			flush_data();

			connect_state = connection_state.connecting;

			_OnConnectResult = OnConnectResult;

			m_client.BeginConnect(new System.Net.IPEndPoint(System.Net.IPAddress.Parse(ip), port));
		}

		// 게임서버
		private void on_connected(object sender, EventArgs e)
		{
			// Set on the socket thread, so try_send accepts messages at once; the result callback
			// waits for the main thread to pop the notice.
			connect_state = connection_state.connected;

			ntf_connected n = new ntf_connected();
			lock (m_recv_queue_lock)
			{
				m_recv_queue.Enqueue(n);
			}
		}

		private void on_internal_connected()
		{
			// Runs on the main thread from process_receive; the callback is invoked once, then
			// cleared.
			_OnConnectResult(1);
			_OnConnectResult = null;
		}

		// 게임서버
		private void on_error(object sender, ErrorEventArgs e)
		{
			ntf_error n = new ntf_error(e);
			lock (m_recv_queue_lock)
			{
				m_recv_queue.Enqueue(n);
			}
		}

		private void on_internal_error(ErrorEventArgs errorevt)
		{
			ErrorEventArgs e = errorevt as ErrorEventArgs;

			log.error("on error occurred | {0}", e.Exception.Message);

			// A failed connect returns to disconnected so that connect can be called again.
			if (connect_state == connection_state.connecting)
			{
				connect_state = connection_state.disconnected;
			}

			// 연결 완료 처리되지 않았으면;
			if (null != _OnConnectResult)
			{
				// on error!
				_OnConnectResult(-1);
				_OnConnectResult = null;
			}
			// 연결 완료되었으면;
			else if (null != _OnError)
			{
				_OnError(e);
			}
		}

		private void on_recv(BufferedPackageInfo<ushort> package)
		{
			string proto_id = string.Empty;

			try
			{
				if (package.Data.Count <= 0)
				{
					log.error("data count is zero");
					return;
				}

				// receive_filter builds a single segment holding the body, so the first segment is
				// the whole body.
				ArraySegment<byte> segment = package.Data.FirstOrDefault();

				Type type = register.find((common.protocol.message_id)package.Key);
				if (type == null)
				{
					log.error("cannot find message type by key | key[{0}]", package.Key);
					return;
				}
				proto_id = type.ToString();

				// The body carries its own Base128 length prefix, matching the one
				// completion_send_stream writes.
				object proto_data = proto_serializer.DeserializeWithLengthPrefix(new MemoryStream(segment.Array), null, type, ProtoBuf.PrefixStyle.Base128, 0);

				lock (m_recv_queue_lock)
				{
					wheader data = new wheader()
					{
						id = (message_id)package.Key,
						data = proto_data
					};

					m_recv_queue.Enqueue(data);
				}
			}
			catch (Exception ex)
			{
				string exception_message = string.Format(
					"exception occurred while recieve data proto_id[{0}] | exeption[{1}] inner[{2}] | {3} | {4}",
					proto_id,
					ex.Message,
					ex.InnerException == null ? "null" : ex.InnerException.Message,
					ex.Source,
					ex.StackTrace
					);

				Debug.LogError(exception_message);
				ExceptionHandler.Instance.SendLog(exception_message);

				string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_NETWORK_ERROR_EXCEPTION_RESTART");
				string ret_msg = string.Format("{0}", msg);
				Helper_Msgbox.Show_Restart("GameHandler", ret_msg);
			}
		}

		public void close()
		{
			try
			{
				// Only a connected client is closed. The state itself changes later, when the
				// closed notice reaches on_internal_closed.
				if (connect_state == connection_state.connected)
					m_client.Close();
			}
			catch (System.Exception ex)
			{
				string exception_message = string.Format("WebHandler::close() err = {0}", ex);

				Debug.LogError(exception_message);
				ExceptionHandler.Instance.SendLog(exception_message);
			}
		}

		private void on_closed(object sender, EventArgs e)
		{
			ntf_disconnected n = new ntf_disconnected();
			lock (m_recv_queue_lock)
			{
				m_recv_queue.Enqueue(n);
			}
		}

		private void on_internal_closed()
		{
			log.info("session on closed");

			// Clears both queues, so unsent and unprocessed messages are lost on disconnect.
			flush_data();

			connect_state = connection_state.disconnected;
		}

		public bool try_send(message_id msg_id, object d)
		{
			wheader data = new wheader()
			{
				id = msg_id,
				data = d
			};

			if (data == null)
			{
				log.error("data is null");
				return false;
			}

			// Messages can only be queued while connected.
			if (connected == false)
			{
				log.error("not connected");
				return false;
			}

			lock (m_send_queue_lock)
			{
				m_send_queue.Enqueue(data);
			}

			return true;
		}

		private byte[] completion_send_stream(wheader data)
		{			
			MemoryStream ms = new MemoryStream();

			MemoryStream data_ms = new MemoryStream();
			Type type = register.find(data.id);
			proto_serializer.SerializeWithLengthPrefix(data_ms, data.data, type, ProtoBuf.PrefixStyle.Base128, 0);

			// The frame is the first header.body_size bytes of the 8-byte body length from
			// BitConverter, then the 2-byte message id, then the body. receive_filter reads the
			// same layout back.
			ms.Write(BitConverter.GetBytes(data_ms.Length), 0, common.constant.header.body_size);
			byte[] id = BitConverter.GetBytes((ushort)data.id);
			ms.Write(id, 0, id.Length);
			ms.Write(data_ms.ToArray(), 0, data_ms.ToArray().Length);

			byte[] buf = ms.ToArray();
			ms.Close();
			data_ms.Close();

			return buf;
		}

		private void send(wheader data)
		{
			byte[] buf = completion_send_stream(data);
			m_client.Send(buf);
		}

		private void process_send()
		{
			// 전송
			if (m_send_queue == null)
				return;

			lock (m_send_queue_lock)
			{
				if (m_send_queue.Count == 0)
					return;

				// Only one message goes out per Update, so a burst of N sends takes N frames.
				wheader data = m_send_queue.Dequeue();

				send(data);
			}
		}

		private void process_receive()
		{
			// 수신
			if (m_recv_queue == null)
				return;

			// Dispatch runs while holding the receive lock, so socket callbacks wait to enqueue
			// until it returns.
			lock (m_recv_queue_lock)
			{
				if (m_recv_queue.Count == 0)
					return;

				wheader data = m_recv_queue.Dequeue();

				switch (data.id)
				{
					case message_id.NTF_INERNAL_CONNECTED:
					{
						on_internal_connected();
					}
					break;

					case message_id.NTF_DISCONNECTED:
					{
						on_internal_closed();
					}
					break;

					case message_id.NTF_INTERNAL_ERROR:
					{
						ntf_error error = data as ntf_error;
						on_internal_error(error.error_event_args as ErrorEventArgs);
					}
					break;

					default:
					{
						if (m_dispatch_handler == null)
						{
							// With no handler set, the message has already been dequeued and is
							// dropped.
							log.error("net dispatch handler is null, Ignored msg.. msg_id = {0}", data.id);
							return;
						}

						m_dispatch_handler.dispatch(data);
					}
					break;
				}
			}
		}

		private void flush_data()
		{
			lock (m_recv_queue_lock)
			{
				m_recv_queue.Clear();
			}

			lock (m_send_queue_lock)
			{
				m_send_queue.Clear();
			}

			log.info("all send, receive data was flushed");
		}

		public void AddListener_OnError(ErrorEventHandler OnError)
		{
			this._OnError += OnError;
		}

		public void RemoveListener_OnError(ErrorEventHandler OnError)
		{
			this._OnError -= OnError;
		}

		public void SetDispatchHandler(idispatch_w handler)
		{
			m_dispatch_handler = handler;
		}
	}

	/// <summary>
	/// Cuts the incoming stream into frames: a fixed header of header.total_size bytes followed by
	/// a body whose length the header gives.
	/// </summary>
	class receive_filter : FixedHeaderReceiveFilter<BufferedPackageInfo<ushort>>
	{
		public receive_filter()
			: base(common.constant.header.total_size)
		{

		}

		public override BufferedPackageInfo<ushort> ResolvePackage(IBufferStream bufferStream)
		{
			// The stream starts at the header: body length, then message id, both read
			// little-endian.
			ushort body_length = bufferStream.ReadUInt16(true);
			ushort proto_id = bufferStream.ReadUInt16(true);

			byte[] body = new byte[body_length];
			bufferStream.Read(body, 0, body_length);

			IList<ArraySegment<byte>> data = new List<ArraySegment<byte>>();
			data.Add(new ArraySegment<byte>(body));

			return new BufferedPackageInfo<ushort>(proto_id, data);
		}

		protected override int GetBodyLengthFromHeader(IBufferStream bufferStream, int length)
		{
			// The first header field is the body length the base filter waits for before calling
			// ResolvePackage.
			ushort body_length = bufferStream.ReadUInt16(true);

			return body_length;
		}
	}
}
