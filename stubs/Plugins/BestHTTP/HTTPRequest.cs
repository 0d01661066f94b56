// Stands in for BestHTTP's HTTPRequest, HTTPResponse and HTTPMethods: a real HTTP call on a worker to the address mapped through StandIn.HostSetting, answered on the main thread.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using BestHTTP.Cookies;
using Connector = BestHTTP.PlatformSupport.TcpClient.General.TcpClient;

namespace BestHTTP
{
	public enum HTTPMethods
	{
		Post
	}

	public delegate void OnRequestFinishedDelegate( HTTPRequest originalRequest, HTTPResponse response );

	public class HTTPRequest
	{
		// One client for every request, so the cookie jar and open connections are shared as in BestHTTP.
		private static readonly HttpClient s_client = new HttpClient( new SocketsHttpHandler
		{
			CookieContainer = CookieJar.Container,
			UseCookies = true,
			ConnectCallback = Connector.ConnectAsync,
			ConnectTimeout = TimeSpan.FromSeconds( 20 )
		} ) { Timeout = TimeSpan.FromSeconds( 60 ) };

		private readonly Uri m_uri;
		private readonly HTTPMethods m_method;
		private readonly OnRequestFinishedDelegate m_callback;

		public byte[] RawData { get; set; }

		public HTTPRequest( Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback )
		{
			m_uri = StandIn.HostSetting.Map( uri );
			m_method = methodType;
			m_callback = callback;
		}

		public HTTPRequest Send()
		{
			HTTPUpdateDelegator.CheckInstance();
			Task.Run( async () =>
			{
				HTTPResponse response = null;
				try
				{
					var message = new HttpRequestMessage( new HttpMethod( m_method.ToString().ToUpperInvariant() ), m_uri );
					if( RawData != null )
						message.Content = new ByteArrayContent( RawData );
					using( var answer = await s_client.SendAsync( message ) )
						response = new HTTPResponse( (int)answer.StatusCode, answer.ReasonPhrase, await answer.Content.ReadAsByteArrayAsync() );
				}
				catch( Exception e )
				{
					// As in BestHTTP, a request that got no answer finishes with a null response.
					Debug.LogWarning( string.Format( "[BestHTTP] {0} {1} failed: {2}", m_method, m_uri, e.Message ) );
				}
				if( m_callback != null )
					HTTPUpdateDelegator.Post( () => m_callback( this, response ) );
			} );
			return this;
		}
	}

	public class HTTPResponse
	{
		private readonly byte[] m_data;

		internal HTTPResponse( int statusCode, string message, byte[] data )
		{
			StatusCode = statusCode;
			Message = message;
			m_data = data;
		}

		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public bool IsSuccess { get { return ( StatusCode >= 200 && StatusCode < 300 ) || StatusCode == 304; } }
		public string DataAsText { get { return m_data == null ? string.Empty : System.Text.Encoding.UTF8.GetString( m_data ); } }
	}
}
