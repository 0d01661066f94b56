/*
 * Package contract that exposes its data as a list of byte ArraySegments.
 */
using System;
using System.Collections.Generic;

namespace SuperSocket.ProtoBase
{
	public interface IBufferedPackageInfo
	{
		IList<ArraySegment<byte>> Data { get; }
	}
}
