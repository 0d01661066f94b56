using RenneRa.Window;
using Singleton.Component;

/// <summary>
/// Shown while a match is awaited; the answer to a cancel closes it. The back key does not, as the
/// match would go on.
/// </summary>
public class UI_Window_RelatedWorldTour_MatchingLoading : UI_Window_RelatedWorldTour
{
	public UI_Window_RelatedWorldTour_MatchingLoading() : base(WindowID.RELATED_WORLDTOUR_MATCHING_LOADING, false) {}

	/// <summary>
	/// A party's match is the community server's to cancel; a match alone, the match server's.
	/// </summary>
	public void OnBtnClick_Cancel()
	{
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isParty)
		{
			SingletonComponent<Network.Game.CommunityHandler>.Instance.try_send(new common.net.msg.game.c2cm.req_cancel_party_match());
			return;
		}
		NetProcessor_Match match = SingletonComponent<NetProcessorManager>.Instance.CurrentProcessor as NetProcessor_Match;
		if (null != match)
			match.RequestCancleMatch();
	}
}
