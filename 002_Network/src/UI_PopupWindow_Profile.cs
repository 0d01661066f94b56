/*
 * Shows another player's profile popup. RequestUserInfo records which window opened it and sends a
 * profile request for the account id. ReceiveUserInfo later finds the registered profile window,
 * shows it and passes the reply to SetUserInfo. SetUserInfo fills the character slot, level,
 * nickname, guild name, the three rank rows and the deck cards. UpdateButtonState then enables the
 * block and friend buttons from the local block and friend lists, and picks the chat or normal
 * button group from the parent window id. The block and friend buttons act on the stored serial id
 * and nickname, then close the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using RenneRa;

using Singleton.Data;
using Singleton.Component;

using common.dto.web;
using static common.net.msg.game.c2cm;
using Network.Game;

/// <summary>
/// 팝업 창 - 프로필
/// </summary>
public class UI_PopupWindow_Profile : UI_PopUpWindow_Base
{
    public Transform    cardHolder; // 스타카드
    public Transform    trCharImgPos; // 캐릭터 이미지 위치
    public Text         txtLv; // 레벨
    public Text         txtNickName; // 닉네임
    public Text         txtGuildName; // 길드 이름
    public Text         txtBestRanking; // 최고랭킹
    public Text         txtBestGrade; // 최고등급
    public Image        bestGradeImage; // 최고등급
    public Text         txtLastRanking; // 지난랭킹
    public Text         txtLastGrade; // 지난등급
    public Image        lastGradeImage; // 지난등급
    public Text         txtCurrRanking; // 현재랭킹
    public Text         txtCurrGrade; // 현재등급
    public Image        currGradeImage; // 현재등급
    public Button       btnCancel; // 닫기버튼
    public Button       btnExclude; // 차단버튼
    public Button       btnFriend; // 친구버튼
    public GameObject   btnChatGroup; // 채팅 모드 버튼 그룹
    public GameObject   btnGroup; // 버튼 그룹

    private UIComponent_CharacterSlot _charSlot; // 캐릭터 슬롯 컴포넌트
    /// <summary>
    /// Set by SetUserInfo and used for the friend check and the friend request.
    /// </summary>
    private long _serialID; // 일련 번호
    /// <summary>
    /// Key for the chat block list and the name used in the block and friend actions.
    /// </summary>
    private string _nickName; // 닉네임

    // 덱 스타카드 리스트
    private UIComponent_StarCard_S[] deckList = new UIComponent_StarCard_S[common.logic.game.Const.USE_DECK_COUNT]; 



    public UI_PopupWindow_Profile() : base(RenneRa.Window.WindowID.POPUP_WINDOW_PROFILE, isEscape : true /* key back button */) {}

    // 상위 윈도우 ID
    public RenneRa.Window.WindowID parentWinID { get; set; }

    void Awake()
    {
        // Creates one star-card component per deck slot under cardHolder, once. SetCards then only
        // hides, shows and refills these components.
        for (int i = 0, max = deckList.Length; i < max; ++i)
        {
            deckList[i] = UIComponent_StarCard_S.CreateComponent(cardHolder);
            Helper_UI.SetActive(deckList[i], true);
        }

        // The character slot is likewise created once and reused by SetDelegateImg.
        _charSlot = UIComponent_CharacterSlot.CreateComponent(trCharImgPos);
    }



    /// <summary>
    /// 유저 정보 설정
    /// </summary>
    /// <param name="_serial_id"></param>
    /// <param name="_nick_name"></param>
    /// <param name="_level"></param>
    /// <param name="_guild_name"></param>
    /// <param name="_deck_list"></param>
    /// <param name="_best_rank"></param>
    /// <param name="_prev_rank"></param>
    /// <param name="_curr_rank"></param>
    public void SetUserInfo(long _serial_id, 
                            string _nick_name, 
                            int _level, 
                            int _delegate_id, 
                            string _guild_name, 
                            List<STARCARD> _deck_list, 
                            int _best_rank,
                            int _prev_rank,
                            int _curr_rank
                            )
    {
        _serialID = _serial_id;
        _nickName = _nick_name;

        SetDelegateImg(_delegate_id);
        SetLevel(_level);
        SetNickName(_nick_name);
        SetGuildName(_guild_name);
        // Grades are always passed as _NONE here, so each grade label shows "--" and each grade
        // image is hidden. Only the rank numbers come from the reply.
        SetRank_Best(_best_rank, GDE_UserGrade._NONE);
        SetRank_Last(_prev_rank, GDE_UserGrade._NONE);
        SetRank_Curr(_curr_rank, GDE_UserGrade._NONE);
        SetCards(_deck_list);
        // Runs last because it reads the _serialID and _nickName assigned above.
        UpdateButtonState();
    }



    /// <summary>
    /// 유저 버튼 상태 업데이트
    /// </summary>
    private void UpdateButtonState()
    {
        // The block button is disabled when this nickname is already blocked, and the friend
        // button when the serial id is already a friend. A missing lobby manager or status counts
        // as not a friend.
        bool bExclude = ChatExcludeUserList.HasExcludeBy(_nickName);
        bool bFriend = false;
        LobbyManager lobbyMgr = AbstractGlobalInstance<LobbyManager>.Get();
        if (null != lobbyMgr)
        {
            ClientLobbyStatus lobbyStatus = lobbyMgr.LobbyStatus;
            if (null != lobbyStatus)
            {
                bFriend = lobbyStatus.HasFriend(_serialID);
            }
        }

        Helper_UI.SetInteractive(btnExclude, !bExclude);
        Helper_UI.SetInteractive(btnFriend, !bFriend);

        // parentWinID is set by RequestUserInfo before the request goes out. A chat parent shows
        // btnChatGroup; any other parent shows btnGroup.
        bool bChatMode = (RenneRa.Window.WindowID.POPUP_WINDOW_CHATTING == parentWinID);
        Helper_UI.SetActive(btnChatGroup, bChatMode);
        Helper_UI.SetActive(btnGroup, !bChatMode);
    }

    /// <summary>
    /// 창 닫기
    /// </summary>
    private void ExitProfileWindow()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID);
    }


    /// <summary>
    /// 내 캐릭터 ID 생성
    /// </summary>
    /// <returns></returns>
    private int MakeTestMyCharacterID()
    {
        // Returns 0 when the lobby status or the character in use is missing; otherwise returns
        // that character's id.
        ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (null == lobbyStatus)
        {
            return 0;
        }

        CHARACTER info = lobbyStatus.GetInUseCharacter();
        if (null == info)
        {
            return 0;
        }

        return info.CHARACTER_ID;
    }


    /// <summary>
    /// [Text] 유저 계급 이미지 설정
    /// </summary>
    /// <param name="_delegate_id"></param>
    private void SetDelegateImg(int _delegate_id)
    {
        if (null == _charSlot)
        {
            return;
        }

        // Zero or negative ids clear the slot instead of showing a character.
        if (_delegate_id <= 0)
        {
            _charSlot.ClearSelectedSlot();
            return;
        }

        Helper_UI.SetActive(_charSlot, true);
        _charSlot.SetCharacterSlot(_delegate_id);
        // The slot shows only the character image; its level display is hidden because the level
        // has its own text.
        _charSlot.HideLevel();
    }


    /// <summary>
    /// [Text] 유저 레벨 설정
    /// </summary>
    /// <param name="_level"></param>
    private void SetLevel(int _level)
    {
        Helper_UI.SetText(txtLv, string.Format("Lv.{0}", _level));
    }


    /// <summary>
    /// [Text] 닉네임 설정
    /// </summary>
    /// <param name="_nick_name"></param>
    private void SetNickName(string _nick_name)
    {
        Helper_UI.SetText(txtNickName, _nick_name);
    }


    /// <summary>
    /// [Text] 길드 명 설정
    /// </summary>
    /// <param name="_guild_name"></param>
    private void SetGuildName(string _guild_name)
    {
        Helper_UI.SetText(txtGuildName, _guild_name);
    }


    /// <summary>
    ///  [Text] 최고랭킹, 등급
    /// </summary>
    /// <param name="_ranking"></param>
    /// <param name="_grade"></param>
    private void SetRank_Best(int _ranking, GDE_UserGrade _grade)
    { 
        Helper_UI.SetText(txtBestRanking, GetRankString(_ranking));
        Helper_UI.SetText(txtBestGrade, GetGradeString(_grade));
        SetGradeSprite(bestGradeImage, _grade);
    }


    /// <summary>
    ///  [Text] 지난 랭킹, 등급
    /// </summary>
    /// <param name="_ranking"></param>
    /// <param name="_grade"></param>
    private void SetRank_Last(int _ranking, GDE_UserGrade _grade)
    {
        Helper_UI.SetText(txtLastRanking, GetRankString(_ranking));
        Helper_UI.SetText(txtLastGrade, GetGradeString(_grade));
        SetGradeSprite(lastGradeImage, _grade);
    }


    /// <summary>
    ///  [Text] 현재 랭킹, 등급
    /// </summary>
    /// <param name="_ranking"></param>
    /// <param name="_grade"></param>
    private void SetRank_Curr(int _ranking, GDE_UserGrade _grade)
    {
        Helper_UI.SetText(txtCurrRanking, GetRankString(_ranking));
        Helper_UI.SetText(txtCurrGrade, GetGradeString(_grade));
        SetGradeSprite(currGradeImage, _grade);
    }


    /// <summary>
    /// 등급 이미지 설정
    /// </summary>
    /// <param name="_image"></param>
    /// <param name="_grade"></param>
    private void SetGradeSprite(Image _image, GDE_UserGrade _grade)
    {
        // An image is shown only for a real grade. For _NONE it is hidden and no sprite is loaded.
        bool bActive = (GDE_UserGrade._NONE != _grade);
        Helper_UI.SetActive(_image, bActive);
        if (bActive)
        {
            Helper_UI.SetSprite(_image, GetGradeIcon(_grade));
        }
    }


    /// <summary>
    /// 랭킹 문자열 얻기
    /// </summary>
    /// <param name="_ranking"></param>
    /// <returns></returns>
    private string GetRankString(int _ranking)
    {
        // Zero or negative ranks mean unranked and show "--". A rank of 12 is passed as the text
        // "12" into the LOBBY_FRIEND_RANKING localized string.
        if (_ranking <= 0)
        {
            return "--";
        }
        return SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_RANKING", new string[] { _ranking.ToString(), });
    }



    /// <summary>
    /// 등급명 얻기
    /// </summary>
    /// <param name="_grade"></param>
    /// <returns></returns>
    private string GetGradeString(GDE_UserGrade _grade)
    {
        if (_grade == GDE_UserGrade._NONE)
        {
            return "--"; // 등급 없음
        }

        // Grade names come from UIUtility, while _NONE is handled above with "--".
        return UIUtility.GetAccount_Grade(_grade);
    }



    private Sprite GetGradeIcon(GDE_UserGrade _grade)
    {
        if (GDE_UserGrade._NONE == _grade)
        {
            return null;
        }

        return UIUtility.LoadSprite_UserGrade(_grade);
    }


    /// <summary>
    /// 카드들 설정
    /// </summary>
    private void SetCards(List<STARCARD> _deck_list)
    {
        // All slots are hidden first, so a shorter or null deck leaves no cards from a previous
        // profile visible.
        int max = deckList.Length;
        for (int i = 0; i < max; ++i)
        {
            Helper_UI.SetActive(deckList[i], false);
        }

        if (null == _deck_list)
        {
            return;
        }
        
        for (int i = 0, max2 = _deck_list.Count; i < max2; ++i)
        {
            // Entries beyond the prebuilt slots are ignored. For example, with 5 slots and 7 cards
            // in the reply, only the first 5 are shown.
            if (i >= max)
            {
                break;
            }

            Helper_UI.SetActive(deckList[i], true);

            deckList[i].SetOtherOwnedDeck(_deck_list[i]);
        }
    }

    /// <summary>
    /// 버튼 이벤트 - 닫기
    /// </summary>
    public void OnBtnClick_Cancel()
    {
        // Closes through the window manager by this window's id, like the block and friend
        // buttons.
        ExitProfileWindow();
    }


    /// <summary>
    /// 버튼 이벤트 - 차단
    /// </summary>
    public void OnBtnClick_Exclude()
    {
        // Adds the nickname to the local block list, prints a localized system message in chat
        // naming the player, then closes the window.
        ChatExcludeUserList.AddExcludeList(_nickName);

        string msg = SingletonData<Localization>.Instance.GetLocalizeStr("CHAT_EXCLUD_USER", new string[] { _nickName });
        SingletonComponent<ChatDataMgr>.Instance.PrintSystemMsg(msg);

        ExitProfileWindow();
    }


    /// <summary>
    /// 버튼 이벤트 - 친구
    /// </summary>
    public void OnBtnClick_Friend()
    {
        // Sends the friend request with the stored id and nickname, and closes without waiting for
        // a result.
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_Add(_serialID, _nickName);
        ExitProfileWindow();
    }

    /// <summary>
    /// 프로필 정보 요청
    /// </summary>
    public static void RequestUserInfo(long _serial_id, RenneRa.Window.WindowID _parent_win_id)
    {
        Debug.LogFormat("RequestUserInfo. serial='{0}'", _serial_id);

        // The window reference is used only to record the parent. The request is sent even if the
        // lookup fails.
        UI_PopupWindow_Profile window = (UI_PopupWindow_Profile)AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_PROFILE);
        if (null != window)
        {
            window.parentWinID = _parent_win_id;
        }

        req_user_profile msg = new req_user_profile();
        msg.account_uid = _serial_id;
        // The profile arrives later through ReceiveUserInfo, not as a return value.
        SingletonComponent<CommunityHandler>.Instance.try_send(msg);
    }

    /// <summary>
    /// 프로필 정보 응답
    /// </summary>
    public static void ReceiveUserInfo(long _serial_id, 
                                       string _nick_name, 
                                       int _level, 
                                       int _delegate_id, 
                                       string _guild_name, 
                                       List<STARCARD> _deck_list,
                                       int _best_rank,
                                       int _prev_rank,
                                       int _curr_rank)
    {
        Debug.LogFormat("ReceiveUserInfo. serial='{0}'", _serial_id);

        UI_PopupWindow_Profile window = (UI_PopupWindow_Profile)AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_PROFILE);
        if (null != window)
        {
            // The window is shown before SetUserInfo fills it. If the profile window cannot be
            // found, the reply is only logged.
            AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(window.WndID);
            window.SetUserInfo(_serial_id, _nick_name, _level, _delegate_id, _guild_name, _deck_list, _best_rank, _prev_rank, _curr_rank);
        }


    }



}
