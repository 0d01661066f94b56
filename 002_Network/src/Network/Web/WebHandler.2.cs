/*
 * Queues web requests from game code and sends them as JSON POSTs through BestHTTP, at most one
 * send per frame, then hands each decoded reply or error result to the caller's callback. Request
 * validates and enqueues, Update drains one entry per frame through MessageProcessing, and
 * HttpRequest resolves the server address and message path before sending. The in_progress flag is
 * shared by Request and the response lambda; it blocks a new SYNC-type request while an earlier
 * one is in flight. Session state lives in the BestHTTP CookieJar, and a state machine built in
 * AwakeInstance reacts to it, forcing logout and restart once the session stops being alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using UnityEngine;

using Singleton.Component;
using Singleton.Data;
using Network.Game;
using Network.Web.Client;

using common.net.msg.web;
using request = common.net.msg.web.request;
using response = common.net.msg.web.response;

using BestHTTP;
using BestHTTP.Cookies;

using Newtonsoft.Json;

namespace Network.Web
{
	public class WebHandler : SingletonComponent< WebHandler > 
	{
		/// <summary>
		///  메세지 워더 & 프로세스
		/// </summary>
		private manager m_messege_manager = new manager();
		/// <summary>
		/// Pending requests paired with their callbacks: filled by Request, drained one per Update
		/// by MessageProcessing, and cleared on release.
		/// </summary>
		private Queue< wrapped_header > m_messege_queue = new Queue< wrapped_header >();
		/// <summary>
		/// Set the first time IsAliveSession sees more than one cookie, so that warning reaches
		/// ExceptionHandler once per instance.
		/// </summary>
		private bool bSentCookieCount = false;

		/// <summary>
		/// Replaced by ServerIP.GetWebServerIP() at the start of every HttpRequest, so this initial
		/// value, or one set through Address, lasts only until the next send.
		/// </summary>
		private string address = "http://203.0.113.10:10424/";

		/// <summary>
		/// True while a SYNC-type request is in flight. Every response path in HttpRequest clears
		/// it, including the paths of non-SYNC requests.
		/// </summary>
		public bool in_progress { get; private set; }
		public string Address { get { return address; } set { address = value; } }

		/// <summary>
		/// True when the jar holds a cookie named "session" with a non-empty value; unlike
		/// IsAliveSession, expiry is not checked here.
		/// </summary>
		public bool session_exists()
		{
			var cookie_list = CookieJar.GetAll();
			if( cookie_list.Count == 0 )
				return false;

			if( cookie_list.Where( e => e.Name == "session" && e.Value != string.Empty ).Count() == 0 )
				return false;

			return true;
		}

		public string session_id()
		{
			var cookie_list = CookieJar.GetAll();
			if( cookie_list.Count == 0 )
				return string.Empty;

			if( cookie_list.Where( e => e.Name == "session" && e.Value != string.Empty ).Count() == 0 )
				return string.Empty;

			string session_id = string.Empty;

			foreach( var e in cookie_list )
			{
				if( e.Name != "session" ) continue;
				// Splits each session cookie value on '&' and takes the text after the first '='
				// in any part containing "session_id=". For example, "uid=7&session_id=ab12"
				// yields "ab12"; a later match overwrites an earlier one.
				e.Value.Split('&').ToList().ForEach( f => { if( f.IndexOf( "session_id=" ) != -1 ) session_id = f.Split('=')[1]; });
			}

			return session_id;
		}

		/// <summary>
		/// Builds the message type-to-URI tables from this assembly, then empties the cookie jar so
		/// no earlier session is seen. It registers the flow-control states before the first Update
		/// runs them.
		/// </summary>
		protected override void AwakeInstance()
		{
			m_messege_manager.initialize( Assembly.GetExecutingAssembly() );
			in_progress = false;

			CookieJar.Clear();
			if( Debug.isDebugBuild ) _bWriteLog = true;
			MakeFlowContol();
		}

		protected override bool InitInstance()
		{
			return true;
		}

		/// <summary>
		/// Marks the scene disconnected and closes the community connection unless that connection
		/// is itself quitting. It then drops cookies and queued requests; any exception is logged
		/// and reported rather than rethrown, so shutdown carries on.
		/// </summary>
		protected override void ReleaseInstance()
		{
			try 
			{
				SceneSharedData.Instance.IsConnected = false;
				if( !CommunityHandler.IsQuitting() )
				{
					CommunityHandler.Instance.close();
				}

				CookieJar.Clear();
				m_messege_queue.Clear();	
			}
			catch(System.Exception e)
			{
				string err = string.Format( "WebHandler::ReleaseInstance() err = {0}", e );
				Debug.LogError( err );
				ExceptionHandler.Instance.SendLog(err);
			}
		}

		/// <summary>
		/// A session counts as alive when a non-empty "session" cookie exists and the first cookie
		/// in the list has not expired. A true result also sets SceneSharedData.IsConnected.
		/// </summary>
		public bool IsAliveSession()
		{
			var cookie_list = CookieJar.GetAll();
			if( cookie_list.Count == 0 || cookie_list.Where( e => e.Name == "session" && e.Value != string.Empty ).Count() == 0 )
				return false;

			if( cookie_list.Count > 1 && bSentCookieCount == false )
			{
				bSentCookieCount = true;
				ExceptionHandler.Instance.SendLog( "[WebHandler] Cookie Count is over 1" );
			}

			if( !cookie_list[0].WillExpireInTheFuture() )
				return false;				

			SceneSharedData.Instance.IsConnected = true;
			return true;
		}

		public bool HasCookie()
		{
			var cookie_list = CookieJar.GetAll();
			if( cookie_list.Count > 0 ) return true;
			return false;
		}

		/// <summary>
		/// Logs out on the client only and sends nothing to the server; OnLogout is the method that
		/// sends account_logout.
		/// </summary>
		public void WebLogout()
		{
			SceneSharedData.Instance.IsConnected = false;
			CommunityHandler.Instance.close();
			CookieJar.Clear();
		}

		public void OnLogout()
		{
			var account = new request.account_logout();
			// Goes through HttpProtocolManager rather than Request, so in_progress and this
			// class's queue are not involved.
			HttpProtocolManager.GetInstance().Request( account, OnSuccess_Logout, null, true );
		}

		private void OnSuccess_Logout( response.header response )
		{
			var info = response as common.net.msg.web.response.account_logout;
		}

		/// <summary>
		/// _bWriteLog gates WriteLog output. m_latestLog holds only the text of the most recent
		/// non-success HTTP response.
		/// </summary>
		public static bool _bWriteLog = true;
		public static StringBuilder m_latestLog = new StringBuilder();

		private enum StateID {
			NONE,
			READY,
			NORMAL,
			INVALID_SESSION
		};

		private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

		/// <summary>
		/// Advances the state machine first, then sends at most one queued request.
		/// </summary>
		public void Update()
		{
			FlowControl.UpdateState();
			MessageProcessing();
		}

		/// <summary>
		/// Returns false only for a null request or callback. A SYNC request that arrives while
		/// in_progress is set is logged and not queued, yet still returns true, and its callback is
		/// never called. The device id is stamped on the header before it is enqueued.
		/// </summary>
		public bool Request( request.header val, Callback cb )
		{
			if( val == null )
			{
				Debug.LogError( "request header is not nullable" );
				ExceptionHandler.Instance.SendLog( "[WebHandler] request header is not nullable" );
				return false;
			}

			if( cb == null )
			{
				Debug.LogError( "callback is not nullable");
				string err = string.Format( "[WebHandler] callback is not nullable. uri = '{0}'", val.get_uri_path() );
				ExceptionHandler.Instance.SendLog(err);
				return false;
			}

			if( val.get_transaction_type() == common.net.msg.trans.SYNC )
			{
				if( in_progress == true ) 
				{
					Debug.Log( "the message is working on it" );
					string err = string.Format( "[WebHandler] the message is working on it. uri = '{0}'", val.get_uri_path() );
					ExceptionHandler.Instance.SendLog(err);
					return true;
				}
				// Cleared in the response handler, or when a request fails on address or path.
				in_progress = true;
			}

			val.device_uid = SceneSharedData.Instance.DeviceID;
			m_messege_queue.Enqueue( new wrapped_header( val, cb ) );
			return true;
		}

		public void MessageProcessing()
		{
			if( m_messege_queue.Count == 0 ) return;

			var val = m_messege_queue.Dequeue();
			HttpRequest( val );
		}

		private void HttpRequest( wrapped_header val )
		{
			address = ServerIP.GetWebServerIP();
			if( string.IsNullOrEmpty(address) )
			{
				var txt = string.Format( "invalid address | type[{0}]", val.m_header.GetType() );
				// Address and path failures clear in_progress and call back immediately without
				// sending.
				in_progress = false;
				val.m_call_back( result.ERROR_INVALID_ADDRESS, null );
				return;
			}

			var path = m_messege_manager.find_uri_by_type(val.m_header.GetType());
			if( string.IsNullOrEmpty(path) )
			{
				var txt = string.Format( "path not found | type[{0}]", val.m_header.GetType() );
				in_progress = false;
				val.m_call_back( result.ERROR_INVALID_URI, null );
				return;
			}

			var uri = address + path;

			if( Debug.isDebugBuild )
				Debug.LogFormat( "WebHandler::HttpRequest() uri = {0}", uri );

			var request = new HTTPRequest( new System.Uri( uri ), HTTPMethods.Post,
				(originalRequest, response) => 
				{
					WriteLog( "--net : recv : " + val.m_header.ToString() );

					// A null response means no reply arrived and is reported as ERROR_TIMEOUT.
					if( response == null )
					{
						in_progress = false;
						val.m_call_back( result.ERROR_TIMEOUT, null );
					}
					else if( response.IsSuccess )
					{
						string log_proto_id = string.Empty;
						string text = response.DataAsText;
						// The request header, through the message manager, supplies the type that
						// the JSON body is deserialized into.
						var type = val.m_header.get_response_type( m_messege_manager );
						log_proto_id = type.ToString();

						common.net.msg.web.response.header obj = null;
						bool unpacked = false;

						try {
							obj = JsonConvert.DeserializeObject( text, type ) as common.net.msg.web.response.header;
							unpacked = true;
						}
						catch(System.Exception e)
						{
							var err = string.Format( "exception occurred while recieve data proto_id[{0}] | exeption[{1}] inner[{2}] | {3} | {4}", 
								log_proto_id, e.Message, e.InnerException == null ? "null" : e.InnerException.Message, e.Source, e.StackTrace ); 
							Debug.LogError(err);
							ExceptionHandler.Instance.SendLog(err);

							string localText = Localization.Instance.GetLocalizeStr("KEY_NETWORK_ERROR_EXCEPTION_RESTART");
							string msg = localText;
							Helper_Msgbox.Show_Restart("webHandler", msg );
						}

						// Cleared before the callback runs, so the callback can issue a new SYNC
						// request.
						in_progress = false;

						if( unpacked == true )
						{
							// Newtonsoft turns the JSON text "null" into a null object without
							// throwing, which is reported as ERROR_RENDER; otherwise the server's
							// result_code is passed through.
							if( obj == null ) val.m_call_back( result.ERROR_RENDER, obj );
							else val.m_call_back( obj.result_code, obj );
						}
						else
						{
							ExceptionHandler.Instance.SendLog( "[WebHandler] failed unpack.." );
							val.m_call_back( result.ERROR_RENDER, null );
						}
					}
					else
					{
						var t = string.Format( "error occurred while http request | status[{0}] message[{1}]", response.StatusCode, response.Message );
						common.log.error( t );

						// Length is reset before appending, so only this failure's text is kept.
						m_latestLog.Length = 0;
						m_latestLog.Append( t );

						in_progress = false;
						val.m_call_back( result.ERROR_NETWORK, null );
					}

				});

			// The whole request header, including the device_uid set in Request, becomes the UTF-8
			// JSON body of the POST.
			request.RawData = Encoding.UTF8.GetBytes( JsonConvert.SerializeObject( val.m_header ) );
			request.Send();

			WriteLog( "--net : send : " + val.m_header.ToString() );
		}

		private void WriteLog( string sz )
		{
			if( _bWriteLog == true )
			{
				Debug.Log( sz );
			}
		}

		/// <summary>
		/// READY and NORMAL act on each update, while INVALID_SESSION acts once on entry. READY
		/// moves to NORMAL once any cookie exists, and NORMAL moves to INVALID_SESSION when
		/// IsAliveSession turns false.
		/// </summary>
		private void MakeFlowContol()
		{
			FlowControl.AddState( StateID.READY, null,
			  new CallbackEmpty( STATE_READY_OnUpdate ), null );

			FlowControl.AddState( StateID.NORMAL, null,
			  new CallbackEmpty( STATE_NORMAL_OnUpdate ), null );

			FlowControl.AddState( StateID.INVALID_SESSION,
			  new CallbackEmpty( STATE_INVALID_SESSION_OnEnter ), null, null );
		}

		private void STATE_READY_OnUpdate()
		{
			if( HasCookie() )
			{
				FlowControl.ChangeState( StateID.NORMAL );
			}
		}

		private void STATE_NORMAL_OnUpdate()
		{
			if( IsAliveSession() == false )
			{
				FlowControl.ChangeState( StateID.INVALID_SESSION );
			}
		}

		private void STATE_INVALID_SESSION_OnEnter()
		{
			WebLogout();
			LoadTaskMgr.Restart();
		}

		/// <summary>
		/// True when the handler is live and holds a cookie but the session is no longer alive,
		/// which is the same condition that moves NORMAL to INVALID_SESSION. Short-circuit order
		/// checks IsQuitting and IsValid before Instance is touched.
		/// </summary>
		public static bool WillRestart()
		{
			if(	WebHandler.IsQuitting() == false &&
				WebHandler.IsValid() == true &&
				WebHandler.Instance.HasCookie() == true &&
				WebHandler.Instance.IsAliveSession() == false
			) return true;

			return false;
		}
	}
}
