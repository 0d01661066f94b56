using UnityEngine.UI;
using RenneRa.Window;

/// <summary>
/// The party made: its friend; start matches the party in a game mode (the button bound to the
/// mode's id), leave breaks the party up.
/// </summary>
public class UI_Window_RelatedWorldTour_FriendPartyMatchingList : UI_Window_RelatedWorldTour
{
	public Text friendText = null;

	public UI_Window_RelatedWorldTour_FriendPartyMatchingList() : base(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST) {}

	public override void ShowWindow(bool isAnimation)
	{
		common.dto.web.FRIEND friend = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.partyFriendData;
		if (null != friendText && null != friend)
			friendText.text = friend.NICKNAME;
		base.ShowWindow(isAnimation);
	}

	public void OnBtnClick_Start(int _game_info_id)
	{
		AbstractGlobalInstance<LobbyManager>.Get().GoToInGame(_game_info_id, NetProcessorManager.NetProcessorType.PartyMatch);
	}

	public void OnBtnClick_Leave()
	{
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_PartyDestroy();
	}
}
