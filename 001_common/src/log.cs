using System;

namespace common
{
	/// <summary>
	/// Where common's log lines go; the client hands its own logger to log.initialize.
	/// </summary>
	public interface log_interface
	{
		void debug(string msg);
		void info(string msg);
		void error(string msg);
	}

	public static class log
	{
		private static log_interface m_logger;

		public static void initialize(log_interface logger)
		{
			m_logger = logger;
		}

		public static void debug(string format, params object[] args)
		{
			string msg = make(format, args);
			if (m_logger == null) Console.WriteLine(msg);
			else m_logger.debug(msg);
		}

		public static void info(string format, params object[] args)
		{
			string msg = make(format, args);
			if (m_logger == null) Console.WriteLine(msg);
			else m_logger.info(msg);
		}

		public static void error(string format, params object[] args)
		{
			string msg = make(format, args);
			if (m_logger == null) Console.Error.WriteLine(msg);
			else m_logger.error(msg);
		}

		// A line without arguments is written as it is, so braces in it need no escaping.
		private static string make(string format, object[] args)
		{
			return args == null || args.Length == 0 ? format : string.Format(format, args);
		}
	}
}
