/*
 * Contract for writing the encoding of any object into an IOutputBuffer.
 */
namespace SuperSocket.ProtoBase.Encoder
{
	public interface IProtoObjectEncoder
	{
		void EncodeObject(IOutputBuffer output, object target);
	}
}
