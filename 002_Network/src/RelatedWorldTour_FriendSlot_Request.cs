/// <summary>
/// A request received, on the request page: accepted or rejected.
/// </summary>
public class RelatedWorldTour_FriendSlot_Request : UIComponent_RelatedWorldTour_FriendSlot
{
	public void OnBtnClick_Accept()
	{
		if (null != data)
			LobbyManager.Get().LobbyStatus.TryFriend_Accept(data.FRIEND_ACCOUNT_UID, data.NICKNAME);
	}

	public void OnBtnClick_Reject()
	{
		if (null != data)
			LobbyManager.Get().LobbyStatus.TryFriend_Reject(data.FRIEND_ACCOUNT_UID);
	}
}
