using UnityEngine;


/// <summary>
/// UI타입 : 팝업윈도우 - 파티 찾기
/// </summary>
public class UI_PopUpWindow_PartyMatching : UI_PopUpWindow_Base
{
    public UIComponent_UserInfo userInfo;       // 파티를 구하는 내 정보
    public UIComponent_UserInfo freindInfo;     // 파티를 구하는 상대 정보
    public UIComponent_ProgressBar progressBar; // 진행 사항

    private UILinker Linker;    //오브젝트들 참조값
    private common.dto.web.FRIEND _partyFriendData = null; // 매칭 정보 데이터

    public UI_PopUpWindow_PartyMatching()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_PARTY_MATCHING, true)
    {
    }
    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }

    public override void HideWindow(bool isAnimation)
    {
        if (null != progressBar)
        {
            progressBar.Clear();
        }

        _partyFriendData = null;

        base.HideWindow(isAnimation);
    }

    #region public

    /// <summary>
    /// 초기화
    /// </summary>    
    public void Init(long _friend_uid)
    {
        // 프로그래스의 대기시간 종료 블벤트 연결
        if (null != progressBar)
        {
            // Assigned, not added, so repeated Init calls keep a single handler.
            progressBar.eventEndAni = OnProgress_EndAni;
        }

        SetUser();
        // If the friend is not found, _partyFriendData stays null and Cancel only closes the
        // window.
        SetFriend(_friend_uid);
        SetWaitingBar();
    }

    /// <summary>
    /// 파티 찾기 대기시간 초기화
    /// </summary>
    private void SetWaitingBar()
    {

        if (null != progressBar)
        {
            // The bar runs out over the friend's answer time, as on the friend's request window;
            // its end calls OnProgress_EndAni and closes the window.
            progressBar.Init_Ani(0.0F, 1.0F, false, common.util.singleton<common.GameDB>.instance.FindConstance("FriendPartyMatching_WaitTime")); // 시간 갔으면 끊고 종료!
        }
    }

    /// <summary>
    /// 유저 정보 셋팅
    /// </summary>
    private void SetUser()
    {
        if (null != userInfo)
        {
            userInfo.SetGrade(Linker, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountUserGrade());
            userInfo.SetNickName(Linker, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountNickName());
            userInfo.SetUserIcon(Linker, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountCharacterID());
        }
    }

    /// <summary>
    /// 친구 정보 셋팅
    /// </summary>
    private void SetFriend(long _friend_uid)
    {
        _partyFriendData = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindFriend(_friend_uid);
        if (null != _partyFriendData
            && null != freindInfo)
        {
            freindInfo.SetGrade(Linker, _partyFriendData.USER_GRADE_ID, "Friend_Grade_Icon", "Friend_Grade_Text");
            freindInfo.SetNickName(Linker, _partyFriendData.NICKNAME, "FriendName_Text");
            freindInfo.SetUserIcon(Linker, _partyFriendData.USE_CHARACTER_ID, "Friend_Icon");
        }

    }

    #endregion

    #region private

    #region 콜백 (이벤트) 함수
    private void OnProgress_EndAni()
    {
        HideWindow(true);
    }
    #endregion

    #region Button
    /// <summary>
    /// 파티 찾기 취소
    /// </summary>
    public void OnBtnClick_Cancel()
    {
        if (null != _partyFriendData)
        {
            // The cancel is sent only when the friend was found; the window closes either way.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_PartyMatching_Cancel(_partyFriendData.FRIEND_ACCOUNT_UID);
        }

        HideWindow(true);
    }
    #endregion

    #endregion
}
