/*
 * Friend slot for party matching. It fills the base slot's user display from an online friend
 * record and shows either the online or the offline object. Its click handler asks the lobby
 * status to start party matching with that friend's account uid.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_Friend_PartyMatchingSlot : UIComponent_RelatedWorldTour_FriendSlot
{
    public GameObject onlineObj;
    public GameObject offlineObj;

    private ClientLobbyStatus.OnlineFriendData _onlineData;

    public void Init(int _index, ClientLobbyStatus.OnlineFriendData _data)
    {
        // The base slot gets only the index; nickname, character and grade come from the friend
        // record below.
        base.Init(_index, null);

        _onlineData = _data;

        // A null record leaves the online/offline objects unchanged and turns OnBtnClick_Matching
        // into a no-op.
        if (null != _data)
        {
            InitUserInfo(_data.friendData.NICKNAME, _data.friendData.USE_CHARACTER_ID, _data.friendData.USER_GRADE_ID);

            SetActiveObj(_data.isOnline);
        }
    }

    private void SetActiveObj(bool _is_online)
    {
        if (null != onlineObj)
        {
            onlineObj.SetActive(_is_online);
        }

        if (null != offlineObj)
        {
            offlineObj.SetActive(!_is_online);
        }
    }

    public void OnBtnClick_Matching()
    {
        if(null == _onlineData)
        {
            return;
        }

        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_PartyMatching(_onlineData.friendData.FRIEND_ACCOUNT_UID);
    }

}
