/*
 * Connection states in order disconnected, connecting, connected; disconnected is the zero
 * default.
 */
namespace Network.Game
{
	public enum connection_state
	{
		disconnected,
		connecting,
		connected
	}
}
