/*
 * iOS market values; NONE is -1, which makes APPLE the zero default.
 */
namespace NE.Hsp
{
	public enum HSPIOSMarkets
	{
		NONE = -1,
		APPLE,
		_91
	}
}
