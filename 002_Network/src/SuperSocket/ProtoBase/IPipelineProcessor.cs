/*
 * Turns incoming byte segments into a ProcessResult, exposes a BufferList Cache, and offers
 * CleanUp.
 */
using System;

namespace SuperSocket.ProtoBase
{
	public interface IPipelineProcessor
	{
		BufferList Cache { get; }

		ProcessResult Process(ArraySegment<byte> segment);

		ProcessResult CleanUp();
	}
}
