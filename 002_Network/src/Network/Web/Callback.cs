/*
 * Callback signature that receives a web result code and a response header.
 */
namespace Network.Web
{
	public delegate void Callback(common.net.msg.web.result code, common.net.msg.web.response.header resp);
}
