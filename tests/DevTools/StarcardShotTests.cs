using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests.DevTools
{
	[Collection("Engine")]
	public class StarcardShotTests
	{
		// The screenshot tool shows each star card of the chosen kind in turn and captures it, one a second.
		[Fact]
		public void Screenshot_tool_goes_through_the_star_cards()
		{
			Engine.Reset();
			var shots = new List<string>();
			// 27 is the length of "[engine] CaptureScreenshot ", so only the file path is kept.
			Application.LogCallback onLog = (text, stack, type) => { if (text.StartsWith("[engine] CaptureScreenshot ")) shots.Add(text.Substring(27)); };
			Application.logMessageReceived += onLog;
			try
			{
				var go = new GameObject("ScreenShot");
				// Kept inactive until CardType is set, so the tool never starts with the default
				// kind.
				go.SetActive(false);
				new GameObject("Holder").transform.SetParent(go.transform);
				var tool = go.AddComponent<TakeAllStarcardToScreenShot>();
				tool.CardType = GDE_StarCardType.BLACK;
				go.SetActive(true);
				var ids = new List<int>();
				common.util.singleton<common.GameDB>.instance.GetAllStarCardIDs(GDE_StarCardType.BLACK, ref ids);

				// One second per card plus one spare, in frames: with 0.02 s frames, three cards
				// give 200 frames.
				Engine.RunFrames((int)((ids.Count + 1) / Engine.FrameTime));

				Assert.NotEmpty(ids);
				Assert.Equal(ids.Select(id => string.Format("ScreenShots/Starcard_{0}.png", id)), shots);
			}
			finally
			{
				Application.logMessageReceived -= onLog;
			}
		}
	}
}
