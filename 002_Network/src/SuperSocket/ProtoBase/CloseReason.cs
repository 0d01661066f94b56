/*
 * Reasons a connection can close, nine in all, with Unknown as the zero default.
 */
namespace SuperSocket.ProtoBase
{
	public enum CloseReason
	{
		Unknown,
		ServerShutdown,
		ClientClosing,
		ServerClosing,
		ApplicationError,
		SocketError,
		TimeOut,
		ProtocolError,
		InternalError
	}
}
