/*
 * Confirms an account reset with a typed code. Each show generates a random six-digit code,
 * displays it with spaces between the digits and clears the input field. The reset button compares
 * the typed text with the unspaced code. Only on a match does it ask the lobby status to reset the
 * account; an empty or wrong entry shows a failure popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using RenneRa;

public class UI_PopupWindow_Option_ResetAccount : UI_PopUpWindow_Base
{
    public InputField inputText;

    public Text resetCode;
    
    private string _resetCode;
    
    public UI_PopupWindow_Option_ResetAccount() : base(RenneRa.Window.WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT, true) { }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        Init();
    }

    private void Init()
    {
        if (null != resetCode)
        {
            // The code is zero-padded to six digits: 4207 becomes "004207" for the comparison and
            // "0 0 4 2 0 7" on screen.
            int _code = UnityEngine.Random.Range(0, 999999);
            _resetCode = string.Format("{0,6:000000}", _code);
            resetCode.text = string.Format("{0,6:0 0 0 0 0 0}", _code);
        }

        if (null != inputText)
        {
            inputText.text = String.Empty;
        }
    }

    /// <summary>
    /// The typed text must equal the unspaced _resetCode exactly.
    /// </summary>
    private bool CheckResetAccount()
    {
        if (null != inputText)
        {
            if (string.IsNullOrEmpty(inputText.text) ||
                _resetCode.CompareTo(inputText.text) != 0)
            {
                string title = "LOBBY_OPTION_GAMEINITIALIZE_FAIL";
                string desc = "LOBBY_OPTION_GAMEINITIALIZE_FAIL_DESC";

                AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, new string[] { title, desc });
                return false;
            }

            return true;
        }

        // Returns false without showing a popup when inputText is not assigned.
        return false;


    }

    public void OnBtnClicked_Reset()
    {
        if (CheckResetAccount())
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryResetAccount();            
        }
    }
}
