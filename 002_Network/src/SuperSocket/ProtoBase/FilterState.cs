/*
 * Byte-sized filter status: Normal, which is zero and the default, or Error.
 */
namespace SuperSocket.ProtoBase
{
	public enum FilterState : byte
	{
		Normal,
		Error
	}
}
