/*
 * Drives account remapping through one static RemappingInfo. SetRemapping records the mapping type
 * and takes a snapshot of the current account from the lobby status. ReqPrevMemberInfo then asks
 * the web server about the previous member number. Its reply either fills in the previous account
 * and shows the remapping box, or drops the previous account and defers to HSPMgr, or shows an
 * error popup. After the user picks current or previous data, ReqRemappingFinish sends
 * idp_remapping when a deselected account exists, then either logs in again or prompts a restart.
 */
using System;
using UnityEngine;

using Network.Web;
using Network.Web.Client;

public static class RemapLoginUtil
{
    public static Action notifyPrevMemberInfo;
    /// <summary>
    /// Single shared remapping state; every method here reads or writes this one object, and Clear
    /// resets it.
    /// </summary>
    public static RemappingInfo remapInfo = new RemappingInfo();

    public static void Clear()
    {
        remapInfo.Clear();
    }

    public static void SetRemapping(HSPCore.HSPMappingType _mapping_type, long _cur_member_no)
    {
        remapInfo.SetRemapping(_mapping_type, _cur_member_no);
    }

    /// <summary>
    /// 계정복구 연동이 되었을 때의 이전 계정의 회원번호로 WebServer에 요청.
    /// </summary>
    /// <param name="_prev_member_no"></param>
    public static void ReqPrevMemberInfo(long _prev_member_no)
    {
        // Must run before the reply arrives, because SetPrevMemberInfo writes into the MemberInfo
        // created here.
        remapInfo.SetPrevMemberNo(_prev_member_no);

        var request = new common.net.msg.web.request.hsp_get_info();
        request.member_no = _prev_member_no;

        HttpProtocolManager.GetInstance().Request(request, ResPrevMemberInfo);
    }

    static void ResPrevMemberInfo(common.net.msg.web.response.header response)
    {
        Debug.LogFormat("RemapLoginUtil::ResPrevMemberInfo() result = {0}", response.result_code);

        if (response.result_code == common.net.msg.web.result.success)
        {
            var response_hsp_get_info = response as common.net.msg.web.response.hsp_get_info;
            if (response_hsp_get_info != null)
            {
                // is_remapping true means a previous account can be offered for the user to
                // choose.
                if (response_hsp_get_info.is_remapping)
                {
                    var account = response_hsp_get_info.account_info;
                    if (account != null)
                    {
                        // Both diamond kinds are summed for display, e.g. CASH_DIA 100 plus
                        // FREE_DIA 20 gives 120.
                        var cash = account.CASH_DIA + account.FREE_DIA;
                        remapInfo.SetPrevMemberInfo(account.NICKNAME, account.ACCUM_WIN_COUNT, cash, account.GOLD, account.POLY);

                        // 이전 계정 정보를 갱신한 후, RemappingBox UI를 세팅.
                        UI_PopupWindow_Option.SetVisibleRemappingBox(true);
                        // Returning here skips the failure popup at the end of the method.
                        return;
                    }
                    else
                    {
                        Debug.LogFormat("RemapLoginUtil::ResPrevMemberInfo() Account is null.");
                    }
                }
                else
                {
                    // With prevMemberInfo null, RemappingInfo reports 0 for the previous member
                    // number when current data is selected.
                    remapInfo.InvalidationPrevMemberInfo();
                    Debug.LogFormat("RemapLoginUtil::ResPrevMemberInfo() force remapping");

                    // 계정 복구 연동을 선택할 수 없는 G2 계정만 계정연동이 완료된 유저
                    HSPMgr.Instance.UserSelect_CurrentData();
                    return;
                }
            }
            else
            {
                Debug.LogFormat("RemapLoginUtil::ResPrevMemberInfo() hsp_get_info is null");
            }
        }

        // Reached by every path that does not return early: a non-success result, a reply of the
        // wrong type, or a remapping reply with a null account.
        Debug.LogError(@"RemapLoginUtil::ResPrevMemberInfo() fail.");

        string title = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ACCOUNT");
        string message = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_ACCOUNT_LINK_GAMESERVER_ERROR");
        UICommon_Popup.Show(null, title, message, EMessageButtonType.OK);

        UI_PopupWindow_Option.SetVisibleRemappingBox(false);
    }

    /// <summary>
    /// Remapping 완료.
    /// 이전 계정 및 새로 생성된 계정의 회원번호를 DB에 업데이트한다.
    /// 실제 연동이 일어나는 시점.
    /// </summary>
    public static void ReqRemappingFinish()
    {
        // A positive number means a deselected account exists, so the server must record which
        // member becomes active and which becomes inactive.
        if (remapInfo.DeactiveMemberNo() > 0)
        {
            var request = new common.net.msg.web.request.idp_remapping();
            request.active_member_no = remapInfo.ActiveMemberNo();
            request.deactive_member_no = remapInfo.DeactiveMemberNo();

            // The reply handler does not check result_code; it branches only on the user's choice.
            HttpProtocolManager.GetInstance().Request(request, ResRemappingFinish);
        }
        else
        {
            if (remapInfo.IsSelectedPrevData())
            {
                // 로컬에 이전 계정 데이터를 가져와서, HSP에 로그인 요청.
                // 이 때 remapping은 필요 없으므로, remapInfo 또한 초기화됨.
                HSPMgr.Instance.Relogin();
            }
            else
            {
                // 현재 게임 재시작
                RemapLoginUtil.RestartGame_Remapping();
            }
        }
    }

    static void ResRemappingFinish(common.net.msg.web.response.header response)
    {
        // Branches only on which account the user chose, whatever the server answered.
        if (remapInfo.IsSelectedPrevData())
        {
            HSPMgr.Instance.Relogin();
        }
        else
        {
            // 현재 게임 재시작
            RemapLoginUtil.RestartGame_Remapping();
        }
    }

    public static void RestartGame_Remapping()
    {
        string title = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_OPTION_RESTART");
        // An empty or null nickname selects the message that takes no parameter.
        string nickName = RemapLoginUtil.remapInfo.ActiveMemberNick();

        string content = string.IsNullOrEmpty(nickName)
            ? Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_RESTART_GAME__LOAD_PREV_DATA_NOPARAM")
            : Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_RESTART_GAME__LOAD_PREV_DATA", nickName);

        Helper_Msgbox.Show_Restart(title, content);

        // 계정복구 UI갱신.
        UI_PopupWindow_Option.SetVisibleRemappingBox(false);
    }

    /// <summary>
    /// Holds the two accounts being compared and the user's choice between them. SelectedMemberInfo
    /// and DeselectedMemberInfo point at the same objects as curMemberInfo and prevMemberInfo.
    /// </summary>
    public class RemappingInfo
    {
        public bool activated { get; private set; }

        public HSPCore.HSPMappingType mappingType { get; private set; }

        public MemberInfo curMemberInfo { get; private set; }   // 현재 계정
        public MemberInfo prevMemberInfo { get; private set; }  // 이전 계정

        /// <summary>
        /// Stay null until a UserSelect_ method runs; ActiveMemberNo and DeactiveMemberNo return 0
        /// while they are null.
        /// </summary>
        MemberInfo SelectedMemberInfo;
        MemberInfo DeselectedMemberInfo;

        public RemappingInfo()
        {
            Clear();
        }

        public void Clear()
        {
            activated = false;
            curMemberInfo = null;
            prevMemberInfo = null;

            SelectedMemberInfo = null;
            DeselectedMemberInfo = null;
        }

        #region Convert
        /// <summary>
        /// Only FACEBOOK has its own mapping; any other mapping type yields GOOGLE.
        /// </summary>
        public HSPCore.HSPOAuthProviderType ConvertOAuthProviderType()
        {
            switch (mappingType)
            {
                case HSPCore.HSPMappingType.FACEBOOK: return HSPCore.HSPOAuthProviderType.FACEBOOK;
                default: return HSPCore.HSPOAuthProviderType.GOOGLE;
            }
        }
        #endregion

        /// <summary>
        /// 계정 복구를 위해 유저가 유도한 경우(FB, G+ 연동 시.)
        /// </summary>
        /// <param name="_mapping_type"></param>
        /// <param name="_cur_member_no"></param>
        public void SetRemapping(HSPCore.HSPMappingType _mapping_type, long _cur_member_no)
        {
            // These two fields are set even when the lobby is missing; the early returns below
            // leave curMemberInfo unchanged.
            activated = true;
            mappingType = _mapping_type;

            LobbyManager lobbyManager = LobbyManager.Get();
            if (null == lobbyManager)
                return;

            ClientLobbyStatus lobbyStatus = lobbyManager.LobbyStatus;
            if (null == lobbyStatus)
                return;

            curMemberInfo = new MemberInfo(_cur_member_no);
            curMemberInfo.nickName = lobbyStatus.GetAccountNickName();
            curMemberInfo.winCount = lobbyStatus.GetWinCount();
            curMemberInfo.cash = lobbyStatus.GetAccountCashSum();
            curMemberInfo.gold = lobbyStatus.GetAccountGold();
            curMemberInfo.poly = lobbyStatus.GetAccountPoly();
        }

        /// <summary>
        /// 이전 멤버 번호 요청 응답 대기
        /// </summary>
        /// <param name="_prev_member_no"></param>
        public void SetPrevMemberNo(long _prev_member_no)
        {
            prevMemberInfo = new MemberInfo(_prev_member_no);
        }

        public void SetPrevMemberInfo(string _nick, int _win_count, int _cash, long _gold, long _poly)
        {
            Debug.LogFormat("SetPrevMemberInfo()\nnick = '{0}'\nwin = '{1}'\ndia = '{2}'\ngold = '{3}'\npoly = '{4}'",
                _nick, _win_count, _cash, _gold, _poly);

            prevMemberInfo.nickName = _nick;
            prevMemberInfo.winCount = _win_count;
            prevMemberInfo.cash = _cash;
            prevMemberInfo.gold = _gold;
            prevMemberInfo.poly = _poly;
        }

        public void UserSelect_CurrentData()
        {
            // Requires curMemberInfo to be set. The local values are only logged, and the previous
            // number shows as 0 when no previous account exists.
            long currMemberNo = curMemberInfo.memberNo;
            long activeMemberNo = curMemberInfo.memberNo;
            long deactiveMemberNo = prevMemberInfo == null ? 0 : prevMemberInfo.memberNo;
            Debug.LogFormat("Remapping Current Select CurrNo = '{0}' ActiveNo = '{1}' DeactiveNo = '{2}'", currMemberNo, activeMemberNo, deactiveMemberNo);

            SelectedMemberInfo = curMemberInfo;
            DeselectedMemberInfo = prevMemberInfo;
        }

        /// <summary>
        /// Requires both curMemberInfo and prevMemberInfo to be set.
        /// </summary>
        public void UserSelect_PreviewData()
        {
            long currMemberNo = curMemberInfo.memberNo;
            long activeMemberNo = prevMemberInfo.memberNo;
            long deactiveMemberNo = curMemberInfo.memberNo;
            Debug.LogFormat("Remapping Preview Select CurrNo = '{0}' ActiveNo = '{1}' DeactiveNo = '{2}'", currMemberNo, activeMemberNo, deactiveMemberNo);

            SelectedMemberInfo = prevMemberInfo;
            DeselectedMemberInfo = curMemberInfo;
        }

        public string ActiveMemberNick()
        {
            // Before any selection, falls back to the current account's nickname, or to an empty
            // string when there is no current account.
            if (SelectedMemberInfo == null)
            {
                if (curMemberInfo == null)
                    return string.Empty;

                return curMemberInfo.nickName;
            }

            return SelectedMemberInfo.nickName;
        }

        public bool IsSelectedPrevData()
        {
            // This is a reference comparison against the shared objects. If nothing is selected
            // and prevMemberInfo is also null, both sides are null and it returns true.
            return (object)SelectedMemberInfo == prevMemberInfo;
        }

        public long ActiveMemberNo()
        {
            if (SelectedMemberInfo == null)
                return 0;

            return SelectedMemberInfo.memberNo;
        }

        public long DeactiveMemberNo()
        {
            // A result of 0 is what makes ReqRemappingFinish skip the server request.
            if (DeselectedMemberInfo == null)
                return 0;

            return DeselectedMemberInfo.memberNo;
        }

        public void InvalidationPrevMemberInfo()
        {
            // Only the previous account is cleared; any existing selection fields keep their
            // references.
            prevMemberInfo = null;
        }
    }

    /// <summary>
    /// Snapshot of one account's displayed values, keyed by member number.
    /// </summary>
    public class MemberInfo
    {
        public long memberNo;
        public string nickName;
        public int winCount;
        public int cash;
        public long gold;
        public long poly;

        public MemberInfo(long _member_no)
        {
            memberNo = _member_no;
        }
    }
}
