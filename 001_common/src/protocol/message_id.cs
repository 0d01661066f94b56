namespace common.protocol
{
	/// <summary>
	/// Ids of the game and match server messages. Common only carries the type (wheader.id);
	/// the ids come with the game protocol messages.
	/// </summary>
	public enum message_id : System.UInt16
	{
	}
}

// The parameter codecs import this namespace; the commands in it belong to the game protocol.
namespace common.protocol.cmd
{
}
