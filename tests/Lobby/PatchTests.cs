using System;
using System.IO;
using System.Text;
using StandIn;
using StandIn.Server;
using UnityEngine;
using Xunit;

namespace Tests.Lobby
{
	// The patch steps (PatchProcessor's own OnProcess, run by the tree's sample) against the stand-in CDN on port 80.
	[Collection("Engine")]
	public class PatchTests
	{
		static string ShippedRoot => Path.Combine(AppContext.BaseDirectory, "Resources", "Patch");
		static string VersionFolder => "Bundle/Marble/Real/Android/1_0_1/";

		// True when the sample reached OnComplete (it loads the next scene); false when the patch stopped with an error.
		static bool RunPatch(string root)
		{
			Engine.Reset();
			bool failed = false;
			Application.logMessageReceived += (text, stack, type) => failed |= type == LogType.Error;
			using (Patch.Start(root, Patch.CDN_PORT, Patch.LOG_PORT))
			{
				Engine.RegisterScene(0, "Patch", () => Engine.AddRootObject(typeof(PatchProcessor_Sample)));
				Engine.RegisterScene(1, "Next", () => { });
				Engine.LoadScene(0);
				Frames.Until(() => Engine.LoadedScene != 0 || failed, 10);
			}
			if (root != ShippedRoot)
				Directory.Delete(root, true);
			return Engine.LoadedScene == 1;
		}

		// A copy of the shipped folder with the version's patch list replaced.
		static string Folder(string patchList, string bundleName = null, string bundleText = null)
		{
			string root = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
			foreach (string file in Directory.GetFiles(ShippedRoot, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(root, Path.GetRelativePath(ShippedRoot, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			File.WriteAllText(Path.Combine(root, VersionFolder, "PatchList.json"), patchList);
			if (bundleName != null)
				File.WriteAllText(Path.Combine(root, VersionFolder, bundleName), bundleText);
			return root;
		}

		[Fact]
		public void Patch_reads_the_shipped_server_list()
		{
			Assert.True(RunPatch(ShippedRoot));

			ServerConfig.curGameServerType = GameServerType.Global;
			Assert.Equal("tcp://127.0.0.1:2012", ServerConfig.CurGameServerIP());
			Assert.Equal("http://127.0.0.1:10424/", ServerConfig.CurSecondGameServerIP());
			Assert.Equal("tcp://127.0.0.1:2031", ServerConfig.CurChatServerIP());
			Assert.False(ServerConfig.IsCurrentServerInspection());
		}

		[Fact]
		public void A_newer_game_version_or_a_bad_list_stops_the_patch()
		{
			Assert.False(RunPatch(Folder("{ \"Version\": \"1.0.2\", \"Bundles\": [] }")));
			Assert.False(RunPatch(Folder("not a list")));
		}

		// CRC-32 of "hello" is 0x3610A686: a damaged copy in the cache is fetched again.
		[Fact]
		public void A_damaged_cached_bundle_is_fetched_again()
		{
			BundleMgr.Write("lobby.bundle", Encoding.UTF8.GetBytes("hellO"));
			string list = "{ \"Version\": \"1.0.1\", \"Bundles\": [ { \"Name\": \"lobby.bundle\", \"CRC\": 907060870, \"Size\": 5 } ] }";

			Assert.True(RunPatch(Folder(list, "lobby.bundle", "hello")));
			Assert.Equal("hello", File.ReadAllText(Path.Combine(BundleMgr.CachePath, "lobby.bundle")));
		}
	}
}
