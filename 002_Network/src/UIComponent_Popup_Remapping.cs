/*
 * Account-remapping popup that compares the signed-in member with the previous one, both read from
 * RemapLoginUtil.remapInfo. On enable it subscribes to notifyPrevMemberInfo, fills the current
 * column and tries the previous column at once. The remap button stays non-interactable until
 * previous info is present. Choosing either side opens an OK/Cancel confirmation whose OK passes
 * the choice to HSPMgr when HSP is in use. Cancel cancels the remapping and hides the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_Popup_Remapping : MonoBehaviour
{
    [Header("CurrentMemberInfo")]
    public Text txtCurNick;
    public Text txtCurWinCount;
    public Text txtCurDiamond;
    public Text txtCurGold;
    public Text txtCurPoly;

    [Header("Preview Data")]
    public Text txtPreNick;
    public Text txtPreWinCount;
    public Text txtPreDiamond;
    public Text txtPreGold;
    public Text txtPrePoly;

    public Button btnRemapping;

    //--------------------------------------------------------------
    private void OnEnable()
    {
        // The += here and the -= in OnDisable keep one handler per enabled period; without the
        // removal, each re-enable would add another call per notification.
        RemapLoginUtil.notifyPrevMemberInfo += OnPrevMemberInfo;

        // Locked until OnPrevMemberInfo has filled the previous column.
        Helper_UI.SetInteractive(btnRemapping, false);
        UpdateCurrentData();
        // A direct call covers info that arrived before the popup opened; if none exists yet, the
        // null check returns and the event fills it later.
        OnPrevMemberInfo();
    }
    private void OnDisable()
    {
        RemapLoginUtil.notifyPrevMemberInfo -= OnPrevMemberInfo;
    }

    //--------------------------------------------------------------
    //	OnClick Event
    //--------------------------------------------------------------
    public void OnClick_Cancel()
    {
        if(HSPMgr.useHSP)
        {
            HSPMgr.Instance.CancelRemapping();
        }

        UI_PopupWindow_Option.SetVisibleRemappingBox(false);
    }

    public void OnClick_UseCurrentData()
    {
        string curNick = RemapLoginUtil.remapInfo.curMemberInfo.nickName;
        string prevNick = RemapLoginUtil.remapInfo.prevMemberInfo.nickName;
        // Nickname order differs between the two prompts: each message gets the chosen account's
        // nickname first.
        string message = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ALERT_SELECT_CURRENT_DATA", curNick, prevNick);
        UICommon_Popup.Show(OnMsgResult_UseCurrentData, string.Empty, message, EMessageButtonType.OK_Cancel);
    }

    public void OnClick_UsePreviewData()
    {
        string curNick = RemapLoginUtil.remapInfo.curMemberInfo.nickName;
        string prevNick = RemapLoginUtil.remapInfo.prevMemberInfo.nickName;
        string message = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_REMAPPING_ALERT_SELECT_PREVIEW_DATA", prevNick, curNick);
        UICommon_Popup.Show(OnMsgResult_UsePreviewData, string.Empty, message, EMessageButtonType.OK_Cancel);
    }

    //--------------------------------------------------------------
    //	콜백
    //--------------------------------------------------------------
    private void OnMsgResult_UseCurrentData(bool _is_ok)
    {
        // Cancel in the confirmation does nothing, so the remapping popup stays open for another
        // choice.
        if(_is_ok && HSPMgr.useHSP)
            HSPMgr.Instance.UserSelect_CurrentData();
    }

    private void OnMsgResult_UsePreviewData(bool _is_ok)
    {
        if(_is_ok && HSPMgr.useHSP)
            HSPMgr.Instance.UserSelect_PreviewData();
    }

    //--------------------------------------------------------------
    private void UpdateCurrentData()
    {
        Debug.Log("UIComponent_Popup_Remapping::UpdateCurrentData()");

        RemapLoginUtil.MemberInfo curMemberInfo = RemapLoginUtil.remapInfo.curMemberInfo;
        SetText(txtCurNick      , curMemberInfo.nickName);
        // The win count is number-formatted first, then inserted into the KEY_WIN_COUNT_DESC
        // localized string.
        SetText(txtCurWinCount  , MakeWinCountString(MakeFormattedString(curMemberInfo.winCount)));
        SetText(txtCurDiamond   , MakeFormattedString(curMemberInfo.cash));
        SetText(txtCurGold      , MakeFormattedString(curMemberInfo.gold));
        SetText(txtCurPoly      , MakeFormattedString(curMemberInfo.poly));
    }

    //--------------------------------------------------------------
    private void OnPrevMemberInfo()
    {
        Debug.Log("UIComponent_Popup_Remapping::OnPrevMemberInfo()");

        RemapLoginUtil.MemberInfo prevMemberInfo = RemapLoginUtil.remapInfo.prevMemberInfo;
        if(prevMemberInfo == null)
            return;

        SetText(txtPreNick      , prevMemberInfo.nickName);
        SetText(txtPreWinCount  , MakeWinCountString(MakeFormattedString(prevMemberInfo.winCount)));
        SetText(txtPreDiamond   , MakeFormattedString(prevMemberInfo.cash));
        SetText(txtPreGold      , MakeFormattedString(prevMemberInfo.gold));
        SetText(txtPrePoly      , MakeFormattedString(prevMemberInfo.poly));

        // The button is unlocked only after a non-null previous record has been shown.
        Helper_UI.SetInteractive(btnRemapping, true);
    }

    //--------------------------------------------------------------
    /**
     * \breif   승수 문자열 생성.
     */
    private string MakeWinCountString(string _win_count)
    {
        return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_WIN_COUNT_DESC", _win_count);
    }

    //--------------------------------------------------------------
    /**
     * \breif   포맷된 문자열 생성.
     */
    private string MakeFormattedString(int _val)
    {
        // For positive values the pattern adds group separators, e.g. 1234567 becomes "1,234,567"
        // under an English culture. Zero would format to an empty string with this pattern, so
        // zero and negatives return "0".
        return (_val > 0) ? string.Format("{0:##,###}", _val) : "0";
    }
    private string MakeFormattedString(long _val)
    {
        return (_val > 0) ? string.Format("{0:##,###}", _val) : "0";
    }

    //--------------------------------------------------------------
    private void SetText(Text _text, string _val)
    {
        Helper_UI.SetText(_text, _val);
    }
}
