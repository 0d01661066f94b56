/*
 * Two handler contracts return a bool: one takes a header, one a wheader.
 */
namespace common.net.msg.game
{
	public interface idispatch
	{
		bool dispatch( header data );
	}

	public interface idispatch_w
	{
		bool dispatch(wheader data);
	}
}
