/// <summary>
/// Receives focus and pause changes, each handler returning a bool.
/// </summary>
public interface IFocusEvent
{
	bool OnFocus(bool focus);

	bool OnPause(bool pause);
}
