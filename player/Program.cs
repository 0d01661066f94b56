// The start: does the engine host's part. It registers the scenes, loads scene 0 and runs frames until
// the program quits or the frames asked for (--frames N) have run; the log goes to standard output.
using System;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Program
{
	// Scenes are not written: each is the list of root objects, by class name, that the game's code expects there.
	static readonly Tuple<int, string, string[]>[] Scenes =
	{
		Tuple.Create(0, "Logo", new[] { "Logo" }),
		Tuple.Create(1, "Patch", new[] { "PatchController" }),
		Tuple.Create(2, "Lobby", new[] { "LobbyController" }),
		Tuple.Create(3, "RenneRa_Game", new[] { "GameController" }),
	};

	public static void RegisterScenes()
	{
		Assembly game = Assembly.Load("Network");
		foreach (var scene in Scenes)
		{
			string[] roots = scene.Item3;
			Engine.RegisterScene(scene.Item1, scene.Item2, () =>
			{
				foreach (string name in roots)
				{
					Type type = game.GetType(name);
					if (type == null)
						Debug.LogError("[player] root object " + name + " is not in the build");
					else
						Engine.AddRootObject(type);
				}
			});
		}
	}

	public static int Main(string[] args)
	{
		int frames = int.MaxValue;
		int i = Array.IndexOf(args, "--frames");
		if (i >= 0 && (i + 1 >= args.Length || !int.TryParse(args[i + 1], out frames) || frames < 0))
		{
			Console.Error.WriteLine("usage: player [--frames N] [--agree-terms] [--guest]");
			return 2;
		}
		// A first run stops at the patch window's terms box and login box; these answer them as its
		// buttons do, in the settings the sign-in code reads.
		if (Array.IndexOf(args, "--agree-terms") >= 0)
			PlayerPrefs.SetInt("key_is_agree_terms", 1);
		if (Array.IndexOf(args, "--guest") >= 0)
			PlayerPrefs.SetString("LoginType", "GUEST");
		PlayerPrefs.Save();
		RegisterScenes();
		Engine.LoadScene(0);
		// Frames run at the game's pace, so the servers' answers arrive within the frames that wait on them.
		int run = 0;
		for (; run < frames && !Engine.QuitRequested; run++)
		{
			Engine.Step();
			System.Threading.Thread.Sleep((int)(Engine.FrameTime * 1000));
		}
		Console.WriteLine("[player] " + run + " frames run, " + (Engine.QuitRequested ? "the program quit" : "frame limit reached"));
		return 0;
	}
}
