/*
 * Contract for encoding a string message into an IOutputBuffer.
 */
namespace SuperSocket.ProtoBase
{
	public interface IProtoTextEncoder
	{
		void EncodeText(IOutputBuffer output, string message);
	}
}
