/*
 * Generic package contract that exposes a Key, covariant in the key type.
 */
namespace SuperSocket.ProtoBase
{
	public interface IPackageInfo<out TKey> : IPackageInfo
	{
		TKey Key { get; }
	}
}
