// Stands in for BestHTTP's CookieJar and Cookie: the cookies the server set on the shared HTTP client.
using System;
using System.Collections.Generic;

namespace BestHTTP.Cookies
{
	public static class CookieJar
	{
		internal static readonly System.Net.CookieContainer Container = new System.Net.CookieContainer();

		public static List<Cookie> GetAll()
		{
			var list = new List<Cookie>();
			foreach( System.Net.Cookie cookie in Container.GetAllCookies() )
			{
				if( !cookie.Expired )
					list.Add( new Cookie( cookie.Name, cookie.Value, cookie.Expires ) );
			}
			return list;
		}

		public static void Clear()
		{
			// CookieContainer has no Clear; expired cookies are neither sent nor listed.
			foreach( System.Net.Cookie cookie in Container.GetAllCookies() )
				cookie.Expired = true;
		}
	}

	public class Cookie
	{
		private readonly DateTime m_expires;

		internal Cookie( string name, string value, DateTime expires )
		{
			Name = name;
			Value = value;
			m_expires = expires;
		}

		public string Name { get; private set; }
		public string Value { get; private set; }

		// A session cookie (no Expires or Max-Age) counts as alive, as in BestHTTP.
		public bool WillExpireInTheFuture()
		{
			return m_expires == DateTime.MinValue || m_expires > DateTime.Now;
		}
	}
}
