using System;
using System.Diagnostics;
using System.Threading;
using StandIn;

namespace Tests
{
	// Runs the engine's frames until a condition holds or the real time is up: the servers answer over real sockets,
	// between frames. pause_ms paces the frames; each_frame runs after each one.
	public static class Frames
	{
		public static bool Until(Func<bool> done, double seconds, int pause_ms = 0, Action each_frame = null)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < seconds)
			{
				Engine.Step();
				if (pause_ms > 0)
					Thread.Sleep(pause_ms);
				if (each_frame != null)
					each_frame();
			}
			return done();
		}
	}
}
