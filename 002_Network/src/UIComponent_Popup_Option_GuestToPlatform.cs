/*
 * Popup that links a guest account to a platform login. Each link handler asks HSPMgr to start the
 * mapping and closes the box only when that request returns false; otherwise it stays open.
 * Enabling it clears UI_PopupWindow_Option.showForceAccountLink. Awake shows the Google button and
 * hides the Game Center one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_Popup_Option_GuestToPlatform : MonoBehaviour
{
    public Button btnGoogleLogin;
    public Button btnGameCenterLogin;

    private void Awake()
    {
        Helper_UI.SetActive(btnGoogleLogin, true);
        Helper_UI.SetActive(btnGameCenterLogin, false);
    }

    private void OnEnable()
    {
        UI_PopupWindow_Option.showForceAccountLink = false;
    }

    //--------------------------------------------------------------
    //	버튼 클릭.
    //--------------------------------------------------------------
    public void OnClick_GuestToGoogle()
    {
        if (false == HSPMgr.Instance.RequestGoogleMapping())
        {
            Close();
        }
    }

    public void OnClick_GuestToGameCenter()
    {
        if (false == HSPMgr.Instance.RequestGameCenterMapping())
        {
            Close();
        }
    }

    public void OnClick_GuestToFacebook()
    {
        if (false == HSPMgr.Instance.RequestFacebookMapping())
        {
            Close();
        }
    }

    public void OnClick_Cancel()
    {
        Close();
    }

    //--------------------------------------------------------------
    /**
    * \breif    창 닫는다.
    */
    private void Close()
    {
        // Closing goes through the option window's static visibility setter, not by deactivating
        // this object.
        UI_PopupWindow_Option.SetVisibleGuestToPlatformBox(false);
    }
}
