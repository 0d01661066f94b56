using System.Collections.Generic;
using Singleton.Data;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests.Start
{
	[Collection("Engine")]
	public class LifeCycleTests
	{
		// Logo leaves through NextScene: the scene after the active one replaces it, and the loader,
		// which lives across scenes, finishes its task list there.
		[Fact]
		public void NextScene_replaces_the_active_scene_and_the_loader_finishes()
		{
			Engine.Reset();
			var built = new List<string>();
			Engine.RegisterScene(0, "First", () => built.Add("First"));
			Engine.RegisterScene(1, "Second", () => built.Add("Second"));
			Engine.LoadScene(0);
			new GameObject("in first");

			LoadTaskMgr.NextScene(LoadPageType.None);
			Assert.True(LoadTaskMgr.Instance.IsLoading);
			Engine.RunFrames(3);

			Assert.Equal(new[] { "First", "Second" }, built);
			Assert.Equal(1, Engine.LoadedScene);
			Assert.Null(GameObject.Find("in first"));
			Assert.False(LoadTaskMgr.Instance.IsLoading);
		}

		// Logo waits for the fade-out callback; the fade must report in, then out, once per start,
		// and must be startable again after its object was switched off mid-fade.
		[Fact]
		public void Fade_reports_in_then_out_and_restarts_after_a_disable()
		{
			Engine.Reset();
			var go = new GameObject("fade");
			var fade = go.AddComponent<CanvasFadeEffect>();
			fade.fadeInTransTime = 0.5f;
			fade.fixedTime = 0.5f;
			fade.fadeOutTransTime = 0.5f;
			var calls = new List<string>();
			fade.SetCallback(() => calls.Add("in"), () => calls.Add("out"));

			fade.StartFadeProcess();
			fade.StartFadeProcess();
			Engine.RunFrames(10);
			Assert.Empty(calls);
			Engine.RunFrames(50);
			Assert.Equal(new[] { "in", "out" }, calls);
			Assert.Equal(0f, go.GetComponent<CanvasGroup>().alpha);

			calls.Clear();
			fade.StartFadeProcess();
			Engine.RunFrames(5);
			go.SetActive(false);
			go.SetActive(true);
			fade.StartFadeProcess();
			Engine.RunFrames(60);
			Assert.Equal(new[] { "in", "out" }, calls);
		}

		enum Step { Ready, Run }

		// The enum-keyed state machine used by windows and the net processor: the first state added
		// is entered on the first update, and a change applies before that frame's update.
		[Fact]
		public void Enum_states_enter_the_first_state_and_change_before_the_update()
		{
			var calls = new List<string>();
			var flow = new FlowController_State<Step>();
			flow.AddState(Step.Ready, () => calls.Add("enter Ready"), () => calls.Add("update Ready"), () => calls.Add("exit Ready"));
			flow.AddState(Step.Run, () => calls.Add("enter Run"), () => calls.Add("update Run"));

			flow.UpdateState();
			flow.ChangeState(Step.Run);
			flow.UpdateState();

			Assert.Equal(new[] { "enter Ready", "update Ready", "exit Ready", "enter Run", "update Run" }, calls);
			Assert.True(flow.CheckState(Step.Run));
			Assert.False(flow.CheckState(Step.Ready));
		}

		// The patch screen's texts come from the data file that ships with the code; a text takes
		// its arguments only when their number matches its slots, and a missing key shows as #KEY.
		[Fact]
		public void Localization_reads_the_start_texts_from_the_shipped_file()
		{
			Engine.Reset();
			Localization loc = SingletonData<Localization>.Instance;
			loc.Initialize();
			loc.SetLanguage(Language.ENGLISH);

			Assert.Equal("Checking the version.", loc.GetLocalizeStr("lobby_login_download_check_ver"));
			Assert.Equal("12.50MB of additional data will be downloaded.", loc.GetLocalizeStr("KEY_PATCH_DOWNLOAD_NOTICE", 12.5f.ToString("F2")));
			Assert.Equal("{0}MB of additional data will be downloaded.", loc.GetLocalizeStr("KEY_PATCH_DOWNLOAD_NOTICE", "1", "2"));
			Assert.Equal("An error occurred while patching.\nThe game will restart.", loc.GetLocalizeStr("KEY_RESTART_GAME__PATCH_ERROR"));
			Assert.Equal("#NO_SUCH_KEY", loc.GetLocalizeStr("no_such_key"));
		}
	}
}
