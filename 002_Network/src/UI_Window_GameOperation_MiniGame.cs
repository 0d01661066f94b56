/*
 * Runs a two-player mini-game window as a chain of animation-gated states. OpenStage, NextGame,
 * ResultGame and CloseStage each switch FlowControl to a new state, and Update ticks it every
 * frame. A state's update callback moves on once its one-shot clip stops playing. OpenStage and
 * NextGame look up both players' user_info from the game status and fill the left and right info
 * panels. They also show the WatchGame marker when the local account is neither player. Closing
 * ends by hiding the window through the in-game window manager.
 */
using UnityEngine;
using Singleton.Data;
using RenneRa.Window;

using CommonLogic;
using common.dto.game;
using common.logic;
using common.logic.game;

public class UI_Window_GameOperation_MiniGame : UI_Window_GameOperation
{
	/// <summary>
	/// NONE is never registered; MakeFlowControl adds the other eight states.
	/// </summary>
	private enum StateID
	{
		NONE,		
		CLOSED,
		OPENING,
		NEXT_GAME,
		IDLE,
		RESULT,
		RESULT_LOOP,
		RESULT_END,
		CLOSING
	}

	/// <summary>
	/// These strings must match clip names on the Animation component, because every play and
	/// is-playing check looks clips up by name.
	/// </summary>
	private const string ANI_NAME_OPENING	= "MiniGame_Open";
	private const string ANI_NAME_READY		= "MiniGame_Ready";
	private const string ANI_NAME_IDLE		= "MiniGame_Idle";
	private const string ANI_NAME_OPEN_RESULT = "MiniGame_Result_Start";
	private const string ANI_NAME_OPEN_RESULT_Loop = "MiniGame_Result_Idle";
	private const string ANI_NAME_OPEN_RESULT_End = "MiniGame_Result_End";
	private const string ANI_NAME_CLOSING	= "MiniGame_Close";

	/// <summary>
	/// Shown only while the local account is not one of the two players, and switched off again
	/// when the closing clip finishes.
	/// </summary>
	public Transform	WatchGame;
	
	protected Animation MiniGameAnim;
	
	/// <summary>
	/// The L panel shows the first player id passed to OpenStage or NextGame, and the R panel shows
	/// the Defenser id.
	/// </summary>
	protected UIDataSetter_GameInfo Setter_GameInfo_L = new UIDataSetter_GameInfo();
	protected UIDataSetter_GameInfo Setter_GameInfo_R = new UIDataSetter_GameInfo();
	
	private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();
	
	///==========================================================================
	/// Main Function
	///==========================================================================
	#region MAIN_FUNC
	public UI_Window_GameOperation_MiniGame() : base( WindowID.GAMEOPERATION_MINIGAME, false) { }
	
	private void Awake()
	{
		// The state table is built before anything else, so the public methods can call
		// ChangeState on registered states.
		MakeFlowControl();
		MiniGameAnim = GetComponent<Animation>();
		
		// Transform.FindChild returns null when no direct child has that name, so a renamed box
		// makes .gameObject throw here.
		Setter_GameInfo_L.LinkToGameObject(transform.FindChild("Player_Box_L").gameObject);
		Setter_GameInfo_R.LinkToGameObject(transform.FindChild("Player_Box_R").gameObject);
	}
	
	private void Update()
	{
		FlowControl.UpdateState();
	}
	
	public void OpenStage(long Attacker, long Defenser, long Poly)
	{
		user_info AccAtt = ((common.logic.game.GameStatus)GameManager.Get().GameStatus).GetUserInfo(Attacker);
		user_info AccDef = ((common.logic.game.GameStatus)GameManager.Get().GameStatus).GetUserInfo(Defenser);
		// Example: with a local account id of 7 and players 3 and 5, neither id matches, so
		// IsWatch is true and the marker appears; if either id is 7, it is hidden.
		bool IsWatch = !(AccAtt.account_uid == GamePlayerManager.Get().MyAccountID || AccDef.account_uid == GamePlayerManager.Get().MyAccountID);
		WatchGame.gameObject.SetActive(IsWatch);

		Setter_GameInfo_L.SetData(AccAtt, Poly);
		Setter_GameInfo_R.SetData(AccDef, Poly);
		
		// OPENING plays the open clip and then moves on to NEXT_GAME by itself, so the first round
		// needs no separate NextGame call.
		FlowControl.ChangeState(StateID.OPENING);
	}	
	
	/// <summary>
	/// Refreshes the panels and marker the same way as OpenStage, but skips the open clip and goes
	/// straight to the ready clip.
	/// </summary>
	public void NextGame(long Attacker, long Defenser, long Poly)
	{
		user_info AccAtt = ((common.logic.game.GameStatus)GameManager.Get().GameStatus).GetUserInfo(Attacker);
		user_info AccDef = ((common.logic.game.GameStatus)GameManager.Get().GameStatus).GetUserInfo(Defenser);

		bool IsWatch = !(AccAtt.account_uid == GamePlayerManager.Get().MyAccountID || AccDef.account_uid == GamePlayerManager.Get().MyAccountID);
		WatchGame.gameObject.SetActive(IsWatch);

		Setter_GameInfo_L.SetData(AccAtt, Poly);
		Setter_GameInfo_R.SetData(AccDef, Poly);
		
		FlowControl.ChangeState(StateID.NEXT_GAME);
	}
	
	public void ResultGame(MiniGame_RockPaperScissor AttackerResult, MiniGame_RockPaperScissor DefenserResult)
	{
		// RESULT plays the result-start clip, and its update callback hands over to RESULT_LOOP.
		FlowControl.ChangeState(StateID.RESULT);
	}
	
	public void CloseStage()
	{
		// Can be called from any state; CLOSING replaces whatever clip is running with the close
		// clip.
		FlowControl.ChangeState(StateID.CLOSING);
	}	
	#endregion //MAIN_FUNC
	
	///==========================================================================
	/// State Function
	///==========================================================================
	#region STATE_FUNC
	private void MakeFlowControl()
	{
		// RESULT moves to RESULT_LOOP when the result animation ends; RESULT_LOOP has no update
		// callback, so only NextGame or CloseStage leaves it.
		FlowControl.AddState(StateID.CLOSED, StateClosed_OnEnter, null, null);
		FlowControl.AddState(StateID.OPENING, StateOpening_OnEnter, StateOpening_OnUpdate, null);
		FlowControl.AddState(StateID.NEXT_GAME, StateNextGame_OnEnter, StateNextGame_OnUpdate, null);		
		FlowControl.AddState(StateID.IDLE, StateIdle_OnEnter, null, null);
		FlowControl.AddState(StateID.RESULT, StateResult_OnEnter, StateResult_OnUpdate, null);
		FlowControl.AddState(StateID.RESULT_LOOP, StateResultLoop_OnEnter, null, null);
		FlowControl.AddState(StateID.RESULT_END, StateResultEnd_OnEnter, StateResultEnd_OnUpdate, null);		
		FlowControl.AddState(StateID.CLOSING, StateClosing_OnEnter, StateClosing_OnUpdate, null);
	}
	
	private void StateClosed_OnEnter()
	{
	}
	
	private void StateOpening_OnEnter()
	{		
		// WrapMode.Once lets the clip stop, so the update callback's IsPlayingAnimation poll
		// eventually turns false.
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_OPENING, WrapMode.Once, 1f);
	}
	
	private void StateOpening_OnUpdate()
	{
		if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_OPENING))
		{
			FlowControl.ChangeState(StateID.NEXT_GAME);			
		}
	}
	
	private void StateNextGame_OnEnter()
	{		
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_READY, WrapMode.Once, 1f);
	}
	
	private void StateNextGame_OnUpdate()
	{
		if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_READY))
		{
			FlowControl.ChangeState(StateID.IDLE);			
		}
	}
	
	private void StateIdle_OnEnter()
	{
		// The clip loops and IDLE has no update callback, so the window waits here until a public
		// method changes state.
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_IDLE, WrapMode.Loop, 1f);
	}
	
	private void StateResult_OnEnter()
	{
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_OPEN_RESULT, WrapMode.Once, 1f);
	}
	
	/// <summary>
	/// Moves to RESULT_LOOP when the result animation ends.
	/// </summary>
	private void StateResult_OnUpdate()
	{
		if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_OPEN_RESULT))
		{
			FlowControl.ChangeState(StateID.RESULT_LOOP);			
		}
	}

	private void StateResultLoop_OnEnter()
	{
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_OPEN_RESULT_Loop, WrapMode.Loop, 1f);
	}

	private void StateResultEnd_OnEnter()
	{
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_OPEN_RESULT_End, WrapMode.Once, 1f);
	}
	
	private void StateResultEnd_OnUpdate()
	{
		if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_OPEN_RESULT_End))
		{
			// RESULT_END returns to NEXT_GAME, which replays the ready clip and then idles again.
			FlowControl.ChangeState(StateID.NEXT_GAME);			
		}
	}	
	
	private void StateClosing_OnEnter()
	{		
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_CLOSING, WrapMode.Once, 1f);
	}
	
	private void StateClosing_OnUpdate()
	{
		if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_CLOSING))
		{
            // CLOSED has no update callback, so switching to it first stops this poll from running
            // again on later frames.
            FlowControl.ChangeState(StateID.CLOSED);

			WatchGame.gameObject.SetActive(false);
            WindowInGameManager.Get().HideWindowInGame(WndID, true);            
		}
	}	
	#endregion //STATE_FUNC
	
	///==========================================================================
	/// DataSetter Class
	///==========================================================================
	#region DATASETTBER
	protected class UIDataSetter_GameInfo : UIDataSetter
	{
		/// <summary>
		/// Looks up the country by mcc_code for the flag sprite and derives the level from
		/// account_exp through GameDB, e.g. level 12 formats as "Lv.12". It then writes the flag,
		/// name and level into the linked Flag_Img, Name_Txt and Level_Txt widgets.
		/// </summary>
		public void SetData(common.dto.game.user_info player, long Poly)
		{
			GDS_ClientDefine.GDS_Country _country =
				common.util.singleton<common.GameDB>.instance.FindCountry(player.mcc_code);						
			
			GDS_ClientDefine.GDS_Character _char =
				common.util.singleton<common.GameDB>.instance.FindCharacter(player.character_id);
			
			Sprite FlagSprite = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_FLAGS, _country.FlagImage);
			
			string _txt = string.Format("Lv.{0}", common.util.singleton<common.GameDB>.instance.CalculateAccountLv(player.account_exp));
			Helper_Linker.SetSprite(CompLinker, "Flag_Img", FlagSprite);
			Helper_Linker.SetText(CompLinker, "Name_Txt", player.name);			
			Helper_Linker.SetText(CompLinker, "Level_Txt", _txt);
		}			
	}
	#endregion //DATASETTER
}
