namespace common.util
{
	public static class convert
	{
		/// <summary>
		/// Writes the values as the play logs show lists: [3, 7], or [] when empty.
		/// </summary>
		public static string ConvertIntArrayToString(int[] values)
		{
			return "[" + string.Join(", ", values) + "]";
		}
	}
}
