/*
 * The login window. Tapping login sends either a platform login, carrying the device, version,
 * platform member, ticket and country-derived mcc, or a development login carrying only the mcc.
 * Both success paths store the account data and share one handler. That handler blocks non-admins
 * during server inspection; otherwise it starts the tutorial for first-time players, opens
 * nickname creation when no nickname exists, reconnects to an unfinished stage through the game
 * validation net process, or requests the shop product list, and then hides the window.
 */
using common.dto.web;
using common.net.msg.web;
using common.net.msg.web.request;
using Network.Web;
using Network.Web.Client;
using Singleton.Component;
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;

public class UI_Window_Main_Login : WindowOutGame
{
    #region Constant Value
    #endregion

    #region Inspecter Variable
    // Inspecter
    #endregion

    #region Const / Base Variable
    // Components
    // MonoBehaviour
    protected UILinker Linker;
    public GameObject goTouchText;

    // Custom class

    // Variable
    #endregion

    public UI_Window_Main_Login()
        : base(WindowID.BEGIN_OUTGAME_MAIN_WINDOW, false)
    {
    }

    protected override void InitWindow()
    {
        // Linker
        Linker = base.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    public void SetWindowData()
    {
        SetupComponent();

        // Clears any patch progress message when the login window is set up.
        LobbyController.Instance.SetPatchMessage(UIWindow_Patch.DoingTxt.NONE, string.Empty);
    }

    private void SetupComponent()
    {
    }

    public void OnBtnClick_Login()
    {
        OnRequest_Login();
    }

    private void OnRequest_Login()
    {
        // The touch prompt is hidden before the pending-request check, so it stays hidden even if
        // this press is dropped.
        goTouchText.SetActive(false);

        // The country defaults to "kr" and is replaced by the platform's country only when the
        // platform is in use; the mcc is looked up from it.
        string cc = "kr";
        if (HSPMgr.useHSP)
            cc = HSPMgr.Instance.GetCountry();
        short mcc = MccCode.GetMcc(cc);

        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        if (HSPMgr.useHSP)
        {
            account_login req = new account_login();
            req.account_id = string.Empty;
            req.password = string.Empty;
            req.device_id = SceneSharedData.Instance.DeviceID;
            req.game_version = AppInfo.RunTime.curGameVersion;
            req.game_no = AppInfo.RunTime.game_no;
            req.hsp_login_type = (int)HSPMgr.Instance.GetLoginType();
            req.member_no = HSPMgr.Instance.GetMemberNo();
            req.auth_ticket = HSPMgr.Instance.GetTicket();
            req.mcc = mcc;
            if (null != req)
                HttpProtocolManager.GetInstance().Request(req, OnSuccess_Login, null, true);
        }
        else
        {
            account_login_dev req = new account_login_dev();
            req.mcc = mcc;
            if (null != req)
                HttpProtocolManager.GetInstance().Request(req, OnSuccess_Login_Dev, null, true);
        }
    }

    private void OnSuccess_Login(common.net.msg.web.response.header response)
    {
        common.net.msg.web.response.account_login res = response as common.net.msg.web.response.account_login;
        AbstractGlobalInstance<LobbyManager>.Get().SetAccountData(res);
        OnSuccess_Login_common(res.account_info, res.stage_info);
    }

    private void OnSuccess_Login_Dev(common.net.msg.web.response.header response)
    {
        common.net.msg.web.response.account_login_dev res = response as common.net.msg.web.response.account_login_dev;
        AbstractGlobalInstance<LobbyManager>.Get().SetAccountData(res);
        OnSuccess_Login_common(res.account_info, res.stage_info);
    }

    /// <summary>
    /// Both login kinds end here with the account and stage records from their responses.
    /// </summary>
    private void OnSuccess_Login_common(ACCOUNT _account_info, STAGE _stage_info)
    {
        if (ServerConfig.IsCurrentServerInspection())
        {
            // During inspection, only admin accounts (ISADMIN not zero) go on; others get a popup
            // and the window stays open.
            if(_account_info.ISADMIN == 0)
            {
                string message = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_CONNECTION_SERVERMAINTENANCE", new string[] { });
                UICommon_Popup.Show(OnClick_Inspection, string.Empty, message, EMessageButtonType.OK, string.Empty, string.Empty);
                return;
            }            
        }

        bool tutorialProgress = false;

        // The tutorial starts only when the server says it is incomplete and the First_Time_Play
        // preference does not exist on this device.
        if (!AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialComplete())
        {
            if (!PlayerPrefs.HasKey("First_Time_Play"))
                tutorialProgress = true;
        }

        if (tutorialProgress)
        {
            // 튜토리얼 클리어 여부 초기화
            GameOption.ClearPlayerPrefs();
            
            // Saves the tutorial through the lobby status before the tutorial chapter is shown.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveTutorial();
            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorialChapter();
        }
        else
        {
            if (_account_info.NICKNAME == null || _account_info.NICKNAME == string.Empty)
            {
                AbstractGlobalInstance<LobbyUI>.Get().MainUI_ShowCreateNickName();
            }
            else
            {
                WebHandler Instance = SingletonComponent<WebHandler>.Instance;
                bool IsAlive = Instance.IsAliveSession();

                // A stage UID above zero with an IP means an unfinished stage, so the player is
                // sent to reconnect to it; the connection uses the stage's IP and port with the
                // account's STAGE_UID.
                if (_stage_info.STAGE_UID > 0L && !string.IsNullOrEmpty(_stage_info.IP))
                {
                    SceneSharedData.Instance.GameSrvInfo = new Network.Game.ConnectionInfo(_stage_info.IP, _stage_info.PORT, _account_info.STAGE_UID);
                    SceneSharedData.Instance.GameSrvInfo.Reenter = true;
                    SceneSharedData.Instance.GameInfoID = _stage_info.GAMEINFO_ID;

                    SingletonComponent<NetProcessorManager>.Instance.StartNetProcess(NetProcessorManager.NetProcessorType.ValidateGame, OnCompleteNetProcessor_ValidateGame, NetProcessor.NetStateID.VALIDATE_GAME_CONNECT);
                }
                else
                {
                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_ShopProductList(true);
                }
            }
        }
        // Runs for every path except the inspection block, and is followed by hiding the window.
        SingletonComponent<ChatDataMgr>.Instance.TestChatData();

        HideWindow(false);
    }

    private void OnCompleteNetProcessor_ValidateGame(int IsValidStage)
    {
        // A positive result loads the game; otherwise the saved connection is cleared and the
        // lobby continues with the shop product list.
        if (IsValidStage > 0)
        {
            SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);
        }
        else
        {
            SceneSharedData.Instance.GameSrvInfo = null;
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_ShopProductList(true);
        }            
    }

    private void OnClick_Inspection(bool _is_ok)
    {
        // Opens the inspection link if one is set, then quits whether or not OK was pressed.
        string link = ServerConfig.GetCurrentServerInspectionURL();
        if (!string.IsNullOrEmpty(link))
        {
            Application.OpenURL(link);
        }
        LoadTaskMgr.DoQuit();
    }
}
