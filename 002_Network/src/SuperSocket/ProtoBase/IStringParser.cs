/*
 * Splits a source string into a key, a body and a parameter array through out arguments.
 */
namespace SuperSocket.ProtoBase
{
	public interface IStringParser
	{
		void Parse(string source, out string key, out string body, out string[] parameters);
	}
}
