/*
 * Shows one player on the add page in one of two modes: a recommendation kept in Recommend with an
 * Add button, or a sent request kept as the base's friend data with a Cancel button. Each button
 * sends its request only when that mode's data is set.
 */
using common.dto.web;

/// <summary>
/// A player on the add page: a recommended player to ask, or a request already sent to cancel.
/// </summary>
public class RelatedWorldTour_FriendSlot_Add : UIComponent_RelatedWorldTour_FriendSlot
{
	private FRIEND_RECOMMEND Recommend;

	public override void Clear()
	{
		base.Clear();
		Recommend = null;
	}

	public void Init_Recommend(int _index, FRIEND_RECOMMEND _data)
	{
		Init(_index, null);
		Recommend = _data;
		if (null == _data)
			return;

		InitUserInfo(_data.NICKNAME, _data.USE_CHARACTER_ID, _data.USER_GRADE_ID);
		SetLoginTime(_data.LAST_LOGIN_DATE);
		Helper_Linker.ToggleLinkedObject(this, "Btn", "Add");
	}

	public void Init_Request(int _index, FRIEND _data)
	{
		// Clearing Recommend keeps a slot reused from the recommend list from still answering Add.
		Recommend = null;
		Init(_index, _data);
		Helper_Linker.ToggleLinkedObject(this, "Btn", "Cancel");
	}

	public void OnBtnClick_Add()
	{
		if (null != Recommend)
			LobbyManager.Get().LobbyStatus.TryFriend_Add(Recommend.ACCOUNT_UID, Recommend.NICKNAME);
	}

	public void OnBtnClick_Cancel()
	{
		if (null != data)
			LobbyManager.Get().LobbyStatus.TryFriend_RequstCancel(data.FRIEND_ACCOUNT_UID);
	}
}
