/*
 * Byte-sized processing outcome: Completed, which is zero and the default, Cached or Error.
 */
namespace SuperSocket.ProtoBase
{
	public enum ProcessState : byte
	{
		Completed,
		Cached,
		Error
	}
}
