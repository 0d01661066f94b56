/*
 * Declares messages raised inside the client process about its own connection: a connect request,
 * connected, disconnected and error. They use header and message_attribute like network messages.
 * Their ids, 10000 to 10003, sit far above the 450 to 500 range in cm2c, so id lookups keep them
 * apart.
 */
using System;

using common.protocol;
using common.dto.web;

namespace common
{
namespace net
{
namespace msg
{
namespace game
{
// 클라이언트 프로세스 내부 메세지
public class client_internal
{
	public enum id : UInt16
	{
		ntf_connect = 10000,
		ntf_connected = 10001,
		ntf_disconnected = 10002,
		ntf_error = 10003,
		
		end = 10005
	};
	
	[message_attribute((ushort)id.ntf_connect, transaction.singular)]
	public class ntf_connect : header
	{
		public string ip { get; set; }
		
		public ushort port { get; set; }
		
		// result 저장소.
		public object OnConnectResult { get; set; }

		public ntf_connect() : base() { }
		
		public ntf_connect(ntf_connect value) : base(value)
		{
			ip = value.ip;
			port = value.port;
			OnConnectResult = value.OnConnectResult;
		}
	}

	// 마스터 connect 호출 후 connect됬음을 통보
	[message_attribute((ushort)id.ntf_connected, transaction.singular)]
	public class ntf_connected : header
	{
		public ntf_connected() : base() { }
		
		public ntf_connected(ntf_connected value) : base(value)
		{
		}
	}
			
	[message_attribute((ushort)id.ntf_disconnected, transaction.singular)]
	public class ntf_disconnected : header
	{
		public ntf_disconnected() : base() { }
		
		public ntf_disconnected(ntf_disconnected value) : base(value)
		{
		}
	}
		
	[message_attribute((ushort)id.ntf_error, transaction.singular)]
	public class ntf_error : header
	{
		/// <summary>
		/// An untyped object, null until set; a copy holds the same reference.
		/// </summary>
		public object error_event_args = null;

		public ntf_error() : base() { }

		public ntf_error(ntf_error value) : base(value)
		{
			error_event_args = value.error_event_args;	
		}
	}
}
}
}
}
}
