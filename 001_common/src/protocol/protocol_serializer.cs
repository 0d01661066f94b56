using System;
using System.IO;

using ProtoBuf;
using ProtoBuf.Meta;

namespace common.protocol
{
	/// <summary>
	/// Writes and reads the game socket's message bodies: protobuf-net's runtime model over the
	/// [ProtoContract] messages.
	/// </summary>
	public class protocol_serializer
	{
		private static readonly RuntimeTypeModel m_model = RuntimeTypeModel.Default;

		public void SerializeWithLengthPrefix(Stream dest, object value, Type type, PrefixStyle style, int field_number)
		{
			m_model.SerializeWithLengthPrefix(dest, value, type, style, field_number);
		}

		public object DeserializeWithLengthPrefix(Stream source, object value, Type type, PrefixStyle style, int field_number)
		{
			return m_model.DeserializeWithLengthPrefix(source, value, type, style, field_number);
		}
	}
}
