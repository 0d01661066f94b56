namespace common.net.msg
{
	/// <summary>
	/// Access levels are ordered, so a higher number passes a check that a lower one passes.
	/// </summary>
	public enum permitted
	{
		nobody = -1,
		anybody = 0,
		user = 1,		//uspAccoutLogin - 로그인이 된 경우 반환되는 레벨
		sysop = 2,		// 개발자
		admin = 3,		// 어드민
		eof = 4,
	}
}
