/*
 * Commands expose a Name; the generic form adds ExecuteCommand, taking a class-typed session and
 * an IPackageInfo package.
 */
using SuperSocket.ProtoBase;

namespace SuperSocket.ClientEngine.Protocol
{
	public interface ICommand
	{
		string Name { get; }
	}
	public interface ICommand<TSession, TPackageInfo> : ICommand where TSession : class where TPackageInfo : IPackageInfo
	{
		void ExecuteCommand(TSession session, TPackageInfo packageInfo);
	}
}
