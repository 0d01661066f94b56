namespace common.net.msg
{
	/// <summary>
	/// Whether a web call carries one item or several.
	/// </summary>
	public enum trans
	{
		none = 0,
		singular = 1,
		multiple = 2,

		// The web handler keeps one singular call in flight at a time.
		SYNC = singular,
	}
}
