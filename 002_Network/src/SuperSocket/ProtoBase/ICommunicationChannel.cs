/*
 * Channel contract: send one byte segment, or close with a given CloseReason.
 */
using System;

namespace SuperSocket.ProtoBase
{
	public interface ICommunicationChannel
	{
		void Send(ArraySegment<byte> segment);

		void Close(CloseReason reason);
	}
}
