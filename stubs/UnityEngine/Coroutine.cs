// Stands in for Unity's coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	// Waits on the unscaled clock, yielded like a nested routine.
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_until;

		public WaitForSecondsRealtime(float time)
		{
			m_until = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting => Time.realtimeSinceStartup < m_until;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// Yielded like a nested routine: the coroutine waits while keepWaiting holds.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_predicate = predicate;
		}

		public override bool keepWaiting => !m_predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_predicate = predicate;
		}

		public override bool keepWaiting => m_predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;

		public bool isDone => m_done;
		/// <summary>
		/// Jumps from 0 to 1 here; Unity reports values in between while an operation runs.
		/// </summary>
		public float progress => m_done ? 1f : 0f;
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_method;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;			// what the routine waits on
		internal float m_resumeTime;
		internal int m_resumeFrame;
		internal bool m_done;
	}
}
