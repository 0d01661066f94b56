/*
 * Marks a message as request 0 or response 1; eof is 2, one past.
 */
namespace common.net.msg
{
	public enum message_type
	{
		request = 0,
		response = 1,
		eof = 2,
	}
}
