using common.dto.web;

/// <summary>
/// A friend in the friend list: the day's present to send (isDailyPresent: sent today), the dia
/// once the presents sent reach FriendGiftCount, or in delete mode a delete button.
/// </summary>
public class RelatedWorldTour_FriendSlot : UIComponent_RelatedWorldTour_FriendSlot
{
	// The limit CheckFriend_AllSend stops sending at.
	private bool isGiftFull
	{
		get { return data.PRESENT_COUNT >= common.util.singleton<common.GameDB>.instance.FindConstance("FriendGiftCount"); }
	}

	public void Init(int _index, FRIEND _data, bool _is_delete_mode)
	{
		Init(_index, _data);
		if (_is_delete_mode)
			Helper_Linker.ToggleLinkedObject(this, "Btn", "Delete");
		else if (isGiftFull)
			Helper_Linker.ToggleLinkedObject(this, "Btn", "Dia");
		else
			Helper_Linker.ToggleLinkedObject(this, "Btn", isDailyPresent ? "Present_Done" : "Present");
	}

	public void OnBtnClick_Present()
	{
		if (null != data && !isDailyPresent)
			LobbyManager.Get().LobbyStatus.TryFriend_SendPresent(data.FRIEND_ACCOUNT_UID);
	}

	public void OnBtnClick_ReceiveDia()
	{
		if (null != data && isGiftFull)
			LobbyManager.Get().LobbyStatus.TryFriend_ReceiveDia(data.FRIEND_ACCOUNT_UID);
	}

	public void OnBtnClick_Delete()
	{
		if (null != data)
			LobbyManager.Get().LobbyStatus.TryFriend_Remove(data.FRIEND_ACCOUNT_UID);
	}
}
