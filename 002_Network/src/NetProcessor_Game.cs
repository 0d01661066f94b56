/*
 * Game-server flow built on NetProcessor. It connects, authenticates and joins a stage, or on
 * retry reconnects, authenticates again and re-enters the stage, then stays in GAME_RUNNING while
 * passing game messages to GameManager. Start makes this object the game handler's dispatch target
 * and error listener before entering the requested state, and End removes both. Replies arrive
 * through dispatch, which splits them by id: login replies move the state machine based on the
 * current state and the result code, and game messages are forwarded. Enter handlers send the
 * requests, and update handlers watch timeouts or the connection.
 */
using UnityEngine;

using Singleton.Data;
using Singleton.Component;

using common;
using common.net.msg;
using common.net.msg.game;
using common.protocol;
using common.protocol.c2g;
using common.protocol.g2c;

using Network;
using Network.Game;
using Network.Web;

public class NetProcessor_Game : NetProcessor,
	 common.net.msg.game.idispatch_w
{
	/// <summary>
	/// Filled by dispatch_game_login as replies arrive. The failure popups read their result codes
	/// from these fields, so each must be set before its failure state is entered.
	/// </summary>
	protected common.protocol.g2c.rep_authentication auth_response = null;
	protected common.protocol.g2c.rep_validate_stage validate_stage = null;
	protected common.protocol.g2c.rep_join_stage joinstage_response = null;
	protected common.protocol.g2c.rep_reenter_stage reenter_response = null;

	#region Interface
	public override void Start(CallbackInt OnComplete, NetProcessor.NetStateID InitState)
	{
		// Set before the state change, so replies to requests sent by the initial state's enter
		// handler reach this object.
		GameHandler.Instance.SetDispatchHandler(this);
		base.Start(OnComplete, InitState);
		
		GameHandler.Instance.AddListener_OnError(OnError);
		
		// Entering InitState runs its enter handler; for the connect and reconnect states, that
		// handler starts the socket connection.
		this.FlowControl.ChangeState(InitState);
	}

	public override void End()
	{
		// Undoes Start: messages stop reaching this object and the error listener is removed.
		GameHandler.Instance.SetDispatchHandler(null);
		base.End();
		GameHandler.Instance.RemoveListener_OnError(OnError);
	}

	// 게임중이심 강제로 Reenter!!
	public override void SendEvent(string Msg)
	{
		// Only "ForceReEnter" is handled. It shows the re-enter UI and enters GAME_REENTERSTAGE,
		// which sends a new req_reenter_stage; any other text is ignored.
		if (Msg == "ForceReEnter")
		{
			AbstractGlobalInstance<UINetwork_ReenterGame>.Get().Show();
			this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_REENTERSTAGE);
		}
	}

	public void Reset()
	{
		// Clears the stored replies only; the state machine is left as it is.
		this.auth_response = null;
		this.validate_stage = null;
		this.joinstage_response = null;
		this.reenter_response = null;
	}


	#endregion

	#region FlowControl State
	protected override void MakeFlowControl()
	{
		// The base version adds nothing; Init registered READY, COMPLETE and the error states
		// before this call.
		base.MakeFlowControl();

		this.MakeFlowControl_ForConnect();
		this.MakeFlowControl_ForReconnect();

		// While running, CheckError_Connection is the update handler. Every frame it checks the
		// socket, reachability and ping-pong, and any failure moves to CONNECTIONERROR.
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_RUNNING, StateRunning_OnEnter, CheckError_Connection, StateRunning_OnExit);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_ENDSTAGE, StateENDSTAGE_OnEnter, null, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME___LOGIC_ERROR__, null, null, null);
	}

	private void StateRunning_OnEnter()
	{
		NETLOG("(GAME) <<Enter Running>>");
	}
	private void StateRunning_OnExit()
	{
		NETLOG("(GAME) <<Exit Running>>");
	}
	protected override void StateRetry_OnEnter()
	{
		// 에러 팝업에서 리트라이중에 커낵션 에러가 발생시 2번 불려질수있다.
		if (!this.FlowControl.CheckState(NetProcessor.NetStateID.GAME_RECONNECT))
		{
			// Retry from the error popup resumes through GAME_RECONNECT, which reconnects and
			// re-enters the stage instead of joining it again.
			NETLOG("(GAME) <<Reconnect>>");

			this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_RECONNECT);
		}
		else
		{
			NETLOG("(GAME) Ignored Reconnect..");
		}
	}

	protected void StateENDSTAGE_OnEnter()
	{
		NETLOG("(GAME) <<Enter ENDSTAGE>>");

		// 현재 팝업이 떠있다면 끄도록한다. (Reenter방지)
		AbstractGlobalInstance<UINetwork_ReenterGame>.Get().Hide();

		// Reached from rep_reenter_stage with end_game or any result not handled otherwise.
		AbstractGlobalInstance<GameUI>.Get().GameStepWindow_ShowEndGameResult();
		
		// endStep에서 Connection Error가 발생 할수도 있으니 Waiting 풀어줘~
		GameController.isReadyAllPlayers = true;
	}

	/// <summary>
	/// Forwards in-game messages to GameManager. Payloads are cast with as, so a payload of another
	/// type arrives as null. Logs and returns false for an id not listed here.
	/// </summary>
	private bool dispatch_game_running_msg(message_id id, object data)
	{
		switch(id)
		{
			case message_id.ntf_cheat_list:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_GetCheatList(data as common.protocol.g2c.ntf_cheat_list);
				break;
			case message_id.ntf_loading_wait:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_LoadingWait(data as ntf_loading_wait);
				break;
			case message_id.ntf_ready_game:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_ReadyGame(data as ntf_ready_game);
				break;
			case message_id.ntf_show_all_player:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_ShowAllPlayer(data as ntf_show_all_player);
				break;
			case message_id.ntf_select_player_turn_order:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_TurnOrderSelect(data as ntf_select_player_turn_order);
				break;
			case message_id.ntf_select_player_turn_order_result:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_TurnOrderResult(data as ntf_select_player_turn_order_result);
				break;
			case message_id.ntf_start_game:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_StartGame(data as ntf_start_game);
				break;
			case message_id.req_player_action:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_PlayerAction_Request(data as req_player_action);
				break;
			case message_id.rep_player_action_result:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_PlayerAction_Result(data as rep_player_action_result);
				break;
			case message_id.ntf_player_action:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_PlayerAction_OtherPlayer(data as ntf_player_action);
				break;
			case message_id.ntf_player_action_result:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_PlayerAction_Result_OtherPlayer(data as ntf_player_action_result);
				break;
			case message_id.ntf_auto_play:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_AutoPlay(data as ntf_auto_play);
				break;
			case message_id.ntf_emoticon:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_Emoticon(data as ntf_emoticon);
				break;
			case message_id.ntf_exit_game:
				{
					var ntf = data as ntf_exit_game;

					// Exit notices for other players are ignored; only the local user's own exit
					// returns to the lobby.
					if( ntf.user_id == AbstractGlobalInstance<GameManager>.Get().MyID )
					{
						AbstractGlobalInstance<GameManager>.Get().GoToLobby();
					}
				}
				break;
			case message_id.ntf_game_operation:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_GameOperation(data as ntf_game_operation);
				break;
			case message_id.ntf_verify_gamestatus:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_Verify_Gamestatus(data as ntf_verify_gamestatus);
                break;
			case message_id.ntf_system_message:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_SystemMsg(data as ntf_system_message);
				break;
			case message_id.ntf_game_reward:
				AbstractGlobalInstance<GameManager>.Get().OnNetEvent_GameReward( data as ntf_game_reward );
				break;
			
				case message_id.ntf_system_message_cheat:
					AbstractGlobalInstance<GameManager>.Get().OnNetEvent_SystemCheatMsg( data as ntf_system_message_cheat );
					break;

				case message_id.ntf_system_message_error:
					{
						var ntf_e = data as ntf_system_message_error;

						// The server error text appears in an OK-only popup with no callback, and
						// the state machine is left unchanged.
						UICommon_Popup.Show(null, "Server Error", ntf_e.msg, EMessageButtonType.OK, string.Empty, string.Empty);
					}
					break;

				case message_id.rep_pong:
					AbstractGlobalInstance<GameManager>.Get().OnNetEvent_Pong( data as rep_pong );
					break ;
					
				default:
				log.error("NetProcessor_Game.dispatch_game_running_msg() ==> Ignored Msg id ={0}", id);
				return false;
		}

		return true;
	}

	/// <summary>
	/// Ids below 200 are connection and login replies, and the rest are game messages; for example,
	/// id 150 goes to dispatch_game_login. The handlers' return values are dropped, and dispatch
	/// returns true for every message.
	/// </summary>
	public bool dispatch(wheader data)
	{
		if( (int)data.id < 200 )
		{
			dispatch_game_login( data.id, data.data );
		}
		else
		{
			dispatch_game_running_msg(data.id, data.data);
		}

		return true;
	}

	private bool dispatch_game_login(message_id id, object data)
	{
		switch(id)
		{
			case message_id.sys_connect:
		
				// sys_connect only advances from GAME_CONNECT or GAME_RECONNECT; in any other
				// state it is ignored.
				if (this.FlowControl.CheckState(NetProcessor.NetStateID.GAME_CONNECT))
				{
					this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_ATHENTICATION);
				}
				else if (this.FlowControl.CheckState(NetProcessor.NetStateID.GAME_RECONNECT))
				{
					this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_RECONNECT_ATHENTICATION);
				}
				break;

			case message_id.rep_authentication:
				// Stored before the state check, so the failure popup can read its result code.
				this.auth_response = data as rep_authentication;

				if (this.FlowControl.CheckState(NetProcessor.NetStateID.GAME_ATHENTICATION))
				{
					// Only result_code.fail counts as failure; every other code goes on to join
					// the stage.
					if (this.auth_response.result == (ushort)result_code.fail)
					{
						this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_ATHENTICATION_FAILED);
					}
					else
					{
						this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_JOINSTAGE);
					}
				}
				else if (this.FlowControl.CheckState(NetProcessor.NetStateID.GAME_RECONNECT_ATHENTICATION))
				{
					// On the reconnect path, a result other than fail goes to GAME_REENTERSTAGE
					// instead of joining.
					if (this.auth_response.result == (ushort)result_code.fail)
					{
						this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_RECONNECT_ATHENTICATION_FAILED);
					}
					else
					{
						this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_REENTERSTAGE);
					}
				}

				break;

			case message_id.rep_join_stage:
				// Handled without checking the current state, unlike the authentication reply.
				joinstage_response = data as rep_join_stage;

				if (joinstage_response.result == (ushort)result_code.success)
				{
					this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_RUNNING);
				}
				else if(joinstage_response.result == (ushort)result_code.try_again_reenter)
				{
					common.log.info("rep_join_stage ==> result_code.try_again_reenter");
					// A join answered with try_again_reenter continues through the re-enter retry
					// loop, not another join.
					this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_TRYAGAINREENTERSTAGE);
				}
				else
				{
					this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_JOINSTAGE_FAILED);
				}

				break;


			case message_id.rep_reenter_stage:

				this.reenter_response = data as rep_reenter_stage;

				if( this.reenter_response.result == (ushort)result_code.success )
				{
					// GameManager receives the reply before GAME_RUNNING is entered.
					AbstractGlobalInstance<GameManager>.Get().StartGameForReEnter(this.reenter_response);
					FlowControl.ChangeState( NetProcessor.NetStateID.GAME_RUNNING );
				}
				else if (this.reenter_response.result == (ushort)result_code.try_again_reenter)
				{
					common.log.info("rep_reenter_stage ==> result_code.try_again_reenter");
					FlowControl.ChangeState(NetProcessor.NetStateID.GAME_TRYAGAINREENTERSTAGE);
				}
				else if( this.reenter_response.result == (ushort)result_code.end_game )
				{
					// end_game and any result not listed above both lead to GAME_ENDSTAGE.
					FlowControl.ChangeState( NetProcessor.NetStateID.GAME_ENDSTAGE );
				}
				else
				{
					FlowControl.ChangeState( NetProcessor.NetStateID.GAME_ENDSTAGE );
				}
				break;

			default:
				log.error("NetProcessor_Game.dispatch_game_login() ==> Ignored Msg id ={0}", id);
				return false;
		}

		return true;
	}

	// Connect
	protected void MakeFlowControl_ForConnect()
	{
		// GAME_CONNECT counts down _wait_for_connection, which StateConnect_OnEnter sets. The
		// waiting states use CheckError_WaitResponse, so a dropped socket moves to
		// CONNECTIONERROR.
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_CONNECT, StateConnect_OnEnter, StateReconnect_OnUpdate, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_ATHENTICATION, StateAthentication_OnEnter, CheckError_WaitResponse, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_ATHENTICATION_FAILED, StateAthentication_Failed_OnEnter, null, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_JOINSTAGE, StateJoinStage_OnEnter, CheckError_WaitResponse, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_JOINSTAGE_FAILED, StateJoinStageFailed_OnEnter, null, null);
	}

	private void StateConnect_OnEnter()
	{
		// Without valid server info no connection is tried. The popup's Retry enters RETRY, which
		// resumes through GAME_RECONNECT.
		if (SceneSharedData.Instance.GameSrvInfo == null
			|| !SceneSharedData.Instance.GameSrvInfo.ValidateConnectionInfo())
		{
			common.log.error("Game server connection information is not valid");

			UICommon_Popup.Show(OnClick_Retry, string.Empty, "Invalid GameServer IP", EMessageButtonType.OK_Cancel, "Retry", "Restart");

			return;
		}

		NETLOG("(GAME - C) Connect To {0} : {1}",
			SceneSharedData.Instance.GameSrvInfo.IP_or_DNS,
			SceneSharedData.Instance.GameSrvInfo.PORT);
		
		string ip_address		= SceneSharedData.Instance.GameSrvInfo.GetIPAddress();

		// Example: a resolved address gets TIMEOUT_CONNECT, 5 seconds, to receive sys_connect. An
		// empty address tries nothing and reaches CONNECTIONERROR after 2 seconds.
		if(string.IsNullOrEmpty( ip_address ) == false )
		{
			GameHandler.Instance.connect(
				ip_address,
				SceneSharedData.Instance.GameSrvInfo.PORT,
				OnConnectResult);

			_wait_for_connection	= NetProcessor.TIMEOUT_CONNECT;
		}
		else
		{
			_wait_for_connection	= 2.0f;
		}
	}
	private float _wait_for_connection;
	/// <summary>
	/// Update handler of GAME_CONNECT. On timeout it enters CONNECTIONERROR; leaving earlier
	/// depends on sys_connect or OnConnectResult.
	/// </summary>
	private void StateReconnect_OnUpdate()
	{
		_wait_for_connection -= Time.deltaTime;

		if( _wait_for_connection <= 0 )
		{
			this.FlowControl.ChangeState( NetProcessor.NetStateID.CONNECTIONERROR );
		}
	}

	private void StateAthentication_OnEnter()
	{
		// The reply comes back as rep_authentication and is routed by dispatch_game_login while in
		// GAME_ATHENTICATION.
		common.protocol.c2g.req_acthentication reqAuth = new common.protocol.c2g.req_acthentication();
		reqAuth.device_id = SceneSharedData.Instance.DeviceID;
		reqAuth.web_session_id = Network.Web.WebHandler.Instance.session_id();
		reqAuth.gameinfo_id = SceneSharedData.Instance.GameInfoID;

		GameHandler.Instance.try_send(reqAuth.msg_id, reqAuth);

		NETLOG("(GAME - C) Athentication web_session_id ={0}", reqAuth.web_session_id);
	}

	private void StateAthentication_Failed_OnEnter()
	{
		// Reads auth_response, which dispatch_game_login set before entering this state; the popup
		// reports back through OnClick_Retry.
		string ErrMsg = string.Format("Failed Auth (g,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)this.auth_response.result));

		UICommon_Popup.Show(OnClick_Retry, string.Empty, ErrMsg, EMessageButtonType.OK);
	}

	private void StateJoinStage_OnEnter()
	{
		common.protocol.c2g.req_join_stage req = new common.protocol.c2g.req_join_stage();
		req.device_id = SceneSharedData.Instance.DeviceID;
		req.web_session_id = Network.Web.WebHandler.Instance.session_id();
		// The stage comes from the same shared server info that supplied the connection address.
		req.stage_uid = SceneSharedData.Instance.GameSrvInfo.StageUID;
		
		GameHandler.Instance.try_send(req.msg_id, req);

		NETLOG("(GAME - C) JoinStage web_session_id ={0} stage_uid={1}", req.web_session_id, req.stage_uid);
		
	}

	private void StateJoinStageFailed_OnEnter()
	{
		// joinstage_response holds the reply that led to this state.
		string ErrMsg = string.Format("Failed Join Stage (g,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)this.joinstage_response.result));

		common.log.error(ErrMsg);

		UICommon_Popup.Show(OnClick_Retry, string.Empty, ErrMsg, EMessageButtonType.OK_Cancel, "Retry", "Restart");
	}

	#endregion

	#region ReConnect

	// Reconnect
	protected void MakeFlowControl_ForReconnect()
	{
		// GAME_RECONNECT counts down _wait_for_reconnection, which StateReconnect_OnEnter sets.
		// These states are registered with only enter and update handlers, or only an enter
		// handler.
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_RECONNECT, StateReconnect_OnEnter, StateConnect_OnUpdate, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_RECONNECT_ATHENTICATION, StateReconnectAthentication_OnEnter, CheckError_WaitResponse);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_RECONNECT_ATHENTICATION_FAILED, StateReconnectAthentication_Failed_OnEnter);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_REENTERSTAGE, StateReenterStage_OnEnter, CheckError_WaitResponse);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_REENTERSTAGE_FAILED, StateReenterStage_Failed_OnEnter);
		this.FlowControl.AddState(NetProcessor.NetStateID.GAME_TRYAGAINREENTERSTAGE, StateTryAgainReenterStage_OnEnter, StateTryAgainReenterStage_OnUpdate);
	}

	private void StateReconnect_OnEnter()
	{
		// The re-enter UI is shown for the whole reconnect.
		AbstractGlobalInstance<UINetwork_ReenterGame>.Get().Show();

		NETLOG("(GAME - RC) Connect To {0} : {1}",
			SceneSharedData.Instance.GameSrvInfo.IP_or_DNS,
			SceneSharedData.Instance.GameSrvInfo.PORT);

		string ip_address		= SceneSharedData.Instance.GameSrvInfo.GetIPAddress();

		// Example: a resolved address gets 5 seconds to connect. An empty one reaches
		// CONNECTIONERROR after 1 second, where the popup offers another retry.
		if( string.IsNullOrEmpty( ip_address ) == false )
		{
			GameHandler.Instance.connect(
				ip_address,
				SceneSharedData.Instance.GameSrvInfo.PORT,
				OnConnectResult);

			_wait_for_reconnection	= NetProcessor.TIMEOUT_CONNECT;
		}
		else
		{
			_wait_for_reconnection	= 1.0f;
		}
	}

	private float _wait_for_reconnection;
	/// <summary>
	/// Update handler of GAME_RECONNECT. It only handles the timeout; sys_connect moves on to
	/// GAME_RECONNECT_ATHENTICATION.
	/// </summary>
	private void StateConnect_OnUpdate()
	{
		_wait_for_reconnection -= Time.deltaTime;

		if( _wait_for_reconnection <= 0 )
		{
			this.FlowControl.ChangeState( NetProcessor.NetStateID.CONNECTIONERROR );
		}
	}

	private void StateReconnectAthentication_OnEnter()
	{
		// Same request as the first authentication. In this state, dispatch_game_login sends a
		// success on to GAME_REENTERSTAGE.
		common.protocol.c2g.req_acthentication reqAuth = new common.protocol.c2g.req_acthentication();
		reqAuth.device_id = SceneSharedData.Instance.DeviceID;
		reqAuth.web_session_id = Network.Web.WebHandler.Instance.session_id();
		reqAuth.gameinfo_id = SceneSharedData.Instance.GameInfoID;

		GameHandler.Instance.try_send(reqAuth.msg_id, reqAuth);

		NETLOG("(GAME - RC) Athentication web_session_id ={0}", reqAuth.web_session_id);
	}


	
	private void StateReconnectAthentication_Failed_OnEnter()
	{
		string ErrMsg = string.Format("Failed Auth (gr,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)this.auth_response.result));

		UICommon_Popup.Show(OnClick_Retry, string.Empty, ErrMsg, EMessageButtonType.OK);
	}

	private void StateReenterStage_OnEnter()
	{
		common.protocol.c2g.req_reenter_stage reqAuth = new common.protocol.c2g.req_reenter_stage();
		reqAuth.device_id = SceneSharedData.Instance.DeviceID;
		reqAuth.web_session_id = Network.Web.WebHandler.Instance.session_id();
		reqAuth.stage_uid = SceneSharedData.Instance.GameSrvInfo.StageUID;
		// is_gamescene is true when GameManager already holds a game status. A GameManager must
		// exist here, because the result of Get() is used directly.
		reqAuth.is_gamescene	= (AbstractGlobalInstance<GameManager>.Get().GameStatus != null) ? true : false;

		GameHandler.Instance.try_send(reqAuth.msg_id, reqAuth);

		NETLOG("(GAME - RC) ReenterStage web_session_id ={0} stage_uid ={1}",
			reqAuth.web_session_id, reqAuth.stage_uid);
	}

	private void StateReenterStage_Failed_OnEnter()
	{
		// Reads reenter_response, so it must be set before this state is entered.
		string ErrMsg = string.Format("Failed Reenter (gr,{0})", UIUtility.GetNetworkErrorMessage((common.net.msg.game.result_code)this.reenter_response.result));

		UICommon_Popup.Show(OnClick_Retry, string.Empty, ErrMsg, EMessageButtonType.OK_Cancel, "Retry", "Restart");
	}

	// TryAgain
	private void StateTryAgainReenterStage_OnEnter()
	{
		// Each time the state is entered, the wait restarts at 3 seconds.
		this.TryAgainTime = 3f;
	}

	private float TryAgainTime;
	private void StateTryAgainReenterStage_OnUpdate()
	{
		// Example: after 3 seconds of frame time the state re-enters GAME_REENTERSTAGE, which
		// sends a new req_reenter_stage. Another try_again_reenter reply repeats the wait, so the
		// loop runs until the server sends a different result.
		this.TryAgainTime -= Time.deltaTime;

		if (this.TryAgainTime < 0)
		{
			this.TryAgainTime = 3f;
			NETLOG( "(GAME) <<TryAgainReenterStage>>" );
			this.FlowControl.ChangeState(NetProcessor.NetStateID.GAME_REENTERSTAGE);
		}
	}

	#endregion
}
