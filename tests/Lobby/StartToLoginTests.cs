using System;
using System.Collections.Generic;
using StandIn;
using StandIn.Server;
using UnityEngine;
using Xunit;

namespace Tests.Lobby
{
	// The start job from the patch scene on: HSP guest sign-in, then the lobby scene up to its login window.
	[Collection("Engine")]
	public class StartToLoginTests
	{
		// A returning guest: terms agreed and GUEST saved, as the patch window's buttons leave them (the test's own call).
		static List<string> RunUntil(string logged)
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("key_is_agree_terms", 1);
			PlayerPrefs.SetString("LoginType", "GUEST");
			var log = new List<string>();
			Application.logMessageReceived += (text, stack, type) => log.Add(text);
			using (Patch.Start())
			{
				Program.RegisterScenes();
				Engine.LoadScene(0);
				Frames.Until(() => log.Exists(l => l.Contains(logged)), 20);
			}
			PlayerPrefs.DeleteAll();
			return log;
		}

		[Fact]
		public void Patch_signs_in_the_saved_guest()
		{
			List<string> log = RunUntil("[HSP] login GUEST: member");

			Assert.Contains(log, l => l.Contains("[HSP] login GUEST: member"));
			Assert.Equal("Patch", Engine.LoadedSceneName);
		}

		[Fact]
		public void Lobby_scene_shows_the_login_window()
		{
			List<string> log = RunUntil("LobbyController::IEnumInitialize() End.");

			// The first lobby loads on top of the patch scene, whose screen covers the lobby's start-up.
			Assert.Equal("Patch", Engine.LoadedSceneName);
			Assert.NotNull(GameObject.Find("LobbyController"));
			Assert.Contains(log, l => l.Contains("LobbyUI::InitializeLobbyUI() login window shown."));
		}
	}
}
