/*
 * A nickname entry window. Input is checked locally with RegularExpression.CheckNickName, and only
 * a non-empty, accepted name is sent as an account_nickname_update request. On success it stores
 * the returned nickname, requests the shop product list and hides itself. Local and server
 * rejections write a localized message into AlramText and enter SHOW, which displays the text for
 * two seconds and then returns to READY, which hides it again.
 */
using common.net.msg.web;
using common.net.msg.web.request;
using Network.Web;
using Network.Web.Client;
using Singleton.Component;
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;
using UnityEngine.UI;

public class UI_Window_Main_CreateNickName : WindowOutGame
{
    #region Constant Value
    #endregion

    #region Inspecter Variable
    // Inspecter
    #endregion

    #region Const / Base Variable
    private enum StateID : int
    {
        NONE = 0,

        READY,
        SHOW,
    }

    // Components
    [SerializeField] private Text AlramText;

    // Custom class

    // Variable
    FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

    protected string NickName;

    /// <summary>
    /// Seconds left before the alarm text is hidden; SHOW sets it and counts it down.
    /// </summary>
    private float ut;

    #endregion

    public UI_Window_Main_CreateNickName()
        : base(WindowID.MAIN_WINDOW_CREATE_NICKNAME, true)
    {

    }

    protected override void InitWindow()
    {
        MakeFlowControl();

        base.InitWindow();
    }

    private void Update()
    {
        FlowControl.UpdateState();
    }
  
    public void OnInput_NickName(Text value)
    {
        // An empty or missing text is stored as an empty nickname, which stops Create from
        // sending.
        string str = Helper_UI.GetText(value, string.Empty);
        if(!string.IsNullOrEmpty(str))
        {
            if(!RegularExpression.CheckNickName(str))
            {
                AlramText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_NICKNAME_CREATE_FAIL_BANNED", new string[] { });
                FlowControl.ChangeState(StateID.SHOW);

                // A rejected name is cleared so that pressing Create afterwards sends nothing.
                str = string.Empty;
            }
        }
        NickName = str;
    }

    public void OnBtnClick_Create()
    {
        // Only a name that passed the local check reaches the server.
        if (!string.IsNullOrEmpty(NickName))
            OnRequest_CreateNickName();
    }

    private void OnRequest_CreateNickName()
    {
        // While another HTTP request is waiting for its reply, this press is dropped rather than
        // queued.
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        account_nickname_update req = new account_nickname_update(NickName);
        common.log.error("count");
        if (null != req)
            HttpProtocolManager.GetInstance().Request(req, OnSuccess_CreateNickName, OnError_Login, true);
    }

    private void OnSuccess_CreateNickName(common.net.msg.web.response.header response)
    {
        // Only SUCCESS is acted on here; any other result leaves the window open.
        if (response.result_code == result.SUCCESS)
        {
            common.net.msg.web.response.account_nickname_update res = response as common.net.msg.web.response.account_nickname_update;
            WebHandler Instance = SingletonComponent<WebHandler>.Instance;
            bool IsAlive = Instance.IsAliveSession();
            // Stores the name the server returned, not the locally entered text.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccountNickName(res.nickname);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_ShopProductList(true);
            HideWindow(false);
        }

    }

    private void OnError_Login(result errorcode, common.net.msg.web.response.header response)
    {
        // Numeric codes and named result values are checked in order; any code not listed leaves
        // the alarm text unchanged.
        if ((int)response.result_code == 1802)
        {
            AlramText.text = SingletonData<Localization>.Instance.GetLocalizeStr("SERVER_ERROR_FAILED_DUPLICATE_NICNAME", new string[] { });
            FlowControl.ChangeState(StateID.SHOW);
        }
        else if (response.result_code == result.OVERLAP_NICKNAME
            || response.result_code == result.NICKNAME_MISS
            || response.result_code == result.FORMAT_INVALID
            || response.result_code == result.NUMERIC_ONLY)
        {
            AlramText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_NICKNAME_CREATE_FAIL_BANNED", new string[] { });
            FlowControl.ChangeState(StateID.SHOW);
        }
        else if ((int)response.result_code == 1902)
        {
            AlramText.text = SingletonData<Localization>.Instance.GetLocalizeStr("SERVER_ERROR_FAILED_NETWORK", new string[] { });
            FlowControl.ChangeState(StateID.SHOW);
        }
        else if (response.result_code == result.MIN_LEN_NICKNAME_IN_MARGIN
              || response.result_code == result.MAX_LEN_NICKNAME_IN_MARGIN)
        {
            AlramText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_LOGIN_NICKNAME_CREATE_FAIL_LEN", new string[] { });
            FlowControl.ChangeState(StateID.SHOW);

        }        
    }

    #region FlowControl

    private void MakeFlowControl()
    {
        FlowControl.AddState(StateID.READY, STATE_READY_OnEnter, null, null);
        FlowControl.AddState(StateID.SHOW, STATE_SHOW_OnEnter, STATE_SHOW_OnUpdate, null);
    }

    private void STATE_SHOW_OnEnter()
    {
        AlramText.gameObject.SetActive(true);

        // The alarm stays visible for two seconds of frame time.
        ut = 2f;
    }

    private void STATE_SHOW_OnUpdate()
    {
        ut -= Time.deltaTime;

        // When the countdown reaches zero, READY is entered and its enter action hides the text.
        if( ut <= 0f )
            FlowControl.ChangeState(StateID.READY);
    }

    private void STATE_READY_OnEnter()
    {
        AlramText.gameObject.SetActive(false);
    }
    #endregion
}
