/*
 * Queue contract with single-item and list Enqueue, both returning bool, and TryDequeue filling a
 * caller's list.
 */
using System.Collections.Generic;

namespace SuperSocket.ClientEngine
{
	public interface IBatchQueue<T>
	{
		bool IsEmpty { get; }

		int Count { get; }

		bool Enqueue(T item);

		bool Enqueue(IList<T> items);

		bool TryDequeue(IList<T> outputItems);
	}
}
