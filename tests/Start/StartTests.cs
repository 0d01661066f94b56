using StandIn;
using Xunit;

namespace Tests.Start
{
	[Collection("Engine")]
	public class StartTests
	{
		// The start job: the player's scenes run from Logo until the patch scene's controller is up.
		[Fact]
		public void Player_goes_from_Logo_to_the_patch_scene()
		{
			Engine.Reset();
			Program.RegisterScenes();
			Engine.LoadScene(0);
			Assert.Equal("Logo", Engine.LoadedSceneName);

			Engine.RunFrames(200);

			Assert.Equal("Patch", Engine.LoadedSceneName);
		}
	}
}
