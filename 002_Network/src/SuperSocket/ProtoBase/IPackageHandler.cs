/*
 * Contract for handling one package whose type implements IPackageInfo.
 */
namespace SuperSocket.ProtoBase
{
	public interface IPackageHandler<TPackageInfo> where TPackageInfo : IPackageInfo
	{
		void Handle(TPackageInfo package);
	}
}
