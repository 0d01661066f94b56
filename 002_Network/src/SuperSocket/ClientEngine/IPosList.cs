/*
 * Full generic list contract that adds a readable and settable integer Position.
 */
using System.Collections;
using System.Collections.Generic;

namespace SuperSocket.ClientEngine
{
	public interface IPosList<T> : IEnumerable, ICollection<T>, IList<T>, IEnumerable<T>
	{
		int Position { get; set; }
	}
}
