/*
 * Filter contract: Filter takes a BufferList, returns a package and outputs rest, alongside State,
 * NextReceiveFilter and Reset.
 */
namespace SuperSocket.ProtoBase
{
	public interface IReceiveFilter<out TPackageInfo> where TPackageInfo : IPackageInfo
	{
		FilterState State { get; }

		IReceiveFilter<TPackageInfo> NextReceiveFilter { get; }

		TPackageInfo Filter(BufferList data, out int rest);

		void Reset();
	}
}
