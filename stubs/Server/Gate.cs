// Stands in for the web API's side of the sockets: the account a socket's web session signs in as, and the matchmaking gate (valid_enter_stage) that gives out the match server's address.
using common;
using common.net.msg.web;
using request = common.net.msg.web.request;
using response = common.net.msg.web.response;

namespace StandIn.Server
{
	public partial class WebApi
	{
		/// <summary>
		/// The account of the member signed in with this web session; null for a session not signed in.
		/// </summary>
		public Owned AccountOf(string session)
		{
			long member;
			lock (m_sessions)
				return session != null && m_sessions.TryGetValue(session, out member) ? m_members[member] : null;
		}

		public void Gate(string match_host, int match_port)
		{
			On<request.valid_enter_stage, response.valid_enter_stage>((q, a) =>
			{
				var info = GameDB.instance.FindGameInfo(q.gameinfo_id);
				if (info == null || owned.deck_list.Find(deck => deck.DECK_NUM == q.deck_num) == null)
					return result.invalid_parameter;
				if (Account.POLY < info.ReqPoly)
					return result.failed_to_betting_not_enough_poly;
				a.match_ip = match_host;
				a.match_port = (ushort)match_port;
				return result.success;
			});
		}
	}
}
