/*
 * Sink contract that accepts byte segments either one at a time or as a list.
 */
using System;
using System.Collections.Generic;

namespace SuperSocket.ProtoBase
{
	public interface IOutputBuffer
	{
		void Add(ArraySegment<byte> item);

		void AddRange(IList<ArraySegment<byte>> items);
	}
}
