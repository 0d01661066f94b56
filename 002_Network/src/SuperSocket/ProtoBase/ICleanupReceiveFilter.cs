/*
 * Contract that turns a BufferList into a package, covariant in the package type.
 */
namespace SuperSocket.ProtoBase
{
	public interface ICleanupReceiveFilter<out TPackageInfo>
	{
		TPackageInfo ResolvePackage(BufferList data);
	}
}
