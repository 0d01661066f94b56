/*
 * Runs one network flow as a state machine. Init registers the shared error states and then the
 * subclass's states, and each frame Update advances the current state until it reaches COMPLETE. A
 * connection failure enters CONNECTIONERROR either directly or after one second in
 * DELAY_CONNECTIONERROR. That state shows a Retry/Restart popup: Retry moves to RETRY, whose enter
 * handler subclasses override to reconnect. Start stores the completion callback, which Update
 * calls once with _Result before clearing it and resetting the state machine.
 * CheckError_WaitResponse and CheckError_Connection are update handlers that subclasses attach to
 * waiting or running states.
 */
using UnityEngine;
using SuperSocket.ClientEngine;

public class NetProcessor
{
	public enum NetStateID
	{
		NONE,

		READY,
		CONNECTIONERROR,
		DELAY_CONNECTIONERROR,
		RETRY,
		COMPLETE,

		BEGIN_GAME,
		GAME_RUNNING,
		GAME_ENDSTAGE,
		GAME___LOGIC_ERROR__,

		GAME_CONNECT,
		GAME_ATHENTICATION,
		GAME_ATHENTICATION_FAILED,
		GAME_JOINSTAGE,
		GAME_JOINSTAGE_FAILED,

		GAME_RECONNECT,
		GAME_RECONNECT_ATHENTICATION,
		GAME_RECONNECT_ATHENTICATION_FAILED,

		GAME_REENTERSTAGE,
		GAME_REENTERSTAGE_FAILED,
		GAME_TRYAGAINREENTERSTAGE,
		END_GAME,

		BEGIN_MATCH,
		MATCH_CONNECT,
		MATCH_ATHENTICATION,
		MATCH_ATHENTICATION_FAILED,
		MATCH_JOINMATCH,
		MATCH_JOINMATCH_FAILED,
		MATCH_WAITMATCHRESULT,
		MATCH_MATCHRESULT_SUCCEED,
		MATCH_MATCHRESULT_FAILED,
		MATCH_MATCHRESULT_CANCLED,
		END_MATCH,

		BEGIN_VALIDATE_GAME,
		VALIDATE_GAME_CONNECT,
		VALIDATE_GAME_ATHENTICATION,
		VALIDATE_GAME_ATHENTICATION_FAILED,
		VALIDATE_GAME_VALIDATESTAGE,
		VALIDATE_GAME___LOGIC_ERROR__,
		END_VALIDATE_GAME,
	}

	public const float TIMEOUT_CONNECT = 5;
	public const float TIMEOUT_WAIT_RESPONSE = 5;

	/// <summary>
	/// Called from Update once COMPLETE is reached, then set to null so a later Update cannot call
	/// it again.
	/// </summary>
	protected CallbackInt _OnComplete;
	/// <summary>
	/// Value passed to _OnComplete; Start resets it to 0 for each new run.
	/// </summary>
	protected int _Result;

	protected FlowController_State<NetProcessor.NetStateID> FlowControl = new FlowController_State<NetProcessor.NetStateID>();
	
	/// <summary>
	/// Connect callback. A negative result goes through the one-second delay state before the error
	/// popup. A zero or positive result changes nothing here, so the next state has to be entered
	/// by whatever reports the finished connection.
	/// </summary>
	protected void OnConnectResult(int Result)
	{
		if (Result < 0)
		{
			FlowControl.ChangeState(NetProcessor.NetStateID.DELAY_CONNECTIONERROR);
		}
	}

	// 팝업 출력용 임시객체
	private int _show_popup_wnd_id = 0;

	/// <summary>
	/// Seconds left before StateConnectionError_OnUpdate shows the popup again while
	/// _show_popup_wnd_id is zero or less; set back to 1 each time the popup is shown.
	/// </summary>
	private float _check_popup_time = 1f;

	#region Interface
	/// <summary>
	/// The default states are added before MakeFlowControl, so subclass states can move to READY,
	/// COMPLETE and the error states.
	/// </summary>
	public void Init()
	{
		MakeDefaultFlowControl();
		MakeFlowControl();
	}

	/// <summary>
	/// Subclasses override this to hook their handlers and enter InitState; this base version only
	/// stores the callback and clears the result.
	/// </summary>
	public virtual void Start(CallbackInt OnComplete, NetProcessor.NetStateID InitState)
	{
		_OnComplete = OnComplete;
		_Result = 0;
	}

	public virtual void End()
	{
	}

	/// <summary>
	/// Returns false only on the frame COMPLETE is seen, after End, the callback and the reset;
	/// NetProcessorManager uses that false to drop its current processor. On every other frame it
	/// runs the current state's update and returns true.
	/// </summary>
	public bool Update()
	{
		if (this.FlowControl.CheckState(NetProcessor.NetStateID.COMPLETE))
		{
			End();

			if (_OnComplete != null)
			{
				_OnComplete(_Result);
			}
			_OnComplete = null;
			this.FlowControl.ResetStateNow();

			return false;
		}

		this.FlowControl.UpdateState();

		return true;
	}

	public virtual void SendEvent(string Msg)
	{

	}

	#endregion

	#region FlowControl State

	protected virtual void MakeFlowControl()
	{
	}

	private void MakeDefaultFlowControl()
	{
		this.FlowControl.AddState(NetProcessor.NetStateID.READY, null, null, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.COMPLETE, null, null, null);

		this.FlowControl.AddState(NetProcessor.NetStateID.CONNECTIONERROR, this.StateConnectionError_OnEnter, this.StateConnectionError_OnUpdate, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.DELAY_CONNECTIONERROR, StateDelayConnectionError_OnEnter, this.StateDelayConnectionError_OnUpdate, null);
		this.FlowControl.AddState(NetProcessor.NetStateID.RETRY, this.StateRetry_OnEnter, null, null);
	}

	protected virtual void StateConnectionError_OnEnter()
	{
        // The popup id is kept so the update handler can tell whether a popup is up. The answer
        // comes back through OnClick_Retry, where Retry enters RETRY and Restart restarts the load
        // tasks.
        string ErrorMsg = Localization.Instance.GetLocalizeStr("LOBBY_CONNECTION_FAILTOCONNECT");

        _show_popup_wnd_id = UICommon_Popup.Show(OnClick_Retry, string.Empty, ErrorMsg, EMessageButtonType.OK_Cancel, "Retry", "Restart");

		// Game instance 가 아직 없다면 준비 해 버린다. 
		if (!GameController.isReadyAllPlayers)
			GameController.isReadyAllPlayers = true;

		// Restarts the one-second grace period that the update handler counts down.
		_check_popup_time = 1f;
	}

	protected void StateConnectionError_OnUpdate()
	{
		//어느 상황에서 팝업이 중복으로 나올 경우를 대비(갯수를 알기보다는 팝업이 없을 경우를 체크)

        if( _show_popup_wnd_id <= 0 )
		{
			// Example: with the id at 0 and 60 frames a second, about 60 frames pass before the
			// popup is shown again and the timer goes back to 1.
			_check_popup_time -= Time.deltaTime;
			if( _check_popup_time < 0 )
			{
				UnityEngine.Debug.LogError( "?????????? No Popup... check!!!!" );

                string ErrorMsg = Localization.Instance.GetLocalizeStr("LOBBY_CONNECTION_FAILTOCONNECT");

                _show_popup_wnd_id = UICommon_Popup.Show(OnClick_Retry, string.Empty, ErrorMsg, EMessageButtonType.OK_Cancel, "Retry", "Restart");

				_check_popup_time = 1f;
			}
		}
	}

	
	private float WaitTimeForNextError = 0f;

	protected void StateDelayConnectionError_OnEnter()
	{
		// Holds the error for one second; the update handler subtracts frame time and enters
		// CONNECTIONERROR once the value drops below zero.
		WaitTimeForNextError = 1f;
	}
	protected void StateDelayConnectionError_OnUpdate()
	{
		WaitTimeForNextError -= Time.deltaTime;
		if (WaitTimeForNextError < 0)
		{
			FlowControl.ChangeState(NetProcessor.NetStateID.CONNECTIONERROR);
		}
	}

	protected virtual void StateRetry_OnEnter()
	{
		// Subclasses override this to start their own reconnect; the base version only logs.
		common.log.error("Base Call is Called.");
	}
	/// <summary>
	/// Popup answer: true (Retry) enters RETRY, and false restarts the load tasks.
	/// </summary>
	protected void OnClick_Retry(bool _is_ok)
	{
		if (_is_ok)
		{
			this.FlowControl.ChangeState(NetProcessor.NetStateID.RETRY);
		}
		else
		{
			LoadTaskMgr.Restart();
		}
	}

	protected bool CheckConnection()
	{
		return Network.Game.GameHandler.Instance.connected;
	}

	protected bool CheckTimeOut(float TimeLimit)
	{
		// Compares against the time the flow control reports for the current state, so
		// TIMEOUT_CONNECT or TIMEOUT_WAIT_RESPONSE counts from the last state change.
		return this.FlowControl.GetCurrentStateDoingTime() > TimeLimit;
	}

	protected void CheckError_WaitResponse()
	{
		// 서버 응답을 기다리는데 접속 에러가 난 경우
		if (!this.CheckConnection())
		{
			// Attached as the update handler of states that wait for a reply, so a dropped socket
			// ends the wait at once.
			common.log.error("CheckError_WaitResponse() : [CheckConnection]");
			
			this.FlowControl.ChangeState(NetProcessor.NetStateID.CONNECTIONERROR);
		}
	}
	protected void CheckError_Connection()
	{
		// Ping-Pong Time이 TimeOut인지 체크
		bool is_pingpong_error = false;

		// Game Instance가 파괴 됐을 경우 체크
		if( AbstractGlobalInstance<GameManager>.Get() != null )
		{
			// The ping-pong check only counts when a GameManager exists; without one,
			// is_pingpong_error stays false.
			is_pingpong_error = AbstractGlobalInstance<GameManager>.Get().IsPingPongError();
		}

		// 서버에 연결되어 있지만 인터넷 상태 체크 추가
		bool is_connect = this.CheckConnection() && UnityEngine.Application.internetReachability != NetworkReachability.NotReachable && !is_pingpong_error;
				
		// All three must hold: socket connected, internet reachable and no ping-pong error.
		// Example: connected and reachable but with a ping-pong error gives false and enters
		// CONNECTIONERROR.
		if (!is_connect)
		{
			this.FlowControl.ChangeState(NetProcessor.NetStateID.CONNECTIONERROR);
		}
	}

	#endregion


	#region Network Event


	protected void OnError(ErrorEventArgs e)
	{

		// Socket errors go straight to CONNECTIONERROR, skipping the one-second delay state.
		common.log.error("net exception : {0}", e.Exception.Message);
		
		this.FlowControl.ChangeState(NetProcessor.NetStateID.CONNECTIONERROR);
	}

	protected void OnConnected()
	{
		
	}

	#endregion

	protected void NETLOG(string msg, params object[] args)
	{
		// The prefix is joined to msg before formatting, so placeholders in msg still match args.
		UnityEngine.Debug.LogFormat("[NETLOG]" + msg, args);
    }
}
