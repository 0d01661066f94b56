using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using StandIn;
using UnityEngine;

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

		// The start as a returning guest (terms agreed and GUEST saved, as the patch window's buttons leave them: the
		// test's own call) from the Logo scene, until a line is logged (by default, the lobby's login window is up).
		// The log comes back; an exception's line starts with "[Exception]" and holds its stack.
		public static List<string> StartAsReturningGuest(string logged = "LobbyController::IEnumInitialize() End.", int pause_ms = 0)
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("key_is_agree_terms", 1);
			PlayerPrefs.SetString("LoginType", "GUEST");
			var log = new List<string>();
			Application.logMessageReceived += (text, stack, type) => log.Add(type == LogType.Exception ? "[Exception] " + text + stack : text);
			Program.RegisterScenes();
			Engine.LoadScene(0);
			Until(() => log.Exists(l => l.Contains(logged)), 20, pause_ms);
			return log;
		}
	}
}
