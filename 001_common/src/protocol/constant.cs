namespace common
{
	public static class constant
	{
		/// <summary>
		/// The frame header on the game and community sockets: the body's length, then the message
		/// id, each a little-endian ushort.
		/// </summary>
		public static class header
		{
			public const int body_size = sizeof(ushort);
			public const int total_size = body_size + sizeof(ushort);
		}
	}
}
