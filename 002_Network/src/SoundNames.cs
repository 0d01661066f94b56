/// <summary>
/// The sound players as some callers name them, in Singleton.Sound: the same classes, reached
/// through these names.
/// </summary>
namespace Singleton.Sound
{
	public class PlaySound_Character : global::PlaySound_Character
	{
	}

	public class PlaySound_UI : global::PlaySound_UI
	{
	}

	public class PlaySound_Voice : global::PlaySound_Voice
	{
	}
}
