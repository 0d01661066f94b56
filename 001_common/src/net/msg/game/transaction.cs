/*
 * Three transaction kinds as ints: none 0, singular 1, multiple 2.
 */
namespace common.net.msg.game
{
	public enum transaction
	{
		none = 0,
		singular = 1,
		multiple = 2,
	}
}
