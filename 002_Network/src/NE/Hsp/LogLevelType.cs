/*
 * Log levels from DEBUG (zero) up to NONE (four), in their declared order.
 */
namespace NE.Hsp
{
	public enum LogLevelType
	{
		DEBUG,
		INFO,
		WARN,
		ERROR,
		NONE
	}
}
