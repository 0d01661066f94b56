/*
 * Generic delegate taking a client session and a package info, returning nothing.
 */
namespace SuperSocket.ClientEngine.Protocol
{
	public delegate void CommandDelegate<TClientSession, TPackageInfo>(TClientSession session, TPackageInfo packageInfo);
}
