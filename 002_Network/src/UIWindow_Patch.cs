using UnityEngine;
using UnityEngine.UI;

public class UIWindow_Patch : UILinker 
{
    public enum DoingTxt
    {
        NONE,
        CHECK_VERSION,
        DOWNLOAD,
        GAMEINIT,
        Common,
    }

    public GameObject goTermsBox;
    public Toggle toggleTermsService;
    public Toggle togglePrivacy;
    public Button btnTermsAgree;

    public GameObject   goLoginBox;

	public GameObject   progressBox;

    public Button btnGoogleLogin;
    public Button btnGameCenterLogin;
    public Text txtCopyright;
    public Text txtDoing;
    public Text txtVersion;

    /// <summary>
    /// Both start false, so the agree button starts disabled until the user turns on both toggles.
    /// </summary>
    private bool _isAgreeTerms = false;
    private bool _isAgreePrivacy = false;

    void Awake()
	{
        LinkAllComponent();

        if (null != toggleTermsService)
            toggleTermsService.onValueChanged.AddListener(OnTermsResult);

        if (null != togglePrivacy)
            togglePrivacy.onValueChanged.AddListener(OnPrivacyResult);

        Helper_UI.SetToggleOn(toggleTermsService, _isAgreeTerms);
        Helper_UI.SetToggleOn(togglePrivacy, _isAgreePrivacy);

        Helper_UI.SetActive(btnGoogleLogin, true);
        Helper_UI.SetActive(btnGameCenterLogin, false);
        UpdateTermsButton();

        SetupCopyright();
        SetDoingText(DoingTxt.NONE, string.Empty);
    }

    /// <summary>
    /// Removes the toggle listeners added in Awake when the window is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (null != toggleTermsService)
            toggleTermsService.onValueChanged.RemoveAllListeners();

        if (null != togglePrivacy)
            togglePrivacy.onValueChanged.RemoveAllListeners();
    }

    void SetupCopyright()
    {
        string verstr = string.Empty;

        string Copyright = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("COPYRIGHT");

        verstr = string.Format("v({0})", AppInfo.RunTime.curGameVersion);

        txtCopyright.text = Copyright;
        txtVersion.text = verstr;
    }

    public void SetProgressMsg(int cur, int total)
    {
        // The integer counts are cast to float, so cur 3 and total 10 give 0.3. A total of 0 gives
        // NaN or infinity rather than an exception.
        float fillAmt = (float)cur / (float)total;
        Helper_Linker.SetImageFillAmount(this, "DL_Slider", fillAmt);

        string msg = string.Format("Downloading .. {0} / {1}", 
                                   cur, 
                                   total);

        Helper_Linker.SetText(this, "DL_Msg", msg);
    }

    public void SetDoingText(DoingTxt dt, string str_param)
    {
        if( dt == DoingTxt.NONE )
            txtDoing.text = string.Empty;
        else
            txtDoing.text = GetDoingText(dt, str_param);
    }

    /// <summary>
    /// Only CHECK_VERSION and GAMEINIT produce text; DOWNLOAD, Common and NONE give an empty
    /// string.
    /// </summary>
    public string GetDoingText(DoingTxt dt, string str_param)
    {
        if( dt == DoingTxt.CHECK_VERSION )
            return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_DOWNLOAD_CHECK_VER");
        else if( dt == DoingTxt.GAMEINIT )
        {
            string init = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_DOWNLOAD_INITIALIZE");
            // The localized text becomes part of the format string, so any braces in it are parsed
            // as placeholders. str_param is appended after it at size 13.
            return string.Format(init + "<size=13> {0}</size>", str_param);
        }

        return string.Empty;
    }

    public void SetVisibleTermsBox(bool _is_show)
    {
        Helper_UI.SetActive(goTermsBox, _is_show);
    }

    void OnTermsResult(bool _is_ok)
    {
        _isAgreeTerms = _is_ok;
        UpdateTermsButton();
    }

    void OnPrivacyResult(bool _is_ok)
    {
        _isAgreePrivacy = _is_ok;
        UpdateTermsButton();
    }

    public void OnClick_ShowTermsOfService()
    {
        HSPMgr.ShowTermsOfService();
    }

    public void OnClick_ShowPrivacyAgree()
    {
        HSPMgr.ShowPrivacyAgreement();
    }

    public void OnClick_Agree()
    {
        HSPMgr.AgreeTerms();
    }

    void UpdateTermsButton()
    {
        // The button is enabled only when both flags are true; clearing either toggle disables it
        // again.
        bool isAgree = (_isAgreeTerms && _isAgreePrivacy);
        Helper_UI.SetInteractive(btnTermsAgree, isAgree);
    }

    public void SetVisibleLoginBox(bool _is_show)
	{
        Helper_UI.SetActive(goLoginBox, _is_show);
		// Showing the login box also clears the status line.
		if( _is_show )
		    SetDoingText(DoingTxt.NONE, string.Empty);
    }

	public void SetVisibleProgressBox(bool _is_show)
	{
		Helper_UI.SetActive(progressBox, _is_show);
	}

    public void OnClick_GuestLogin()
    {
        // The box is hidden before the login call, so a second tap cannot start another login from
        // it.
        SetVisibleLoginBox(false); //창 끄고
        HSPMgr.Instance.GuestLogin();
    }

    public void OnClick_GoogleLogin()
    {
        SetVisibleLoginBox(false); //창 끄고
        HSPMgr.Instance.GoogleLogin();
    }

    public void OnClick_GameCenter()
    {
        SetVisibleLoginBox(false);
        HSPMgr.Instance.GameCenterLogin();
    }

    public void OnClick_FacebookLogin()
    {
        SetVisibleLoginBox(false); //창 끄고
        HSPMgr.Instance.FacebookLogin();
    }
}
