using System;
using System.Collections.Generic;
using System.Reflection;

using ProtoBuf;

namespace common.protocol
{
	/// <summary>
	/// The message id -> message type map the game socket reads and writes bodies by. Every
	/// message is a [ProtoContract] class under common.protocol whose msg_id names its id.
	/// </summary>
	public static class register
	{
		private static readonly Dictionary<message_id, Type> m_types = new Dictionary<message_id, Type>();

		public static void registration()
		{
			lock (m_types)
			{
				foreach (Type type in typeof(register).Assembly.GetTypes())
				{
					PropertyInfo msg_id = type.GetProperty("msg_id");
					if (msg_id != null && msg_id.PropertyType == typeof(message_id) && type.IsDefined(typeof(ProtoContractAttribute), false))
						m_types[(message_id)msg_id.GetValue(Activator.CreateInstance(type))] = type;
				}
			}
		}

		public static Type find(message_id id)
		{
			Type type;
			lock (m_types)
			{
				return m_types.TryGetValue(id, out type) ? type : null;
			}
		}
	}
}
