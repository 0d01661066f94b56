/*
 * HTTP package contract keyed by a string and carrying an HttpHeaderInfo header.
 */
namespace SuperSocket.ProtoBase
{
	public interface IHttpPackageInfo : IPackageInfo<string>, IPackageInfo
	{
		HttpHeaderInfo Header { get; }
	}
}
