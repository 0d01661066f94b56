/*
 * Contract for getting byte arrays by requested size and handing them back through ReturnBuffer.
 */
namespace SuperSocket.ProtoBase
{
	public interface IBufferManager
	{
		byte[] GetBuffer(int size);

		void ReturnBuffer(byte[] buffer);
	}
}
