/*
 * Proxy connector contract: Connect takes an EndPoint, and Completed raises ProxyEventArgs.
 */
using System;
using System.Net;

namespace SuperSocket.ClientEngine
{
	public interface IProxyConnector
	{
		event EventHandler<ProxyEventArgs> Completed;

		void Connect(EndPoint remoteEndPoint);
	}
}
