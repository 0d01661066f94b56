namespace common.def
{
	/// <summary>
	/// Where a community notice is shown: in the chat, on the top banner or as a popup.
	/// </summary>
	public enum notice_type
	{
		CHAT = 0,
		TOP = 1,
		POPUP = 2,
	}
}
