using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace common.net.msg.web
{
	/// <summary>
	/// Pairs every web request with its response through the path both carry in their uri
	/// attribute, read once from the assemblies that hold the messages.
	/// </summary>
	public class manager
	{
		private Dictionary<Type, string> m_uri_by_type = new Dictionary<Type, string>();
		private Dictionary<string, Type> m_request_by_uri = new Dictionary<string, Type>();
		private Dictionary<string, Type> m_response_by_uri = new Dictionary<string, Type>();

		public void initialize(Assembly assembly)
		{
			// The messages live in common, which the game built into its own assembly; here they
			// are a library of their own, so both are read.
			foreach (var type in new[] { assembly, typeof(manager).Assembly }.Distinct().SelectMany(a => a.GetTypes()))
			{
				var uri = type.GetCustomAttribute<uriAttribute>(false);
				var kind = type.GetCustomAttribute<messageAttribute>(false);
				if (uri == null || kind == null)
					continue;

				m_uri_by_type[type] = uri.path;
				if (kind.type == message_type.request)
					m_request_by_uri[uri.path] = type;
				else if (kind.type == message_type.response)
					m_response_by_uri[uri.path] = type;
			}
		}

		public string find_uri_by_type(Type type)
		{
			string path;
			return m_uri_by_type.TryGetValue(type, out path) ? path : string.Empty;
		}

		public Type find_request_type(string uri)
		{
			Type type;
			return m_request_by_uri.TryGetValue(uri, out type) ? type : null;
		}

		/// <summary>
		/// A call whose answer carries nothing but the result has no response class of its own:
		/// it is answered with the bare header.
		/// </summary>
		public Type find_response_type(string uri)
		{
			Type type;
			if (m_response_by_uri.TryGetValue(uri, out type))
				return type;
			return m_request_by_uri.ContainsKey(uri) ? typeof(response.header) : null;
		}
	}
}
