// The start: does the engine host's part. It registers the scenes, loads scene 0 (or the dev tool's scene
// --scene NAME) and runs frames until the program quits or the frames asked for (--frames N) have run, carrying
// out the user's lines of standard input between them (UserInput); the log goes to standard output.
using System;
using System.Collections.Concurrent;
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
		// The dev tools' scenes.
		Tuple.Create(4, "MapBatchTest", new[] { "GameCamera", "MapBatchTest" }),
		Tuple.Create(5, "TestDice", new[] { "TestDice" }),
		Tuple.Create(6, "DiceAnimationTester", new[] { "DiceAnimationTester" }),
		Tuple.Create(7, "DicePhysicRecorder", new[] { "DicePhysicRecorder" }),
		Tuple.Create(8, "TakeAllStarcardToScreenShot", new[] { "TakeAllStarcardToScreenShot" }),
		Tuple.Create(9, "PatchProcessor_Sample", new[] { "PatchProcessor_Sample" }),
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
		int s = Array.IndexOf(args, "--scene");
		RegisterScenes();
		int scene = s < 0 ? 0 : s + 1 < args.Length ? Engine.SceneIndex(args[s + 1]) : -1;
		if (i >= 0 && (i + 1 >= args.Length || !int.TryParse(args[i + 1], out frames) || frames < 0) || scene < 0)
		{
			Console.Error.WriteLine("usage: player [--frames N] [--agree-terms] [--guest] [--scene NAME]");
			Console.Error.WriteLine("scenes: " + string.Join(", ", Array.ConvertAll(Scenes, x => x.Item2)));
			return 2;
		}
		// A first run stops at the patch window's terms box and login box; these answer them as its
		// buttons do, in the settings the sign-in code reads.
		if (Array.IndexOf(args, "--agree-terms") >= 0)
			PlayerPrefs.SetInt("key_is_agree_terms", 1);
		if (Array.IndexOf(args, "--guest") >= 0)
			PlayerPrefs.SetString("LoginType", "GUEST");
		PlayerPrefs.Save();
		// The lines are read on their own thread, so the frames run on while the user types.
		var lines = new ConcurrentQueue<string>();
		new System.Threading.Thread(() =>
		{
			for (string line; (line = Console.In.ReadLine()) != null;)
				lines.Enqueue(line);
		}) { IsBackground = true }.Start();
		Engine.LoadScene(scene);
		// Frames run at the game's pace, so the servers' answers arrive within the frames that wait on them.
		// One line a frame, as a user's actions are frames apart.
		int run = 0;
		for (; run < frames && !Engine.QuitRequested; run++)
		{
			if (lines.TryDequeue(out string line))
				UserInput.Perform(line);
			Engine.Step();
			System.Threading.Thread.Sleep((int)(Engine.FrameTime * 1000));
		}
		Console.WriteLine("[player] " + run + " frames run, " + (Engine.QuitRequested ? "the program quit" : "frame limit reached"));
		return 0;
	}
}
