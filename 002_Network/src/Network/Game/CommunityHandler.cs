/*
 * Keeps one TLS socket connection to the chat server and moves messages between it and the game.
 * While the web session is alive, Update reconnects at most once every 2 seconds. Once connected,
 * it sends one queued message per frame and hands every received message to the dispatcher. The
 * socket's receive callback decodes each JSON body onto a locked queue, and try_send puts copies
 * onto a second locked queue, so the two sides meet only through those queues. initialize must run
 * first, because it creates the queues and the client; a closed connection flushes both queues.
 */
namespace Network.Game
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Authentication;
    using System.Text;
    using UnityEngine;
    using common;
    using common.net.msg.game;
    using Newtonsoft.Json;
    using SuperSocket.ClientEngine;
    using SuperSocket.ProtoBase;
    using Singleton;
    using Singleton.Data;
    using Singleton.Component;
    using Network.Web;

    public class CommunityHandler : SingletonComponent<CommunityHandler>
    {
        /// <summary>
        /// Set once initialize finishes, so a second call cannot build another client or replace
        /// the queues.
        /// </summary>
        private bool initialized = false;
        private EasyClient m_client;
        private Queue<header> m_send_queue;
        private Queue<header> m_recv_queue;
        /// <summary>
        /// Each queue has its own lock, because socket callbacks and Update reach them from
        /// separate call paths.
        /// </summary>
        private object m_send_queue_lock = new object();
        private object m_recv_queue_lock = new object();
        private idispatch m_dispatch_handler = null;
        /// <summary>
        /// try_send sets this flag, and on_recv clears it on any incoming packet, whatever its id.
        /// Outside code reads and writes it through IsWaitingResponse.
        /// </summary>
        private bool _isWaitingResponse = false;

        private ErrorEventHandler _OnError;

        /// <summary>
        /// Seconds left before the next connect attempt. It starts at 0, so the first attempt
        /// happens on the first eligible frame.
        /// </summary>
        private float _waittime_try_next_connect = 0;

        public bool connected { 
            get { return m_client == null ? false : m_client.IsConnected; } 
        }

        /// <summary>
        /// True from BeginConnect until the connected or error event fires; new attempts are
        /// refused meanwhile.
        /// </summary>
        private bool connecting { get; set; }

        protected override void AwakeInstance()
        {
        }

        protected override bool InitInstance()
        {
            if(initialized == true)
            {
                return true;
            }

            return initialize();
        }

        protected override void ReleaseInstance()
        {
            // Closing first still runs the channel reset and socket close before the client
            // reference is dropped.
            close();
            m_client = null;
        }
        
        public bool IsWaitingResponse{
            get
            {
                return _isWaitingResponse;
            }
            set
            {
                _isWaitingResponse = value;
            }
        }

        // PAUSE
        public DateTime paused_time { get; private set; }

        public CommunityHandler()
        {
            // MinValue means "not paused"; Update skips the 30-second pause timeout while the
            // value is unchanged.
            paused_time = DateTime.MinValue;
        }

        public void Start()
        {
        }

        public void Update()
        {
            // The reconnect branch runs only while disconnected and while the web session is
            // alive; otherwise the else branch handles the pause timeout and both queues.
            if ( false == connected && SingletonComponent<WebHandler>.Instance.IsAliveSession() == true )
            {
                if (connecting == true)
                {
                    return;
                }

                // Example: after an attempt the wait is 2, so at 60 frames per second it reaches 0
                // after about 120 frames. A null address returns before the wait is reset, so the
                // lookup is retried on the very next frame.
                _waittime_try_next_connect -= Time.deltaTime;
                if (_waittime_try_next_connect > 0f)
                {
                    return;
                }

                if (m_dispatch_handler == null)
                {
                    SetDispatchHandler(new Network.Community.Dispatcher());
                }

                string ip;
                ushort port;
                IPAddress address = ServerIP.GetChatServerIP(out ip, out port);
                if ( null == address )
                {
                    return;
                }
                
                connect(ip, port);
                _waittime_try_next_connect = 2f;
            }
            else
            {
                if (paused_time != DateTime.MinValue)
                {
                    // Once 30 seconds have passed since paused_time, the mark is cleared and the
                    // connection is closed. Queue processing is skipped for that frame.
                    if ((DateTime.UtcNow - paused_time).TotalSeconds >= 30)
                    {
                        log.debug(@"paused timeout");

                        paused_time = DateTime.MinValue;

                        close();

                        return;
                    }
                }

                // Send runs before receive, and each runs once per frame.
                process_send();
                process_receive();
            }
        }

        public void OnApplicationQuit()
        {
            close();
        }

        private bool initialize()
        {
            if (initialized == true)
            {
                log.info(@"GameHandler already initialized");
                return true;
            }

            m_send_queue = new Queue<header>();
            m_recv_queue = new Queue<header>();
            
            SetDispatchHandler(new Network.Community.Dispatcher());

            if ( m_client != null )
            {
                m_client = null;
            }
            
            // The client may negotiate TLS 1.0, 1.1 or 1.2; no other protocol is enabled.
            var security = new SuperSocket.ClientEngine.SecurityOption(
                System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12);
            m_client = new EasyClient();
            // receive_filter turns the byte stream into packages keyed by a ushort, and each
            // package reaches on_recv.
            m_client.Initialize(
                new receive_filter(), 
                (Action<BufferedPackageInfo<ushort>>)on_recv);
            m_client.Security = security;
            // Disables Nagle's algorithm so small chat frames go out without waiting to be
            // coalesced.
            m_client.NoDelay = true;
            m_client.Connected += on_connected;
            m_client.Error += on_error;
            m_client.Closed += on_closed;

            return initialized = true;
        }

        public void connect(string ip, ushort port)
        {
            if ( m_client == null )
            {
                log.error("CommunityHandler::connect() EasyClient is null.");
                return;
            }
            
            // Only on_connected or on_error clears connecting, so calls are refused until one of
            // them fires.
            if (connecting == true)
            {
                log.error(@"Connecting...");
                return;
            }

            if (m_client.IsConnected == false)
            {
                connecting = true;
                // IPAddress.Parse throws on text that is not an IP literal, so ip must already be
                // numeric.
                m_client.BeginConnect(new System.Net.IPEndPoint(System.Net.IPAddress.Parse(ip) , port));
            }
            else
            {
                // Calling connect on a live connection closes it instead of connecting again;
                // Update reconnects afterwards while the session is alive.
                close();
                log.error(@"이미 연결된 상태");
            }
        }

        private void on_connected(object sender, System.EventArgs e)
        {
            var client = (EasyClient)sender;
            connecting = false;
        }

        private void on_error(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
        {
            if (connecting == true)
            {
                // Clearing the flag lets Update retry after its countdown. Listeners added through
                // AddListener_OnError then receive the raw error args.
                connecting = false;
            }

            if (_OnError != null)
            {
                _OnError(e);
            }
        }

        private void on_recv(BufferedPackageInfo<ushort> package)
        {
            string _debug = string.Empty;

            try
            {
                if (package.Data.Count <= 0)
                {
                    log.error(@"data count is zero");
                    return;
                }

                // Only the first data segment is decoded; the package key picks the message type
                // used for deserialization.
                var _origin = package.Data.FirstOrDefault();

                var message_type = extentions.get_message_type(package.Key);
                if (message_type == null)
                {
                    log.error(@"cannot find message type by key | key[{0}]", package.Key);
                    return;
                }

                // QA log 출력용
                _debug = message_type.ToString();

                // 서버 응답이 왔다면 그동안 막혔던 송신을 풀어 다음 메시지를 보낼 수 있도록 함
                _isWaitingResponse = false;

                var msg = JsonConvert.DeserializeObject(
                                Encoding.UTF8.GetString(_origin.Array),
                                message_type
                                ) as header;

                // The decoded message waits here until Update calls process_receive.
                lock (m_recv_queue_lock)
                {
                    m_recv_queue.Enqueue(msg);
                }
            }
            catch(Exception ex)
            {
                // Any failure while decoding is logged locally and reported through
                // ExceptionHandler, and the localized restart box is shown. The packet is dropped.
                string _exception_log = string.Format(@"exception occurred while recieve data | exeption[{0}] inner[{1}] | {2} | {3}",
                    ex.Message, ex.InnerException == null ? @"null" : ex.InnerException.Message, ex.Source, ex.StackTrace);

                log.error(_exception_log);
                UnityEngine.Debug.LogError(_exception_log);
                
                ExceptionHandler.Instance.SendLog(_exception_log);

                string quit_description = SingletonData<Localization>.Instance.GetLocalizeStr("KEY_NETWORK_ERROR_EXCEPTION_RESTART");
                string error_log = quit_description;
                Helper_Msgbox.Show_Restart("CommunityHandler", error_log);
            }
        }

        public void close()
        {
            try
            {
                // Close is requested only on a live connection, but ChatDataMgr.ResetChannel runs
                // on every call.
                if ((m_client != null) && (m_client.IsConnected == true))
                {
                    m_client.Close();
                }
                ChatDataMgr.ResetChannel();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported, never rethrown, so callers such as
                // OnApplicationQuit carry on.
                string _error = string.Format("CommunityHandler::close() err = {0}", ex);
                Debug.LogError(_error);
                ExceptionHandler.Instance.SendLog(_error);
            }
        }

        private void on_closed(object sender, System.EventArgs e)
        {
            log.info(@"session on closed");

            // Clearing both queues means messages queued but not yet sent are lost when the
            // connection closes.
            flush_data();
        }

        public bool try_send(header data)
        {
            if (data == null)
            {
                log.error("data is null");
                return false;
            }

            if (connected == false)
            {
                log.error(@"not connected");
                return false;
            }

            // The flag is set before queueing and stays set until any packet reaches on_recv.
            _isWaitingResponse = true;

            lock (m_send_queue_lock)
            {
                // The copy uses the type's constructor that takes an instance of the same type.
                // Every header type sent here needs such a constructor, or
                // Activator.CreateInstance throws MissingMethodException. Later changes the caller
                // makes to data do not reach the queued copy.
                var cloned_data = Activator.CreateInstance(data.GetType(), data) as header;
                m_send_queue.Enqueue(cloned_data);
            }
            return true;
        }

        /// <summary>
        /// Json 으로 변환 후 Packet 조합 완성.
        /// </summary>
        private byte[] completion_send_stream(header data)
        {
            // Frame layout: the JSON length in constant.header.body_size bytes, a 2-byte message
            // id, then the UTF-8 JSON. Example: a 7-byte JSON body puts 7 in the length field and
            // gives a frame of body_size + 2 + 7 bytes. The length counts only the JSON, not the
            // id.
            var stream = new MemoryStream();
            var json_stream = new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)));

            // 1. Size
            stream.Write(BitConverter.GetBytes((int)json_stream.Length), 0, constant.header.body_size);

            // 2. Message ID
            var message_id = BitConverter.GetBytes((ushort)extentions.get_message_id(data));
            stream.Write(message_id, 0, message_id.Length);

            // 3. Contents
            stream.Write(json_stream.ToArray(), 0, json_stream.ToArray().Length);

            return stream.ToArray();
        }

        private void send(header data)
        {
            if ( m_client == null )
            {
                log.error("CommunityHandler::send() EasyClient is null.");
                return;
            }

            var send_stream = completion_send_stream(data);

            m_client.Send(send_stream);
        }

        private void process_send()
        {
            if (m_send_queue == null)
            {
                return;
            }

            // Only one message leaves per call, so a backlog of n messages takes n frames. send
            // runs inside the lock, so try_send waits until it returns.
            lock (m_send_queue_lock)
            {
                if (m_send_queue.Count == 0)
                {
                    return;
                }

                var data = m_send_queue.Dequeue();

                // send
                send(data);
            }
        }
        
        private void process_receive()
        {
            if (m_recv_queue == null)
            {
                return;
            }

            lock (m_recv_queue_lock)
            {
                if (m_recv_queue.Count == 0)
                {
                    return;
                }

                // Every queued message is drained in one call, and the lock is held during
                // dispatch, so on_recv waits to enqueue until the batch ends. With a null handler,
                // each message is logged and discarded; continue jumps to the loop test.
                do
                {
                    var data = m_recv_queue.Dequeue();

                    if (m_dispatch_handler == null)
                    {
                        log.error(@"net dispatch handler is null");
                        continue;
                    }

                    // The handler's bool result is ignored.
                    m_dispatch_handler.dispatch(data);

                } while (m_recv_queue.Count > 0);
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

            log.info(@"all send, receive data was flushed");
        }

        public void AddListener_OnError(ErrorEventHandler OnError)
        {
            // Delegates combine, so adding the same handler twice makes it run twice; removing one
            // that was never added changes nothing.
            _OnError += OnError;
        }

        public void RemoveListener_OnError(ErrorEventHandler OnError)
        {
            _OnError -= OnError;
        }

        public void SetDispatchHandler(idispatch handler)
        {
            // Replaces any previous handler; null is accepted and makes process_receive discard
            // messages.
            m_dispatch_handler = handler;
        }

        public delegate void ErrorEventHandler(SuperSocket.ClientEngine.ErrorEventArgs e);
    }
}
