using System.Collections.Generic;
using RenneRa.Window;
using Singleton.Component;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests.Window
{
	[Collection("Engine")]
	public class WindowTests
	{
		class Host : MonoBehaviour
		{
		}

		// The lobby's windows are made by id: the Community page from its class, not shown until asked,
		// and made once; an id the factory has no window for comes back null.
		[Fact]
		public void Factory_makes_a_lobby_window_by_id_once_and_it_opens()
		{
			Engine.Reset();
			var factory = new WindowOutGameFactory();
			var swipe = new List<WindowID>();
			factory.GetAllRegistedWindowID_Swipe(ref swipe);
			Assert.Contains(WindowID.SWIPE_WINDOW_COMMUNITY, swipe);

			var made = new List<WindowBase>();
			Host host = new GameObject("host").AddComponent<Host>();
			host.StartCoroutine(factory.CreateWindowAsync(WindowID.SWIPE_WINDOW_COMMUNITY, made.Add));
			host.StartCoroutine(factory.CreateWindowAsync(WindowID.SWIPE_WINDOW_COMMUNITY, made.Add));
			host.StartCoroutine(factory.CreateWindowAsync(WindowID.RELATED_WORLDTOUR_MATCHING_LIST, made.Add));
			Engine.RunFrames(2);

			var window = Assert.IsType<UI_Window_Swipe_Community>(made[0]);
			Assert.Same(window, made[1]);
			Assert.Null(made[2]);
			Assert.Same(window, factory.GetWindow(WindowID.SWIPE_WINDOW_COMMUNITY));
			Assert.False(window.IsShown);

			window.ShowWindow(false);
			Assert.True(window.IsShown && window.gameObject.activeSelf);
		}

		class ProbeWindow : WindowOutGame
		{
			public int Hides;

			public ProbeWindow() : base(WindowID.POPUP_WINDOW_GUIDE)
			{
				OpenAniType = WindowOpenAniType.ALPHA_SIZE;
			}

			public override void HideWindow(bool isAnimation)
			{
				Hides++;
				base.HideWindow(isAnimation);
			}
		}

		// A window is made hidden; shown, it is on the escape list, and the back key (every escape at
		// once here) closes it through its own HideWindow, after its close animation.
		[Fact]
		public void Escape_closes_a_shown_window_through_its_HideWindow_after_the_animation()
		{
			Engine.Reset();
			var window = (ProbeWindow)Engine.AddRootObject(typeof(ProbeWindow));
			Assert.False(window.gameObject.activeSelf);

			window.ShowWindow(true);
			Assert.True(window.IsShown && window.gameObject.activeSelf);

			SingletonComponent<WindowEscapeMgr>.Instance.HideAllWindow();
			Assert.Equal(1, window.Hides);
			Assert.False(window.IsShown);
			Assert.True(window.gameObject.activeSelf);
			Engine.RunFrames(10);
			Assert.False(window.gameObject.activeSelf);

			SingletonComponent<WindowEscapeMgr>.Instance.HideAllWindow();
			Assert.Equal(1, window.Hides);
		}

		// Shown again while its close animation runs, a window stays shown when the animation ends.
		[Fact]
		public void Window_shown_again_during_its_close_animation_stays_shown()
		{
			Engine.Reset();
			var window = (ProbeWindow)Engine.AddRootObject(typeof(ProbeWindow));
			window.ShowWindow(true);
			window.HideWindow(true);
			window.ShowWindow(false);
			Engine.RunFrames(10);

			Assert.True(window.IsShown && window.gameObject.activeSelf);
		}
	}
}
