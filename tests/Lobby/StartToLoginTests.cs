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
		static List<string> RunUntil(string logged)
		{
			using (Patch.Start())
			{
				List<string> log = Frames.StartAsReturningGuest(logged);
				PlayerPrefs.DeleteAll();
				return log;
			}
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
