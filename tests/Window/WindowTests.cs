using RenneRa.Window;
using Singleton.Component;
using StandIn;
using Xunit;

namespace Tests.Window
{
	[Collection("Engine")]
	public class WindowTests
	{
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
