/*
 * Encoder contract that writes either one byte segment or a list of segments into an
 * IOutputBuffer.
 */
using System;
using System.Collections.Generic;

namespace SuperSocket.ProtoBase
{
	public interface IProtoDataEncoder
	{
		void EncodeData(IOutputBuffer output, ArraySegment<byte> data);

		void EncodeData(IOutputBuffer output, IList<ArraySegment<byte>> data);
	}
}
