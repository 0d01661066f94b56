/*
 * Builds a package from an IBufferStream; covariant in the package type.
 */
namespace SuperSocket.ProtoBase
{
	public interface IPackageResolver<out TPackageInfo> where TPackageInfo : IPackageInfo
	{
		TPackageInfo ResolvePackage(IBufferStream bufferStream);
	}
}
