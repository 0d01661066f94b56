using ProtoBuf;

namespace common.protocol
{
	// Sent by the match and game servers alike when a connection opens.
	[ProtoContract]
	public class sys_connect
	{
		public message_id msg_id { get { return message_id.sys_connect; } }
	}
}

// client -> match server
namespace common.protocol.c2m
{
	[ProtoContract]
	public class req_authentication
	{
		public message_id msg_id { get { return message_id.C2M_REQ_AUTHENTICATION; } }
		[ProtoMember(1)] public string web_session_id;
		[ProtoMember(2)] public string device_id;
	}

	[ProtoContract]
	public class req_join_match
	{
		public message_id msg_id { get { return message_id.C2M_REQ_JOIN_MATCH; } }
		[ProtoMember(1)] public int game_info_id;
	}

	[ProtoContract]
	public class req_cancel_match
	{
		public message_id msg_id { get { return message_id.C2M_REQ_CANCEL_MATCH; } }
	}
}

// match server -> client; result is a common.net.msg.game.result_code
namespace common.protocol.m2c
{
	[ProtoContract]
	public class rep_authentication
	{
		public message_id msg_id { get { return message_id.M2C_REP_AUTHENTICATION; } }
		[ProtoMember(1)] public ushort result;
		// What the client signs in to the game server with.
		[ProtoMember(2)] public string auth_token;
	}

	[ProtoContract]
	public class rep_join_match
	{
		public message_id msg_id { get { return message_id.M2C_REP_JOIN_MATCH; } }
		[ProtoMember(1)] public ushort result;
	}

	// The game server the match was made on, and its stage.
	[ProtoContract]
	public class ntf_succeed_match
	{
		public message_id msg_id { get { return message_id.M2C_NTF_SUCCEED_MATCH; } }
		[ProtoMember(1)] public ushort result;
		[ProtoMember(2)] public string ip;
		[ProtoMember(3)] public int port;
		[ProtoMember(4)] public long stage_uid;
	}

	[ProtoContract]
	public class rep_failed_match
	{
		public message_id msg_id { get { return message_id.M2C_REP_FAILED_MATCH; } }
	}

	[ProtoContract]
	public class rep_cancel_match
	{
		public message_id msg_id { get { return message_id.M2C_REP_CANCEL_MATCH; } }
		[ProtoMember(1)] public ushort result;
	}

	[ProtoContract]
	public class ntf_cancel_match
	{
		public message_id msg_id { get { return message_id.M2C_NTF_CANCEL_MATCH; } }
		[ProtoMember(1)] public ushort result;
	}
}
