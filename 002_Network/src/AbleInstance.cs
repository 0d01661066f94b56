namespace Singleton
{
	/// <summary>
	/// While false, singletons that do not exist yet are not created (RestartApp switches it off
	/// during teardown).
	/// </summary>
	public static class AbleInstance
	{
		public static bool isAble = true;
	}
}
