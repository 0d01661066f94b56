using System;

namespace common.util
{
	/// <summary>
	/// One shared instance of T, made on first use; the client reaches its game data as
	/// singleton&lt;GameDB&gt;.instance.
	/// </summary>
	public class singleton<T> where T : class, new()
	{
		private static readonly Lazy<T> m_instance = new Lazy<T>(() => new T());

		public static T instance
		{
			get { return m_instance.Value; }
		}
	}
}
