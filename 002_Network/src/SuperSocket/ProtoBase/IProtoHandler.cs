/*
 * Protocol handler contract: a data encoder, a CanSend check, and closing a channel with a reason.
 */
namespace SuperSocket.ProtoBase
{
	public interface IProtoHandler
	{
		IProtoDataEncoder DataEncoder { get; }

		bool CanSend();

		void Close(ICommunicationChannel channel, CloseReason reason);
	}
}
