using common.dto.web;

/// <summary>
/// A friend in the friend list: a daily present to send, or in delete mode a delete button.
/// </summary>
public class RelatedWorldTour_FriendSlot : UIComponent_RelatedWorldTour_FriendSlot
{
	public void Init(int _index, FRIEND _data, bool _is_delete_mode)
	{
		Init(_index, _data);
		if (_is_delete_mode)
			Helper_Linker.ToggleLinkedObject(this, "Btn", "Delete");
		else
			Helper_Linker.ToggleLinkedObject(this, "Btn", isDailyPresent ? "Present" : "Present_Done");
	}

	public void OnBtnClick_Present()
	{
		if (null != data && isDailyPresent)
			LobbyManager.Get().LobbyStatus.TryFriend_SendPresent(data.FRIEND_ACCOUNT_UID);
	}

	public void OnBtnClick_Delete()
	{
		if (null != data)
			LobbyManager.Get().LobbyStatus.TryFriend_Remove(data.FRIEND_ACCOUNT_UID);
	}
}
