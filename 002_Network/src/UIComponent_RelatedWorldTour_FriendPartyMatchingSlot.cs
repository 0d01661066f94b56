/*
 * Friend slot for party matching. It fills the inherited user info from online-friend data,
 * switches the online and offline markers, and sends a party matching request for that friend on
 * click.
 */
using UnityEngine;
using common.dto.web;
using common.net.msg.web.request;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_FriendPartyMatchingSlot : UIComponent_RelatedWorldTour_FriendSlot
{
	// link member.
	public GameObject onlineObj;
	public GameObject offlineObj;

	ClientLobbyStatus.OnlineFriendData _onlineData = null;

	public void Init( int _index, ClientLobbyStatus.OnlineFriendData _data )
	{
		// Passing null to the base keeps its friend data null, so no daily-present check or login
		// time text is produced there.
		base.Init( _index, null );

		_onlineData = _data;
		if( null != _data )
		{
			InitUserInfo( _data.friendData.NICKNAME, _data.friendData.USE_CHARACTER_ID, _data.friendData.USER_GRADE_ID );
			SetActiveObj( _data.isOnline );
		}
	}

	void SetActiveObj( bool _is_online )
	{
		if( null != onlineObj )
		{
			onlineObj.SetActive( _is_online );
		}

		if( null != offlineObj )
		{
			offlineObj.SetActive( _is_online == false );
		}
	}

	#region Event_Hanlder.

	public void OnBtnClick_Matching()
	{
		// Without data from Init the click does nothing.
		if( null == _onlineData )
		{
			return;
		}

		// 파티 초대.
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_PartyMatching( _onlineData.friendData.FRIEND_ACCOUNT_UID );
	}

	#endregion
}
