using System.Collections.Generic;

using ProtoBuf;

// client -> game server
namespace common.protocol.c2g
{
	[ProtoContract]
	public class req_acthentication
	{
		/// <summary>
		/// msg_id has no ProtoMember, so it is never serialized; it only names the message_id this
		/// class travels as.
		/// </summary>
		public message_id msg_id { get { return message_id.req_authentication; } }
		/// <summary>
		/// Tag numbers are the wire format, so changing or reusing one breaks peers built with the
		/// old numbers.
		/// </summary>
		[ProtoMember(1)] public string web_session_id;
		[ProtoMember(2)] public string device_id;
		[ProtoMember(3)] public int gameinfo_id;
	}

	[ProtoContract]
	public class req_join_stage
	{
		public message_id msg_id { get { return message_id.req_join_stage; } }
		[ProtoMember(1)] public string web_session_id;
		[ProtoMember(2)] public string device_id;
		[ProtoMember(3)] public long stage_uid;
	}

	[ProtoContract]
	public class req_reenter_stage
	{
		public message_id msg_id { get { return message_id.req_reenter_stage; } }
		[ProtoMember(1)] public string web_session_id;
		[ProtoMember(2)] public string device_id;
		[ProtoMember(3)] public long stage_uid;
		[ProtoMember(4)] public bool is_gamescene;
	}

	[ProtoContract]
	public class req_validate_stage
	{
		public message_id msg_id { get { return message_id.req_validate_stage; } }
		[ProtoMember(1)] public string web_session_id;
		[ProtoMember(2)] public long stage_uid;
	}

	// The player's answer to g2c.req_player_action.
	[ProtoContract]
	public class rep_player_action
	{
		public message_id msg_id { get { return message_id.rep_player_action; } }
		[ProtoMember(1)] public int action_id;
		/// <summary>
		/// An empty list is written as nothing, and the initializer keeps the field non-null on the
		/// receiving side.
		/// </summary>
		[ProtoMember(2)] public List<long> user_selection_list = new List<long>();
	}

	[ProtoContract]
	public class req_auto_play
	{
		public message_id msg_id { get { return message_id.req_auto_play; } }
		[ProtoMember(1)] public bool bAuto;
	}

	[ProtoContract]
	public class req_exit_game
	{
		public message_id msg_id { get { return message_id.req_exit_game; } }
	}
}
