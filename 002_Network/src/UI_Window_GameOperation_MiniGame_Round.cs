/*
 * Runs a mini-game window with up to two rounds, one per defenser. It uses the same
 * animation-gated state flow as the single-game window, but CurrentRound picks which clip set each
 * state plays and which result slot ResultGame fills. GameInfo fills the round slots from a list
 * of defenser ids. OpenStage fetches and caches the player-action selection window and hides it.
 * That window is switched on when a round's ready clip ends and off when the result-idle loop
 * starts. OpenStage must run before NextGame or ResultGame, because Action_UI and CurrentRound are
 * first set there and the state callbacks use both.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton.Data;
using RenneRa.Window;

using CommonLogic;
using common.dto.game;
using common.logic;
using common.logic.game;

public class UI_Window_GameOperation_MiniGame_Round : UI_Window_GameOperation
{
	/// <summary>
	/// NONE is never registered; MakeFlowControl adds the remaining seven states.
	/// </summary>
	private enum StateID
	{
		NONE,		
		CLOSED,
		OPENING,
		NEXT_GAME,
		IDLE,
		RESULT,
		RESULT_IDLE,
		CLOSING
	}

	/// <summary>
	/// Clips are looked up by these names, so they must match clips on the window's Animation
	/// component.
	/// </summary>
	private const string ANI_NAME_OPENING	= "MiniGame_Round_Open";
	private const string ANI_NAME_CLOSING	= "MiniGame_Round_Close";

	//Round1 Ani
	private const string ANI_NAME_FIRST_ROUND_READY			= "MiniGame_Round1_Ready";
	private const string ANI_NAME_FIRST_ROUND_IDLE			= "MiniGame_Round1_Idle";
	private const string ANI_NAME_FIRST_ROUND_RESULT_START	= "MiniGame_Round1_Result_Start";
	private const string ANI_NAME_FIRST_ROUND_RESULT_IDLE   = "MiniGame_Round1_Result_Idle";
	
	//Round2 Ani
	private const string ANI_NAME_SECOND_ROUND_READY		  = "MiniGame_Round2_Ready";
	private const string ANI_NAME_SECOND_ROUND_IDLE			  = "MiniGame_Round2_Idle";
	private const string ANI_NAME_SECOND_ROUND_RESULT_START	  = "MiniGame_Round2_Result_Start";
	private const string ANI_NAME_SECOND_ROUND_RESULT_IDLE    = "MiniGame_Round2_Result_Idle";
		
	/// <summary>
	/// GameInfo switches these on only for rounds that have a defenser in its list.
	/// </summary>
	public Transform FirstRound;
	public Transform SecondRound;
	public Transform FirstRoundResult;
	public Transform SecondRoundResult;
	
	protected Animation MiniGameAnim;
	protected UI_Window_PlayerAction_SelectMiniGame Action_UI;
	/// <summary>
	/// Set only by OpenStage (ROUND_1) and NextGame (ROUND_2); any other value makes every
	/// per-round branch below do nothing.
	/// </summary>
	protected MiniGame_ProgressRound CurrentRound;
	
	protected UIDataSetter_RoundInfo Setter_RoundInfo = new UIDataSetter_RoundInfo();
	protected UIDataSetter_RoundResult Setter_RoundResult = new UIDataSetter_RoundResult();

	private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();
		
	///==========================================================================
	/// Main Function
	///==========================================================================
	#region MAIN_FUNC
	public UI_Window_GameOperation_MiniGame_Round() : base( WindowID.GAMEOPERATION_MINIGAME_ROUND, false) { }
	
	private void Awake()
	{
		MakeFlowControl();
		MiniGameAnim = GetComponent<Animation>();
		
		// A single setter covers both round slots, telling them apart by the "2" suffix on widget
		// names.
		Setter_RoundInfo.LinkToGameObject(transform.FindChild("Round").gameObject);
		Setter_RoundResult.LinkToGameObject(transform.FindChild("Round_Result").gameObject);
    }
	
	private void Update()
	{
		FlowControl.UpdateState();
    }

	/// <summary>
	/// Example: a list of one defenser shows only the first-round objects, and a list of two shows
	/// both. An empty list leaves all four hidden and the setters untouched. Entries past the
	/// second still get a money calculation and user lookup, but nothing is shown for them.
	/// </summary>
	public void GameInfo(long Attacker, List<long> Defensers)
	{
		FirstRound.gameObject.SetActive(false);
		SecondRound.gameObject.SetActive(false);
		FirstRoundResult.gameObject.SetActive(false);
		SecondRoundResult.gameObject.SetActive(false);
		
		for (int ix = 0, total = Defensers.Count; ix < total; ++ix)
		{
			// Poly is the stake computed for this defenser paired with the first argument, and it
			// is shown as the round's money.
			long Poly = GameManager.Get().MoneyCalculator.CalMoney_MiniGame(Attacker, Defensers[ix]);			
			user_info AccInfo = ((common.logic.game.GameStatus)GameManager.Get().GameStatus).GetUserInfo(Defensers[ix]);

			// ix+1 == 1 is the first list entry (index 0), and ix+1 == 2 below is the second.
			if(ix+1 == 1)
			{
				FirstRound.gameObject.SetActive(true);
				FirstRoundResult.gameObject.SetActive(true);
				Setter_RoundInfo.SetFirstRoundData(AccInfo, Poly);
			}

			if(ix+1 == 2)
			{
				SecondRound.gameObject.SetActive(true);
				SecondRoundResult.gameObject.SetActive(true);				
				Setter_RoundInfo.SetSecondRoundData(AccInfo, Poly);
			}
		}
	}
	
	public void OpenStage()
	{
		// 플레이어 액션 창을 가져 옴
		if(null == Action_UI)
		{
			// The `as` cast yields null if the returned window is another type, and the InActiveUI
			// call below would then throw.
			Action_UI = WindowInGameManager.Get().GetWindow(WindowID.PLAYERACTION_SELECT_MINIGAME) as UI_Window_PlayerAction_SelectMiniGame;
		}
		
		CurrentRound = MiniGame_ProgressRound.ROUND_1;
		FlowControl.ChangeState(StateID.OPENING);
		
		// The selection UI stays hidden through the opening and ready clips;
		// StateNextGame_OnUpdate switches it back on.
		Action_UI.InActiveUI();
	}	
	
	public void NextGame()
	{		
		// The round must be set before ChangeState, because StateNextGame_OnEnter reads
		// CurrentRound to pick the ready clip.
		CurrentRound = MiniGame_ProgressRound.ROUND_2;
		FlowControl.ChangeState(StateID.NEXT_GAME);
	}
	
	public void ResultGame(MiniGame_RockPaperScissor AttackerResult, MiniGame_RockPaperScissor DefenserResult)
	{
		// The result icon is written into the current round's slot before RESULT starts, so it is
		// already in place when the result-start clip plays.
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			Setter_RoundResult.SetFirstRoundResult(AttackerResult, DefenserResult);
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			Setter_RoundResult.SetSecondRoundResult(AttackerResult, DefenserResult);
		}
		
		FlowControl.ChangeState(StateID.RESULT);
	}
	
	public void CloseStage()
	{
		// Clearing first resets money to 0, blanks the names and hides the win decorations, so a
		// later GameInfo starts from an empty display.
		Setter_RoundInfo.Clear();
		Setter_RoundResult.Clear();
		FlowControl.ChangeState(StateID.CLOSING);
	}	
	#endregion //MAIN_FUNC
	
	///==========================================================================
	/// State Function
	///==========================================================================
	#region STATE_FUNC
	private void MakeFlowControl()
	{
		FlowControl.AddState(StateID.CLOSED, StateClosed_OnEnter, null, null);
		FlowControl.AddState(StateID.OPENING, StateOpening_OnEnter, StateOpening_OnUpdate, null);
		FlowControl.AddState(StateID.NEXT_GAME, StateNextGame_OnEnter, StateNextGame_OnUpdate, null);		
		FlowControl.AddState(StateID.IDLE, StateIdle_OnEnter, null, null);
		// RESULT advances to RESULT_IDLE once the result-start animation ends, and the selection
		// UI stays active until then.
		FlowControl.AddState(StateID.RESULT, StateResult_OnEnter, StateResult_OnUpdate, null);
		FlowControl.AddState(StateID.RESULT_IDLE, StateResultIdle_OnEnter, null, null);
		FlowControl.AddState(StateID.CLOSING, StateClosing_OnEnter, StateClosing_OnUpdate, null);
	}
	
	private void StateClosed_OnEnter()
	{
	}

	private void StateOpening_OnEnter()
	{
		AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_OPENING, WrapMode.Once, 1f);		
	}
	
	private void StateOpening_OnUpdate()
	{
		if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_OPENING))
		{
            // CurrentRound is still ROUND_1 from OpenStage, so this plays the first round's ready
            // clip.
            FlowControl.ChangeState(StateID.NEXT_GAME);
        }		
	}
		
	private void StateNextGame_OnEnter()
	{
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_FIRST_ROUND_READY, WrapMode.Once, 1f);
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_SECOND_ROUND_READY, WrapMode.Once, 1f);
		}
	}
	
	private void StateNextGame_OnUpdate()
	{
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_FIRST_ROUND_READY))
			{
				// The selection UI is enabled at the same moment the round's idle loop starts.
				Action_UI.ActiveUI();
				FlowControl.ChangeState(StateID.IDLE);
			}
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_SECOND_ROUND_READY))
			{				
				Action_UI.ActiveUI();
				FlowControl.ChangeState(StateID.IDLE);
			}
		}
	}
	
	private void StateIdle_OnEnter()
	{
		// IDLE has no update callback, so the loop plays until ResultGame or CloseStage changes
		// state.
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_FIRST_ROUND_IDLE, WrapMode.Loop, 1f);
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_SECOND_ROUND_IDLE, WrapMode.Loop, 1f);			
		}
	}
	
	private void StateResult_OnEnter()
	{
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_FIRST_ROUND_RESULT_START, WrapMode.Once, 1f);			
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_SECOND_ROUND_RESULT_START, WrapMode.Once, 1f);			
		}
	}
	
	/// <summary>
	/// Moves to RESULT_IDLE when the current round's result-start animation ends.
	/// </summary>
	private void StateResult_OnUpdate()
	{
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_FIRST_ROUND_RESULT_START))
			{
				FlowControl.ChangeState(StateID.RESULT_IDLE);				
			}			
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			if(false == AnimationUtil.IsPlayingAnimation(MiniGameAnim, ANI_NAME_SECOND_ROUND_RESULT_START))
			{
				FlowControl.ChangeState(StateID.RESULT_IDLE);				
			}						
		}
	}
	
	private void StateResultIdle_OnEnter()
	{
		if(CurrentRound == MiniGame_ProgressRound.ROUND_1)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_FIRST_ROUND_RESULT_IDLE, WrapMode.Loop, 1f);		
			Action_UI.InActiveUI();
		}
		else if(CurrentRound == MiniGame_ProgressRound.ROUND_2)
		{
			AnimationUtil.PlayAnimation(MiniGameAnim, ANI_NAME_SECOND_ROUND_RESULT_IDLE, WrapMode.Loop, 1f);
			Action_UI.InActiveUI();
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
            // CLOSED has no update callback, so this poll stops after the switch; the window is
            // then hidden by its own WndID.
            FlowControl.ChangeState(StateID.CLOSED);
            WindowInGameManager.Get().HideWindowInGame(WndID, true);
        }
	}
	#endregion //STATE_FUNC
	
	///==========================================================================
	/// DataSetter
	///==========================================================================
	#region DATASETTER
	protected class UIDataSetter_RoundInfo : UIDataSetter
	{
		/// <summary>
		/// Puts the stake into "Poly_Money" through SetMoney and the defenser's name into
		/// "Name_Text"; SetSecondRoundData does the same with the "2"-suffixed widgets.
		/// </summary>
		public void SetFirstRoundData(common.dto.game.user_info defenser, long poly)
		{
			GDS_ClientDefine.GDS_Character _defChar = common.util.singleton<common.GameDB>.instance.FindCharacter(defenser.character_id);
			Helper_Linker.SetMoney(CompLinker, "Poly_Money", poly);
			Helper_Linker.SetText(CompLinker, "Name_Text", defenser.name);
		}

		public void SetSecondRoundData(common.dto.game.user_info defenser, long poly)
		{
			GDS_ClientDefine.GDS_Character _defChar = common.util.singleton<common.GameDB>.instance.FindCharacter(defenser.character_id);			
			Helper_Linker.SetMoney(CompLinker, "Poly_Money2", poly);			
			Helper_Linker.SetText(CompLinker, "Name_Text2", defenser.name);			
		}

		public void Clear()
		{
			// Resets both slots' money and name widgets, matching what the two Set...RoundData
			// methods write.
			Helper_Linker.SetMoney(CompLinker, "Poly_Money", 0);
			Helper_Linker.SetMoney(CompLinker, "Poly_Money2", 0);
			Helper_Linker.SetText(CompLinker, "Name_Text", string.Empty);			
			Helper_Linker.SetText(CompLinker, "Name_Text2", string.Empty);	
		}
	}
	
	protected class UIDataSetter_RoundResult : UIDataSetter
	{
		public void SetFirstRoundResult(MiniGame_RockPaperScissor AttackerResult, MiniGame_RockPaperScissor DefenserResult)
		{
			// CalWinResult_Minigame is evaluated again for each branch test. Example: a result of
			// 1 shows the WIN icon and turns on the star and glow, 0 shows DRAW, and -1 shows LOSE
			// only. The win decorations are only ever switched off by Clear.
			if(GameFormula.CalWinResult_Minigame(AttackerResult, DefenserResult) > 0)//승		
			{
				Sprite _resultIcon = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, UIUtility.GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result.WIN));
				Helper_Linker.SetSprite(CompLinker, "Result_Img", _resultIcon);
				Helper_Linker.SetActiveLinkedGO(CompLinker, "Star_Img_{Win}", true);
				Helper_Linker.SetActiveLinkedGO(CompLinker, "Glow_ray_{Win}", true);
			}
			else if (GameFormula.CalWinResult_Minigame(AttackerResult, DefenserResult) == 0)	//무승부
			{
				Sprite _resultIcon = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, UIUtility.GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result.DRAW));
				Helper_Linker.SetSprite(CompLinker, "Result_Img", _resultIcon);
			}
			else	//패배
			{
				Sprite _resultIcon = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, UIUtility.GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result.LOSE));
				Helper_Linker.SetSprite(CompLinker, "Result_Img", _resultIcon);
			}
		}
		
		public void SetSecondRoundResult(MiniGame_RockPaperScissor AttackerResult, MiniGame_RockPaperScissor DefenserResult)
		{
			if(GameFormula.CalWinResult_Minigame(AttackerResult, DefenserResult) > 0)//승		
			{
				Sprite _resultIcon = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, UIUtility.GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result.WIN));				
				Helper_Linker.SetSprite(CompLinker, "Result_Img2", _resultIcon);				
				Helper_Linker.SetActiveLinkedGO(CompLinker, "Star_Img2_{Win}", true);
				Helper_Linker.SetActiveLinkedGO(CompLinker, "Glow_ray2_{Win}", true);
			}
			else if (GameFormula.CalWinResult_Minigame(AttackerResult, DefenserResult) == 0)	//무승부
			{
				Sprite _resultIcon = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, UIUtility.GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result.DRAW));
				Helper_Linker.SetSprite(CompLinker, "Result_Img2", _resultIcon);
			}
			else	//패배
			{
				Sprite _resultIcon = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, UIUtility.GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result.LOSE));
				Helper_Linker.SetSprite(CompLinker, "Result_Img2", _resultIcon);
			}
		}
		
		public void Clear()
		{
			// Only the win decorations are switched off here; the result sprites keep their last
			// icon.
			Helper_Linker.SetActiveLinkedGO(CompLinker, "Star_Img_{Win}", false);
			Helper_Linker.SetActiveLinkedGO(CompLinker, "Glow_ray_{Win}", false);
			Helper_Linker.SetActiveLinkedGO(CompLinker, "Star_Img2_{Win}", false);
			Helper_Linker.SetActiveLinkedGO(CompLinker, "Glow_ray2_{Win}", false);
		}
	}
	#endregion //DATASETTER	
}
