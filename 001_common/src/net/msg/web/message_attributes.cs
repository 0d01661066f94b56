using System;

namespace common.net.msg
{
	// The four attributes every web request carries (see request.cs); the web client reads them to
	// find the path to post to, the message kind, the access level and the transaction mode.
	[AttributeUsage(AttributeTargets.Class)]
	public class uriAttribute : Attribute
	{
		public string path;
		public uriAttribute(string path)
		{
			this.path = path;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class messageAttribute : Attribute
	{
		public message_type type;
		public messageAttribute(message_type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class accessAttribute : Attribute
	{
		public permitted level;
		public accessAttribute(permitted level)
		{
			this.level = level;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class transactionAttribute : Attribute
	{
		public trans type;
		public transactionAttribute(trans type)
		{
			this.type = type;
		}
	}
}
