using System.Collections.Generic;
using GDS_ClientDefine;
using RenneRa.Window;

/// <summary>
/// The matching scheme: the game modes of the game data, each button bound to its mode's id; in a
/// party the mode is matched with the party. The friends button opens the online friends to ask.
/// </summary>
public class UI_Window_RelatedWorldTour_MatchingScheme : UI_Window_RelatedWorldTour
{
	public List<GDS_GameInfo> gameModes { get; private set; }

	public UI_Window_RelatedWorldTour_MatchingScheme() : base(WindowID.RELATED_WORLDTOUR_MATCHING_SCHEME) {}

	public override void ShowWindow(bool isAnimation)
	{
		gameModes = common.GameDB.instance.DB_GameInfo.where(mode => true);
		base.ShowWindow(isAnimation);
	}

	public void OnBtnClick_GameMode(int _game_info_id)
	{
		bool party = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.isParty;
		AbstractGlobalInstance<LobbyManager>.Get().GoToInGame(_game_info_id, party ? NetProcessorManager.NetProcessorType.PartyMatch : NetProcessorManager.NetProcessorType.Match);
	}

	public void OnBtnClick_Friend()
	{
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_Online();
	}
}
