/*
 * Contract for objects that take a byte buffer given as an ArraySegment.
 */
using System;

namespace SuperSocket.ClientEngine
{
	public interface IBufferSetter
	{
		void SetBuffer(ArraySegment<byte> bufferSegment);
	}
}
