// Stands in for Unity's UnityEngine.Events: invokable events that the UI controls raise.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> m_calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => m_calls.Add(call);
		public void RemoveListener(UnityAction call) => m_calls.Remove(call);
		public void RemoveAllListeners() => m_calls.Clear();
		public int GetListenerCount() => m_calls.Count;

		public void Invoke()
		{
			foreach (UnityAction call in m_calls.ToArray())
				call();
		}

		internal override UnityEventBase Copy()
		{
			var copy = (UnityEvent)MemberwiseClone();
			copy.m_calls = new List<UnityAction>(m_calls);
			return copy;
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => m_calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_calls.Remove(call);
		public void RemoveAllListeners() => m_calls.Clear();
		public int GetListenerCount() => m_calls.Count;

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_calls.ToArray())
				call(arg0);
		}

		internal override UnityEventBase Copy()
		{
			var copy = (UnityEvent<T0>)MemberwiseClone();
			copy.m_calls = new List<UnityAction<T0>>(m_calls);
			return copy;
		}
	}
}
