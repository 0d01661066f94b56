/*
 * Shows a party invitation from a friend. Init looks the friend up by uid and, only if the friend
 * is found, fills in the nickname, icon and grade, the button set, the localized title and
 * description, and, in matching mode, a countdown bar. The countdown, the accept and decline
 * buttons and the close button all end in HideWindow. HideWindow clears the bar and drops the
 * friend data. Answers go through LobbyStatus with the friend's account uid.
 */
using UnityEngine;
using System;

/// <summary>
/// UI타입 : 팝업윈도우 - 파티 찾기 요청(상대방에게 요청이 왔을 때)
/// </summary>
public class UI_PopUpWindow_PartyMatching_Request : UI_PopUpWindow_Base
{
    public UIComponent_UserInfo userInfo;               // 파티를 구하는 유저 정보
    public UIComponent_ProgressBar progressBar;         // 시간 진행도
    public UnityEngine.GameObject oneBtn;               // Confirm 버튼 
    public UnityEngine.GameObject twoBtn;               // Confirm&Cancel 버튼 
    public UnityEngine.GameObject matchingGroup;        // 파티매칭 팝업 UI
    public UnityEngine.GameObject nomalGroup;           // 일반 팝업 UI

    private UILinker Linker;        //오브젝트들 참조값
    private common.dto.web.FRIEND _partyFriendData = null;     // 매칭 정보 데이터
    private LobbyUI.ButtonState _btnState = LobbyUI.ButtonState.NONE;  // 버튼 상태


    public UI_PopUpWindow_PartyMatching_Request()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_PARTY_MATCHING_REQUEST, true)
    {
    }
    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }
    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);
        // The invitation voice plays on every show, before Init fills in the window.
        PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.LOBBY_YOU_ARE_INVITED_TO_PARTY);
    }
    public override void HideWindow(bool isAnimation)
    {
        if (null != progressBar)
        {
            progressBar.Clear();
        }

        // Dropping the friend data means a later button call sends no answer to the server.
        _partyFriendData = null;

        base.HideWindow(isAnimation);
    }

    #region public

    /// <summary>
    /// 초기화
    /// </summary>    
    public void Init(long _friend_uid, DateTime _request_time, LobbyUI.ButtonState _btn_state,
        string _title_key, string _desc_key, bool _is_matching)
    {
        // 프로그래스의 대기시간 종료 블벤트 연결
        if (null != progressBar)
        {
            // Hooked before the bar is started, so the window closes itself when the countdown
            // runs out.
            progressBar.eventEndAni = OnProgress_EndAni;
        }

        // An unknown uid leaves the window unfilled and keeps _btnState at its previous value.
        _partyFriendData = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindFriend(_friend_uid);
        if (null != _partyFriendData
            && null != _partyFriendData)
        {
            _btnState = _btn_state;

            SetUserInfo(_partyFriendData);
            SetButtonState(_btn_state);
            SetTitle(_title_key);
            SetMatchingGroup(_is_matching, _request_time);

            SetDesc(_desc_key, _partyFriendData.NICKNAME, _is_matching);
        }
    }

    /// <summary>
    /// 파티매칭 UI 변경
    /// </summary>
    private void SetMatchingGroup(bool _is_matching, DateTime _request_time)
    {
        // The matching group and the normal group are shown exclusively of each other.
        if (null != matchingGroup)
        {
            matchingGroup.SetActive(_is_matching);
        }
        if(null != nomalGroup)
        {
            nomalGroup.SetActive(!_is_matching);
        }

        if(_is_matching)        
        {
            // Only matching mode starts the countdown; the normal popup has no bar running.
            SetProgress(_request_time);
        }
    }

    /// <summary>
    /// 게이지바 세팅
    /// </summary>
    private void SetProgress(DateTime _request_time)
    {
        if (null != progressBar)
        {
            DateTime currentTiem = AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime;
            float limitTime = common.util.singleton<common.GameDB>.instance.FindConstance("FriendPartyMatching_WaitTime");

            // 대기시간이 지난 시점에 들어왔다면
            if(_request_time.Ticks < currentTiem.Ticks)
            {
                // 지난 시간 구해서 뻄
                TimeSpan timeSpan = new TimeSpan(currentTiem.Ticks - _request_time.Ticks);
                double dif = timeSpan.TotalSeconds;

                // Subtracts the seconds already passed on the server clock. For example, a 30 s
                // wait for a request made 12 s ago runs the bar for 18 s. A request time at or
                // after the server time keeps the full wait.
                limitTime -= (float)dif;
            }

            progressBar.Init_Ani(0.0F, 1.0F, false, limitTime); // 시간 갔으면 끊고 종료!
        }
    }
    /// <summary>
    /// 제목 세팅
    /// </summary>
    private void SetTitle(string _title_key)
    {
        string title = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_title_key);
        Helper_Linker.SetText(Linker, "Title_Text", title);
    }

    /// <summary>
    /// 설명 세팅
    /// </summary>    
    private void SetDesc(string _desc_key, string _nicname, bool _is_request)
    {
        // Init passes its matching flag here, so matching mode fills Request_Text and the normal
        // popup fills Matching_Text.
        string objName = (_is_request) ? "Request_Text" : "Matching_Text";
        // The friend's nickname is handed over together with the key to build the localized text.
        string desc = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_desc_key, _nicname);
        Helper_Linker.SetText(Linker, objName, desc);
    }

    #endregion

    #region private
    /// <summary>
    /// 유저 정보 셋팅
    /// </summary>    
    private void SetUserInfo(common.dto.web.FRIEND _data)
    {
        if (null != userInfo)
        {
            userInfo.SetNickName(Linker, _data.NICKNAME);
            userInfo.SetUserIcon(Linker, _data.USE_CHARACTER_ID);
            userInfo.SetGrade(Linker, _data.USER_GRADE_ID);
        }
    }

    /// <summary>
    /// 버튼 상태
    /// </summary>    
    private void SetButtonState(LobbyUI.ButtonState _btn_state)
    {
        // Both button sets are hidden first, so any state other than the two handled below, such
        // as NONE, shows no buttons.
        HideButton();

        switch (_btn_state)
        {
            case LobbyUI.ButtonState.ONE_BTN_CONFIRM:
                if (null != oneBtn)
                {
                    oneBtn.SetActive(true);
                }
                break;
            case LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL:
                if (null != twoBtn)
                {
                    twoBtn.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// 버튼 숨기기
    /// </summary>    
    private void HideButton()
    {
        if (null != oneBtn)
        {
            oneBtn.SetActive(false);
        }
        if (null != twoBtn)
        {
            twoBtn.SetActive(false);
        }
    }

    #region 콜백 (이벤트) 함수
    private void OnProgress_EndAni()
    {
        HideWindow(true);
    }
    #endregion   

    #region Button
    /// <summary>
    /// 게임 시작 / 거절하기
    /// </summary>    
    public void OnBtnClick_Matching(bool _is_accept)
    {
        if (null != _partyFriendData)
        {
            // The accept or decline answer is sent with the friend's account uid before the window
            // closes.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_PartyMatching_Response(_partyFriendData.FRIEND_ACCOUNT_UID, _is_accept);
        }

        HideWindow(true);
    }

    public void OnBtnClick_MatchingClose()
    {
        // 매칭 요청 응답
        if (_btnState == LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL)
        {
            // With Confirm and Cancel shown, closing counts as a decline, so the inviter still
            // gets an answer. In the one-button popup, closing only hides the window.
            OnBtnClick_Matching(false);
        }
        // 일반 팝업 ( Confirm 버튼 )
        else
        {
            HideWindow(true);
        }
    }
    #endregion

    #endregion
}
