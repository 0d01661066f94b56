// Stands in for BestHTTP's HTTPUpdateDelegator: the hidden object whose Update hands finished requests to their callbacks on the main thread.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
	internal class HTTPUpdateDelegator : MonoBehaviour
	{
		private static HTTPUpdateDelegator s_instance;
		private static readonly ConcurrentQueue<Action> s_finished = new ConcurrentQueue<Action>();

		internal static void CheckInstance()
		{
			if( s_instance != null )
				return;
			var go = new GameObject( "HTTP Update Delegator" );
			DontDestroyOnLoad( go );
			s_instance = go.AddComponent<HTTPUpdateDelegator>();
		}

		internal static void Post( Action callback )
		{
			s_finished.Enqueue( callback );
		}

		private void Update()
		{
			Action callback;
			while( s_finished.TryDequeue( out callback ) )
				callback();
		}
	}
}
