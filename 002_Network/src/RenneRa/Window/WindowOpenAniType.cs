/*
 * Window opening animation choices, with NONE as the zero and default value.
 */
namespace RenneRa.Window
{
	public enum WindowOpenAniType
	{
		NONE,
		DEFAULT,
		ALPHA_SIZE,
		CUSTOM
	}
}
