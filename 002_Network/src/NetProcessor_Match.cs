/*
 * Runs the match-server flow as a FlowControl state machine: connect using MatchSrvInfo,
 * authenticate when the server redirects, join the match for GameInfoID, then wait for the result.
 * Server messages reach dispatch because Start registers this object as the GameHandler dispatch
 * handler. dispatch stores each response in a field and switches state, and each state's enter
 * handler sends the next request or shows a popup. On success, the game server address is saved to
 * SceneSharedData.GameSrvInfo for the validate-game flow, the connection is closed and the flow
 * completes. A cancel or a failed match closes the connection and returns to READY.
 */
using common.logic.game;
using common.protocol.c2m;

public class NetProcessor_Match : NetProcessor, common.net.msg.game.idispatch_w
{
    //message
    common.protocol.m2c.rep_authentication auth_response;
    common.protocol.m2c.rep_join_match join_match_response;
    /// <summary>
    /// Set on M2C_NTF_SUCCEED_MATCH and read by StateMatchResult_Succeed to build the game server
    /// connection info.
    /// </summary>
    common.protocol.m2c.ntf_succeed_match match_result_succeed;
#region Flow & FlowHandler
    public NetProcessor_Match()
        : base()
    {
    }

    public override void Start(CallbackInt OnComplete, NetStateID InitState)
    {
        // Registered before the first state change so that replies to the connect and later
        // requests are routed into dispatch.
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.SetDispatchHandler(this);

        base.Start(OnComplete, InitState);

        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.AddListener_OnError(OnError);

        // The flow always begins by connecting, whatever InitState was passed.
        FlowControl.ChangeState(NetStateID.MATCH_CONNECT);
    }
    
    public override void End()
    {
        // Clears the handler and the error listener so later messages and errors on the shared
        // GameHandler are no longer routed here.
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.SetDispatchHandler(null);
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.RemoveListener_OnError(OnError);
    }

    public void Reset()
    {
        // Called on every entry to MATCH_CONNECT, so a reconnect starts without stale replies.
        auth_response = null;
        join_match_response = null;
    }

    public void RequestCancleMatch()
    {
        // The cancel request is sent only while waiting for a match result; its reply is handled
        // under M2C_REP_CANCEL_MATCH in dispatch.
        if (FlowControl.CheckState(NetStateID.MATCH_WAITMATCHRESULT))
        {
            req_cancel_match req = new req_cancel_match();

            Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.try_send(common.protocol.message_id.C2M_REQ_CANCEL_MATCH, req);
        }
    }

    protected override void MakeFlowControl()
    {
        // 위닝 연결
        FlowControl.AddState(NetStateID.MATCH_CONNECT, StateConnect_OnEnter);

        // 인증
        FlowControl.AddState(NetStateID.MATCH_ATHENTICATION, StateAthentication_OnEnter, CheckError_WaitResponse);
        FlowControl.AddState(NetStateID.MATCH_ATHENTICATION_FAILED, StateAthentication_Failed_OnEnter);

        FlowControl.AddState(NetStateID.MATCH_JOINMATCH, StateJoinMatch_OnEnter, CheckError_WaitResponse);
        FlowControl.AddState(NetStateID.MATCH_JOINMATCH_FAILED, StateJoinMatchFailed_OnEnter);

        // 게임 매칭
        FlowControl.AddState(NetStateID.MATCH_WAITMATCHRESULT, StateWaitMatchResult_OnEnter, CheckError_Connection, StateWaitMatchResult_OnExit);

        FlowControl.AddState(NetStateID.MATCH_MATCHRESULT_SUCCEED, StateMatchResult_Succeed);
        // Registered without handlers, so entering it does nothing further.
        FlowControl.AddState(NetStateID.MATCH_MATCHRESULT_FAILED);
        FlowControl.AddState(NetStateID.MATCH_MATCHRESULT_CANCLED, StateMatchResult_Cancled);
    }

    void StateConnect_OnEnter()
    {
        Reset();

        string hostip = SceneSharedData.Instance.MatchSrvInfo.GetIPAddress();
        ushort port   = SceneSharedData.Instance.MatchSrvInfo.PORT;

        // An empty host or port 0 shows a restart message box and leaves the state unchanged
        // instead of connecting.
        if (string.IsNullOrEmpty(hostip) == false && port > 0)
        {
            Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.connect(hostip, port, OnConnectResult);
            NETLOG("(MATCH) Connecting to {0} : {1}", hostip, port);
        }
        else
        {
            Helper_Msgbox.Show_Restart_WithLocail("LOBBY_OPTION_RESTART", "KEY_INVALID_MATCH_SERVER_IP");
        }
    }

    void StateAthentication_OnEnter()
    {
        // Sent on entering authentication, which happens only after the server's M2C_REDIR_MATCH
        // message.
        req_authentication reqMsg = new req_authentication();
        reqMsg.device_id = SceneSharedData.Instance.DeviceID;
        reqMsg.web_session_id = Singleton.Component.SingletonComponent<Network.Web.WebHandler>.Instance.session_id();

        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.try_send(reqMsg.msg_id, reqMsg);
        NETLOG("(MATCH) Athentication  web_session = {0}", reqMsg.web_session_id);
    }

    void StateAthentication_Failed_OnEnter()
    {
        // Reads auth_response, which dispatch sets just before it switches to this state.
        string text = string.Format("Failed Auth (m,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)auth_response.result));

        UICommon_Popup.Show(OnClick_Retry, string.Empty, text, EMessageButtonType.OK_Cancel, "Retry", "Restart");
    }
    
    void StateJoinMatch_OnEnter()
    {
        //게임 서버에 인증할때 사용합니다.
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.auth_token = auth_response.auth_token;

        req_join_match reqMsg = new req_join_match();
        // The match is joined for the game info chosen in the shared scene data.
        reqMsg.game_info_id = SceneSharedData.Instance.GameInfoID;

        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.try_send(reqMsg.msg_id, reqMsg);
        NETLOG("(MATCH) JoinMatch  game_info_id = {0}", reqMsg.game_info_id);
    }

    void StateJoinMatchFailed_OnEnter()
    {
        string text = string.Format("Failed JoinMatch (m,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)join_match_response.result));

        UICommon_Popup.Show(OnClick_Retry, string.Empty, text, EMessageButtonType.OK_Cancel, "Retry", "Restart");
    }

    void StateWaitMatchResult_OnEnter()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMatchingLoading();
    }

    void StateWaitMatchResult_OnExit()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();
    }

    void StateMatchResult_Succeed()
    {
        NETLOG("(MATCH) <<Match Success>>");

        GameInduce.StartedInGame();

        // The port is narrowed to ushort and the stage uid cast to long; NetProcessor_ValidateGame
        // later connects using exactly this GameSrvInfo.
        SceneSharedData.Instance.GameSrvInfo = new Network.Game.ConnectionInfo(match_result_succeed.ip, (ushort)match_result_succeed.port, (long)match_result_succeed.stage_uid);
        //start
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.close();
        FlowControl.ChangeState(NetStateID.COMPLETE);
        
    }

    void StateMatchResult_Cancled()
    {
        NETLOG("(MATCH) <<Match Cancled>>");
        Singleton.Component.SingletonComponent<Network.Game.GameHandler>.Instance.close();
        // Cancel and match failure both end here, closing the connection and returning the flow to
        // READY.
        FlowControl.ChangeState(NetStateID.READY);
    }

    protected override void StateRetry_OnEnter()
    {
        //local reconnect
        if (FlowControl.CheckState(NetStateID.MATCH_CONNECT) == false)
        {
            NETLOG("(MATCH) <<Reconnect>>");
            FlowControl.ChangeState(NetStateID.MATCH_CONNECT);
        }
        else
        {
            NETLOG("(MATCH) Ignored.. Reconnect..");
        }
    }
    #endregion

    #region Net Message Handler
    public bool dispatch(common.net.msg.game.wheader data)
    {
        // Returns true for a handled message id; unknown ids are logged and return false.
        common.protocol.message_id msg_id = data.id;
        switch (msg_id)
        {
            case common.protocol.message_id.M2C_REDIR_MATCH:
                FlowControl.ChangeState(NetStateID.MATCH_ATHENTICATION);
                break;
            case common.protocol.message_id.M2C_REP_AUTHENTICATION:
                auth_response = data.data as common.protocol.m2c.rep_authentication;
                // Any nonzero result counts as an authentication failure.
                if (auth_response.result != 0)
                {
                    FlowControl.ChangeState(NetStateID.MATCH_ATHENTICATION_FAILED);
                }
                else
                {
                    FlowControl.ChangeState(NetStateID.MATCH_JOINMATCH);
                }
                break;
            case common.protocol.message_id.M2C_REP_JOIN_MATCH:
                join_match_response = data.data as common.protocol.m2c.rep_join_match;
                if (join_match_response.result != 0)
                {
                    FlowControl.ChangeState(NetStateID.MATCH_JOINMATCH_FAILED);
                }
                else
                {
                    FlowControl.ChangeState(NetStateID.MATCH_WAITMATCHRESULT);
                }
                break;
            case common.protocol.message_id.M2C_NTF_SUCCEED_MATCH:
                {
                    match_result_succeed = data.data as common.protocol.m2c.ntf_succeed_match;
                    FlowControl.ChangeState(NetStateID.MATCH_MATCHRESULT_SUCCEED);
                }
                break;
            case common.protocol.message_id.M2C_REP_FAILED_MATCH:
                {
                    // A failed match is handled like a successful cancel: it goes through the
                    // cancelled state.
                    FlowControl.ChangeState(NetStateID.MATCH_MATCHRESULT_CANCLED);
                }
                break;
            case common.protocol.message_id.M2C_REP_CANCEL_MATCH:
                {
                    common.protocol.m2c.rep_cancel_match rep_cancel_match = data.data as common.protocol.m2c.rep_cancel_match;
                    // On a nonzero cancel result, only CANCLE_FAILED_CAUSED_MATCH_FINISHED opens
                    // the matching-limit window; other codes change nothing, so the flow stays in
                    // MATCH_WAITMATCHRESULT.
                    if (rep_cancel_match.result != 0)
                    {
                        if ((common.net.msg.game.result_code)rep_cancel_match.result == common.net.msg.game.result_code.CANCLE_FAILED_CAUSED_MATCH_FINISHED)
                        {
                            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_OpenSubWindow_MatchingLimit();
                        }
                    }
                    else
                    {
                        FlowControl.ChangeState(NetStateID.MATCH_MATCHRESULT_CANCLED);
                    }
                }
                break;
            default:
                common.log.error("NetProcessor_Match.dispatch() ==> Ignored Msg id ={0}", msg_id);
                return false;
        }
        return true;
    }
    #endregion
}
