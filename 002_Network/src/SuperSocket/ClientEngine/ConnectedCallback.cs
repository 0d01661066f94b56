/*
 * Delegate signature taking a Socket, a caller state object and SocketAsyncEventArgs.
 */
using System.Net.Sockets;

namespace SuperSocket.ClientEngine
{
	public delegate void ConnectedCallback(Socket socket, object state, SocketAsyncEventArgs e);
}
