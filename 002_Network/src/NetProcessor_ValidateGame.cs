/*
 * Reconnects to the game server stored in SceneSharedData.GameSrvInfo to check whether the
 * player's stage can be entered again. A wait UI is shown from Start until End. After connecting,
 * the server's GP_REDIR_GAME message triggers authentication. Success then requires
 * GameSrvInfo.Reenter before the stage uid is validated. The validation reply sets _Result to
 * FINISH, closing the connection, or to SUCCESS, and then completes the flow.
 */
using Network.Game;
using common.logic.game;

using common.protocol.c2g;

public class NetProcessor_ValidateGame : NetProcessor, common.net.msg.game.idispatch_w
{
    //message
    protected common.protocol.g2c.rep_authentication auth_response;
#region Flow & FlowHandler

    public NetProcessor_ValidateGame()
        : base()
    {
    }

    public override void Start(CallbackInt OnComplete, NetStateID InitState)
    {
        // The wait UI covers the whole flow; End hides it.
        AbstractGlobalInstance<UINetwork_WaitServerResponse>.Get().Show();

        // Registered before the flow starts so that server replies reach dispatch.
        Singleton.Component.SingletonComponent<GameHandler>.Instance.SetDispatchHandler(this);
        base.Start(OnComplete, InitState);

        FlowControl.ChangeState(NetStateID.VALIDATE_GAME_CONNECT);
    }

    public override void End()
    {
        AbstractGlobalInstance<UINetwork_WaitServerResponse>.Get().Hide();
        Singleton.Component.SingletonComponent<GameHandler>.Instance.SetDispatchHandler(null);
        base.End();
    }

    public void Reset()
    {
        auth_response = null;
    }

    protected override void MakeFlowControl()
    {
        // Base states are registered first, then this flow's own states.
        base.MakeFlowControl();

        FlowControl.AddState(NetStateID.VALIDATE_GAME_CONNECT, StateConnect_OnEnter);

        //인증
        FlowControl.AddState(NetStateID.VALIDATE_GAME_ATHENTICATION, StateAthentication_OnEnter, CheckError_WaitResponse);
        FlowControl.AddState(NetStateID.VALIDATE_GAME_ATHENTICATION_FAILED, StateAthentication_Failed_OnEnter);

        // 게임 입장
        FlowControl.AddState(NetStateID.VALIDATE_GAME_VALIDATESTAGE, ValidateStage_OnEnter, CheckError_WaitResponse);

        // Has no handlers; it is entered after the Reenter check fails and the restart message box
        // is shown.
        FlowControl.AddState(NetStateID.VALIDATE_GAME___LOGIC_ERROR__);
    }

    void StateConnect_OnEnter()
    {
        // Missing or invalid server info shows a Retry/Restart popup and stays in this state
        // without connecting.
        if (SceneSharedData.Instance.GameSrvInfo == null || 
            SceneSharedData.Instance.GameSrvInfo.ValidateConnectionInfo() == false)
        {
            common.log.error("Game server connection information is not valid");

            UICommon_Popup.Show(OnClick_Retry, string.Empty, "Invalid GameServer IP", EMessageButtonType.OK_Cancel, "Retry", "Restart");
            return;
        }

        NETLOG("(VALIDATE GAME) Connecting To {0}:{1}", SceneSharedData.Instance.GameSrvInfo.IP_or_DNS, SceneSharedData.Instance.GameSrvInfo.PORT);
        Singleton.Component.SingletonComponent<GameHandler>.Instance.connect(SceneSharedData.Instance.GameSrvInfo.GetIPAddress(), SceneSharedData.Instance.GameSrvInfo.PORT, OnConnectResult);
    }

    void StateAthentication_OnEnter()
    {
        req_acthentication reqMsg = new req_acthentication();
        reqMsg.device_id = SceneSharedData.Instance.DeviceID;
        reqMsg.web_session_id = Singleton.Component.SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
        // Unlike the match flow, game info is sent in the authentication request itself.
        reqMsg.gameinfo_id = SceneSharedData.Instance.GameInfoID;

        Singleton.Component.SingletonComponent<GameHandler>.Instance.try_send(reqMsg.msg_id, reqMsg);
        NETLOG("(VALIDATE GAME) Athentication web_session_id={0}  gameinfo_id={1}", reqMsg.web_session_id, reqMsg.gameinfo_id);
    }

    void StateAthentication_Failed_OnEnter()
    {
        string text = string.Format("Failed Auth (m,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)auth_response.result));

        UICommon_Popup.Show(OnClick_Retry, string.Empty, text, EMessageButtonType.OK_Cancel, "Retry", "Restart");
    }

    void ValidateStage_OnEnter()
    {
        req_validate_stage reqMsg = new req_validate_stage();
        reqMsg.web_session_id = Singleton.Component.SingletonComponent<Network.Web.WebHandler>.Instance.session_id();
        // Uses the stage uid saved by the match flow's success handler.
        reqMsg.stage_uid = SceneSharedData.Instance.GameSrvInfo.StageUID;

        Singleton.Component.SingletonComponent<GameHandler>.Instance.try_send(reqMsg.msg_id, reqMsg);
        NETLOG("(VALIDATE GAME) [common.protocol.c2g.req_validate_stage] web_session_id={0}  stage_uid={1}", reqMsg.web_session_id, reqMsg.stage_uid);
    }

    protected override void StateRetry_OnEnter()
    {
        //local reconnect
        if (FlowControl.CheckState(NetStateID.VALIDATE_GAME_CONNECT) == false)
        {
            NETLOG("(VALIDATE GAME) Reconnect ..");
            FlowControl.ChangeState(NetStateID.VALIDATE_GAME_CONNECT);
        }
        else
        {
            NETLOG("(VALIDATE GAME) Ignored Reconnect ..");
        }
    }

#endregion

#region Net Message Handler
    public bool dispatch(common.net.msg.game.wheader data)
    {
        // The result of dispatch_game_login is discarded, so dispatch reports true even for ids it
        // logs as ignored.
        dispatch_game_login(data.id, data.data);
        return true;
    }

    private bool dispatch_game_login(common.protocol.message_id id, object data)
    {
        switch (id)
        {
            case common.protocol.message_id.GP_REDIR_GAME:
                FlowControl.ChangeState(NetStateID.VALIDATE_GAME_ATHENTICATION);
                break;
            case common.protocol.message_id.G2C_REP_AUTHENTICATION:
                auth_response = data as common.protocol.g2c.rep_authentication;
                // Only result_code.ERROR counts as a failure here; any other result proceeds.
                if (auth_response.result == (ushort)common.net.msg.game.result_code.ERROR)
                {
                    FlowControl.ChangeState(NetStateID.VALIDATE_GAME_ATHENTICATION_FAILED);
                }
                else
                {
                    // Authentication succeeds only for a reentry; otherwise a restart message box
                    // is shown and the flow parks in the logic-error state.
                    if(SceneSharedData.Instance.GameSrvInfo.Reenter)
                        FlowControl.ChangeState(NetStateID.VALIDATE_GAME_VALIDATESTAGE);
                    else
                    {
                        string info = "NetProcessor_CheckStage ==> [GameInfo.Reenter == false]";
                        Helper_Msgbox.Show_Restart("NetError", info);
                        FlowControl.ChangeState(NetStateID.VALIDATE_GAME___LOGIC_ERROR__);
                    }
                }
                break;
            case common.protocol.message_id.G2C_REP_VALIDATE_STAGE:
                common.protocol.g2c.rep_validate_stage rep_msg = data as common.protocol.g2c.rep_validate_stage;
                // SUCCESS_FINISH closes the connection and reports FINISH, while any other result
                // is reported as SUCCESS with the connection left open; both cases then complete
                // the flow.
                if (rep_msg.result == (ushort)common.net.msg.game.result_code.SUCCESS_FINISH)
                {
                    Singleton.Component.SingletonComponent<GameHandler>.Instance.close();
                    _Result = (int)EGAME_FLOWPROC_RET_VAL.FINISH;
                }
                else        // 게임 준비
                {
                    _Result = (int)EGAME_FLOWPROC_RET_VAL.SUCCESS;
                }
                FlowControl.ChangeState(NetStateID.COMPLETE);
                break;
            default:
                common.log.error("NetProcessor_ValidateGame.dispatch() ==> Ignored Msg id ={0}", id);
                return false;
        }
        return true;
    }
#endregion
}
