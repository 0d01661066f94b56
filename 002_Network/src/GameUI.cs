/*
 * Acts as the single entry point for in-game UI: each method fetches a window from
 * WindowInGameManager by WindowID, casts it to its concrete window class, hands it data and shows
 * or hides it. The object is built by CreateInstance, which adds this component to a new "_GAMEUI"
 * object on the UI layer, and Awake then creates a child "Bank" transform. InitializeGameUI is the
 * first-time setup and RestartAllGameUI the reset; both end by showing the main and HUD windows.
 * Beyond the windows, the class keeps a flag that blocks a second block-info window, and maps from
 * player ID to the coin-mark and portrait transforms that callers look up as screen anchors.
 */
using UnityEngine;
using System.Collections.Generic;
using RenneRa.Window;
using common.logic.game;
using common.protocol.g2c;


public class GameUI : AbstractGlobalInstance<GameUI>
{
	public delegate void CallbackMoveMoney( int addmoney , int addtotalmoney );
	public delegate void CallbackTurnPlayerChange( long TurnPlayerID );

	/// <summary>
	/// Raised directly by OnTurnPlayerChanged with no null check, so at least one listener must be
	/// subscribed before that method is called.
	/// </summary>
	public event CallbackTurnPlayerChange TurnPlayerChangedListner;

	/// <summary>
	/// Set to true by ShowInformationWindow_BlockInfo and cleared only by SetClosedBlockInfoWindow;
	/// while true, further block-info requests are ignored.
	/// </summary>
	protected bool			BlockInfoWindowOpened 						= false;
	protected bool			CanShowBlockInfo 							= true;
	/// <summary>
	/// Created once in Awake and returned by GetPlayerStatusCoinMarkPos for player ID 0, so that ID
	/// stands for the system side in coin-mark lookups.
	/// </summary>
	private Transform		SystemMoneyBank								= null;
	/// <summary>
	/// Filled through AddPlayerStatusCoinMarkPos with Dictionary.Add, so registering the same
	/// player ID twice throws; RestartAllGameUI does not clear it.
	/// </summary>
	private Dictionary<long,Transform> AllCoinMarkTr 					= new Dictionary<long, Transform>();
	/// <summary>
	/// Filled through AddPlayerStatusPicturePos under the same duplicate-key rule as AllCoinMarkTr.
	/// </summary>
	private Dictionary<long,Transform> AllPictrueTr 					= new Dictionary<long, Transform>();

	void Awake()
	{
		// The bank transform is built here, so it exists before any coin-mark lookup for player 0
		// can happen.
		MakeSystemBankTr();
	}
	
	/// <summary>
	/// The unit frame is initialized before ShowMainWindow shows it, so it has its contents when it
	/// first appears; RestartAllGameUI skips this step.
	/// </summary>
	public void InitializeGameUI()
	{
		UI_Window_Main_UnitFrame		unitWin = ( UI_Window_Main_UnitFrame ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_UNIT_FRAME );
		unitWin.Initialize();

		ShowMainWindow();
		ShowHUDWindow();
	}
	public void RestartAllGameUI()
	{
		// Every in-game window is hidden first, so only the main set and the HUD are visible after
		// the reset; the unit frame is not re-initialized and the transform maps are kept.
		WindowInGameManager.Get().HideAllWindowsInGame();
		ShowMainWindow();
		ShowHUDWindow();

	}

	public static void CreateInstance()
	{
		// The object is only created when no instance is registered, so repeated calls do not make
		// duplicates.
		if( Get() == null )
		{
			GameObject Target			= new GameObject( "_GAMEUI" );
			Target.transform.position 	= Vector3.zero;
			Target.layer 				= LayerMask.NameToLayer( "UI" );
			// AddComponent on an active GameObject runs Awake at once, so the bank transform
			// already exists when CreateInstance returns.
			Target.AddComponent<GameUI>();
		}
	}

	/// <summary>
	/// Maps a server game operation to the window that animates it, then starts the animation and
	/// shows that window; several operations share one window, e.g. the three DICE_CONCERTHALL pay,
	/// income and lost cases all go to GAMEOPERATION_MOVE_MONEY.
	/// </summary>
	public void PlayGameOperationAni( GameOperationID OptID , List<long> Params , CallbackEmpty OnComplete )
	{
		WindowID windowID = WindowID.NONE;
		switch( OptID )
		{
			case GameOperationID.GAME_READY:							windowID = WindowID.BEGIN_INGAME_GAMEOPERATION;						break;

			case GameOperationID.PAY_DICE_START:						windowID = WindowID.GAMEOPERATION_GET_STARCARDS;					break;

			case GameOperationID.DICE_CAST_NUMBER:						windowID = WindowID.GAMEOPERATION_SHOW_DICE_NUMBER;					break;
			case GameOperationID.DICE_CONCERTHALL_PAY:					windowID = WindowID.GAMEOPERATION_MOVE_MONEY;						break;
			case GameOperationID.DICE_CONCERTHALL_INCOME:				windowID = WindowID.GAMEOPERATION_MOVE_MONEY;						break;
			case GameOperationID.DICE_CONCERTHALL_LOST:					windowID = WindowID.GAMEOPERATION_MOVE_MONEY;						break;

			case GameOperationID.DICE_CONCERTHALL_SOLD:					windowID = WindowID.GAMEOPERATION_TRANSFER_CONCERTHALL_OR_RESORT;	break;

			case GameOperationID.DICE_CONCERTHALL_INFORMATION:			windowID = WindowID.GAMEOPERATION_HOST_CONCERTHALL;					break;
			case GameOperationID.DICE_CONCERTHALL_REINFORCE:			windowID = WindowID.GAMEOPERATION_HOST_CONCERTHALL;					break;
			case GameOperationID.DICE_CONCERTHALL_TAKEIN:				windowID = WindowID.GAMEOPERATION_TRANSFER_CONCERTHALL_OR_RESORT;	break;

			case GameOperationID.DICE_CONCERTHALL_CHANGE:				windowID = WindowID.GAMEOPERATION_EXCHANGE_OR_MOVE_CONCERTHALL;		break;
			case GameOperationID.DICE_CONCERTHALL_MOVE:					windowID = WindowID.GAMEOPERATION_EXCHANGE_OR_MOVE_CONCERTHALL;		break;

			case GameOperationID.DICE_CARDFLIP:							windowID = WindowID.GAMEOPERATION_GET_SMCARD;						break;
			case GameOperationID.DICE_CARDFLIP_LOST:					windowID = WindowID.GAMEOPERATION_USE_SMCARD;						break;

			case GameOperationID.DICE_TAXFREECHANCE_USE:				windowID = WindowID.GAMEOPERATION_TAX_FREE_CHANCE;					break;
			case GameOperationID.DICE_TAXFREECHANCE_LOST:				windowID = WindowID.GAMEOPERATION_TAX_FREE_CHANCE;					break;
			
			case GameOperationID.ACTIVESKILL_USE:						windowID = WindowID.GAMEOPERATION_USE_ACTIVESKILL;					break;

			case GameOperationID.DICE_SINGAPORE_CITY_PAY:				windowID = WindowID.GAMEOPERATION_ENDGAME_WARNING;					break;
			case GameOperationID.DICE_SNOWROAD_PAY:						windowID = WindowID.GAMEOPERATION_ENDGAME_WARNING;					break;
			case GameOperationID.DICE_GUAM_PAY:							windowID = WindowID.GAMEOPERATION_ENDGAME_WARNING;					break;
		}
		
		// An operation that no case maps, for example any ID not listed above, leaves
		// WindowID.NONE and returns here without calling OnComplete, so callers must not wait on
		// that callback for such operations.
		if( windowID == WindowID.NONE )
			return;
		
		UI_Window_GameOperation		win = ( UI_Window_GameOperation ) WindowInGameManager.Get().GetWindow( windowID );
		// The animation is started with its parameters before the window is shown.
		win.StartGameOperationAni( OptID , Params , OnComplete );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}

	/// <summary>
	/// Loads the ready-game notification into the BEGIN_GAMESTEP window and shows it;
	/// ShowGameStepWindow_ReadyGame_ShowAllPlayer_Show shows the same window again without new
	/// data.
	/// </summary>
	public void ShowGameStepWindow_ReadyGame_ShowAllPlayer_SetData( ntf_ready_game ready_game_info )
	{
		UI_Window_GameStep_ReadyGame_ShowAllPlayer	win = ( UI_Window_GameStep_ReadyGame_ShowAllPlayer ) WindowInGameManager.Get().GetWindow( WindowID.BEGIN_GAMESTEP );
		win.SetWindowData( ready_game_info );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}
	public void ShowGameStepWindow_ReadyGame_ShowAllPlayer_Show()
	{
		UI_Window_GameStep_ReadyGame_ShowAllPlayer	win = ( UI_Window_GameStep_ReadyGame_ShowAllPlayer ) WindowInGameManager.Get().GetWindow( WindowID.BEGIN_GAMESTEP );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}

	/// <summary>
	/// Prepares the end-game result window but does not show it; GameStepWindow_ShowEndGameResult
	/// is the call that makes it visible, so the reward must be set first.
	/// </summary>
	public void GameStepWindow_EndGameRewardSet( ntf_game_reward	reward )
	{
		UI_Window_GameStep_EndGame_ShowResult	win = ( UI_Window_GameStep_EndGame_ShowResult ) WindowInGameManager.Get().GetWindow( WindowID.GAMESTEP_ENDGAME_SHOW_RESULT );
		// The win type is set from the reward before the full window data is applied.
		win.SetWinType_BeforeOpen( reward );
		win.SetWindowData( reward );
	}
	public void GameStepWindow_ShowEndGameResult( )
	{
		UI_Window_GameStep_EndGame_ShowResult	win = ( UI_Window_GameStep_EndGame_ShowResult ) WindowInGameManager.Get().GetWindow( WindowID.GAMESTEP_ENDGAME_SHOW_RESULT );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		// ForceQuitWindows runs only after the result window has been shown.
		WindowInGameManager.Get().ForceQuitWindows();
	}

	/// <summary>
	/// Does nothing unless the end-game result window is currently shown.
	/// </summary>
	public void ShowRewardStarCardDetailWindow( )
	{
		UI_Window_GameStep_EndGame_ShowResult win = ( UI_Window_GameStep_EndGame_ShowResult ) WindowInGameManager.Get().GetWindow( WindowID.GAMESTEP_ENDGAME_SHOW_RESULT );
		if(win.IsShown)
		{
			win.ShowStarCardDetailWindow();	
		}
	}

	void ShowHUDWindow()
	{
		UI_Window_HUD_AlwaysOn		win = ( UI_Window_HUD_AlwaysOn ) WindowInGameManager.Get().GetWindow( WindowID.HUD_ALWAYS_ON );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}

	public void ShowHUD_DiceStep()
	{
		UI_Window_HUD_DiceStep		win = ( UI_Window_HUD_DiceStep ) WindowInGameManager.Get().GetWindow( WindowID.HUD_DICE_STEP );
		win.ShowDiceStepInfo();
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}
	public void HideHUD_DiceStep()
	{
		UI_Window_HUD_DiceStep		win = ( UI_Window_HUD_DiceStep ) WindowInGameManager.Get().GetWindow( WindowID.HUD_DICE_STEP );
		win.HideDiceStepInfo();
		WindowInGameManager.Get().HideWindowInGame( win.WndID );
	}

	public void ShowHUD_PlayerBubbleMsg( long Who , PlayerActionID ActID )
	{
		// Dice actions produce no bubble; every other action ID shows the bubble window.
		if( ActID == PlayerActionID.PLAYER_ACTION_DICE )
			return;
		UI_Window_HUD_PlayerBubbleMsg		win = ( UI_Window_HUD_PlayerBubbleMsg ) WindowInGameManager.Get().GetWindow( WindowID.HUD_PLAYER_BUBBLE_MSG );
		win.ShowPlayerBubbleMsg( Who , ActID );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}
	/// <summary>
	/// Overload that shows free text in the bubble instead of a message chosen from an action ID.
	/// </summary>
	public void ShowHUD_PlayerBubbleMsg(long Who , string msg)
	{
		UI_Window_HUD_PlayerBubbleMsg win = (UI_Window_HUD_PlayerBubbleMsg)WindowInGameManager.Get().GetWindow(WindowID.HUD_PLAYER_BUBBLE_MSG);
		win.ShowPlayerBubbleMsg(Who, msg);
		WindowInGameManager.Get().ShowWindowInGame(win.WndID);

	}
	public void HideHUD_PlayerBubbleMsg()
	{
		UI_Window_HUD_PlayerBubbleMsg		win = ( UI_Window_HUD_PlayerBubbleMsg ) WindowInGameManager.Get().GetWindow( WindowID.HUD_PLAYER_BUBBLE_MSG );
		// Only the bubble content is hidden; the window is not passed to HideWindowInGame here,
		// unlike the other HUD hide methods.
		win.HidePlayerBubbleMsg();
	}

	public void ShowHUD_PlayerTooltip( long who , SystemMessageID msgID )
	{
		UI_Window_HUD_PlayerTooltip win = ( UI_Window_HUD_PlayerTooltip ) WindowInGameManager.Get().GetWindow( WindowID.HUD_PLAYER_TOOLTIP );
		win.ShowPlayerTooltip( who , msgID );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}

	public void HUD_UI_ShowBlockAdmissionTooltip()
	{
		// The window registered as BEGIN_INGAME_HUD is the block tooltip window.
		UI_Window_HUD_BlockToolTip win = ( UI_Window_HUD_BlockToolTip ) WindowInGameManager.Get().GetWindow( WindowID.BEGIN_INGAME_HUD );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.ShowAdmissionTooltips();
	}
	
	public void HUD_UI_HideBlockAdmissionTooltip()
	{
		UI_Window_HUD_BlockToolTip win = (UI_Window_HUD_BlockToolTip)WindowInGameManager.Get().GetWindow(WindowID.BEGIN_INGAME_HUD);
		// The hide variants also call ShowWindowInGame, so the tooltip window stays visible and
		// only its admission or skill-confirm tooltips are turned off.
		WindowInGameManager.Get().ShowWindowInGame(win.WndID);
		win.HideAdmissionTooltips();
	}
	
	public void HUD_UI_ShowBlockSkillConfirmTooltip()
	{
		UI_Window_HUD_BlockToolTip win = (UI_Window_HUD_BlockToolTip)WindowInGameManager.Get().GetWindow(WindowID.BEGIN_INGAME_HUD);
		WindowInGameManager.Get().ShowWindowInGame(win.WndID);
		win.ShowSkillConfirmTooltips();
	}
	
	public void HUD_UI_HideBlockSkillConfirmTooltip()
	{
		UI_Window_HUD_BlockToolTip win = (UI_Window_HUD_BlockToolTip)WindowInGameManager.Get().GetWindow(WindowID.BEGIN_INGAME_HUD);
		WindowInGameManager.Get().ShowWindowInGame(win.WndID);
		win.HideSkillConfirmTooltips();
	}


	/// <summary>
	/// The list of block IDs is passed to the window before it is shown.
	/// </summary>
	public void ShowHUD_ActiveSkillInfo(List<int> canUseActiveSkillBlock)
	{
		UI_Window_HUD_ActiveSkillInfo		win = ( UI_Window_HUD_ActiveSkillInfo ) WindowInGameManager.Get().GetWindow( WindowID.HUD_ACTIVE_SKILL_INFO ); 
		win.SetWindowData( canUseActiveSkillBlock );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}
	public void HideHUD_ActiveSkillInfo()
	{
		UI_Window_HUD_ActiveSkillInfo		win = ( UI_Window_HUD_ActiveSkillInfo ) WindowInGameManager.Get().GetWindow( WindowID.HUD_ACTIVE_SKILL_INFO ); 
		win.HideActiveSkillInfo();
		WindowInGameManager.Get().HideWindowInGame( win.WndID );
	}

	
	public void ShowHUD_BlockWarning( List< BlockWarningInfo> warningblocks)
	{
		UI_Window_HUD_BlockWarning win = (UI_Window_HUD_BlockWarning)WindowInGameManager.Get().GetWindow(WindowID.HUD_BLOCKWARNING);
		win.ShowBlockWarning(warningblocks);
		WindowInGameManager.Get().ShowWindowInGame(win.WndID);
	}

	public void HideHUD_BlockWarning()
	{
		UI_Window_HUD_BlockWarning win = (UI_Window_HUD_BlockWarning)WindowInGameManager.Get().GetWindow(WindowID.HUD_BLOCKWARNING);
		win.HideBlockWarning();
		WindowInGameManager.Get().HideWindowInGame(win.WndID);
	}

	public void InformationUI_ShowCharacterInformation( long UserID )
	{
		// Unlike most methods here, the window is shown first and its data set afterwards.
		UI_Window_Information_CharacterInformation win = ( UI_Window_Information_CharacterInformation ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_CHARACTER_INFORMATION );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetWindowData( UserID );
	}
	public void InformationUI_HideCharacterInformation()
	{
		UI_Window_Information_CharacterInformation win = ( UI_Window_Information_CharacterInformation ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_CHARACTER_INFORMATION );
		WindowInGameManager.Get().HideWindowInGame( win.WndID );
	}

	public void DisplaySystemMessage( SystemMessageID msgID )
	{
		// The four DisplaySystemMessage variants all share the INFORMATION_SYSTEM_MESSAGE window
		// and differ only in which setter fills it after it is shown.
		UI_Window_Information_SystemMessage win = ( UI_Window_Information_SystemMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_SYSTEM_MESSAGE );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetMessage( msgID );
	}
	public void DisplaySystemMessage_PlayerBuff( long userID , int buffID , GDE_StarCardGrade starcardGrade )
	{
		UI_Window_Information_SystemMessage win = ( UI_Window_Information_SystemMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_SYSTEM_MESSAGE );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetMessage_PlayerBuff( userID , buffID , starcardGrade );
	}
	public void DisplaySystemMessage_BlockBuff( string skillName, GDE_StarCardGrade starcardGrade)
	{
		UI_Window_Information_SystemMessage win = ( UI_Window_Information_SystemMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_SYSTEM_MESSAGE );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetMessage_BlockBuff( skillName , starcardGrade );
	}
	public void DisplaySystemMessage_StarCardSkillFailed( string LK , string LK_SkillName)
	{
		UI_Window_Information_SystemMessage win = ( UI_Window_Information_SystemMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_SYSTEM_MESSAGE );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetMessage_StarCardSkillFailed(LK, LK_SkillName);
	}
	public void DisplaySystemMessage_SMCardSkillFailed( string LK, string LK_SkillName )
	{
		UI_Window_Information_SystemMessage win = ( UI_Window_Information_SystemMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_SYSTEM_MESSAGE );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetMessage_SMSkillFailed(LK, LK_SkillName);
	}
	

	public void InformationUI_ShowSkillMessage( int skillID , SkillActionType skillType , SkillActionResult skillResult , GDE_StarCardGrade starcardGrade )
	{
		UI_Window_Information_SkillMessage win = ( UI_Window_Information_SkillMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_SKILL_MESSAGE );
		// Star-card and SM-card skills use different setters; any other skill type leaves the
		// window's previous message and still shows it.
		if( skillType == SkillActionType.SKILL_STAR )
		{
			win.SetMessage_StarCard( skillID , skillResult , starcardGrade );
		}
		else if( skillType == SkillActionType.SKILL_SM )
		{
			win.SetMessage_SMCard( skillID , skillResult );
		}
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}


	public void InformationUI_ShowMoneyMessage( WhatMoney moneyReason , long amount )
	{
		// The window is shown before the reason and amount are set.
		UI_Window_Information_MoneyMessage win = ( UI_Window_Information_MoneyMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_MONEY_MESSAGE ); 
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetWindowData( moneyReason , amount);
	}
	public void InformationUI_HideMoneyMessage()
	{
		UI_Window_Information_MoneyMessage win = ( UI_Window_Information_MoneyMessage ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_MONEY_MESSAGE ); 
		WindowInGameManager.Get().HideWindowInGame( win.WndID );	}

	public void InformationUI_ShowHoldStarCard()
	{
		UI_Window_Information_HoldStarCard			win = ( UI_Window_Information_HoldStarCard ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_HOLD_STARCARD );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetWindowData();
	}

	public void ShowInformationWindow_HoldSMCard( int smCardID )
	{
		UI_Window_Information_HoldSMCard			win = ( UI_Window_Information_HoldSMCard ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_HOLD_SMCARD ); 
		win.SetSMCardInfo( smCardID );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}

	public void ShowInformationWindow_ImmediateEndOfTurn()
	{
		// SetData is called after the window is shown.
		UI_Window_Information_ImmediateEndOfTurn			win = ( UI_Window_Information_ImmediateEndOfTurn ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_IMMEDIATE_END_OF_TURN );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		win.SetData();
	}

	public void ShowInformationWindow_BlockInfo( int BlockID )
	{
		// Guard against a second block-info window; the flag is reset only through
		// SetClosedBlockInfoWindow.
		if( BlockInfoWindowOpened == true )
			return;
		
		// The block is dereferenced without a null check, so BlockID must name an existing block
		// on the map.
		BlockBase block = GameMapManager.Get().GetBlock( BlockID );
		bool isShow = false;
		
		// Star and resort blocks first try their own window; a window is shown only if its
		// SetBlockInfo returns true.
		if( block.GetDB().BlockType == GDE_BlockType.BLOCK_STAR )
		{
			UI_Window_Information_BlockInfo_ConcertHall win = ( UI_Window_Information_BlockInfo_ConcertHall ) WindowInGameManager.Get().GetWindow(WindowID.BEGIN_INGAME_INFORMATION);
			if( win.SetBlockInfo( block ) == true )
			{
				WindowInGameManager.Get().ShowWindowInGame( win.WndID );
				isShow = true;
			}
		}
		else if( block.GetDB().BlockType == GDE_BlockType.BLOCK_RESORT )
		{
			UI_Window_Information_BlockInfo_VacationSpot win = ( UI_Window_Information_BlockInfo_VacationSpot ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_BLOCK_INFO_VACATION_SPOT );
			if( win.SetBlockInfo( block ) == true )
			{
				WindowInGameManager.Get().ShowWindowInGame( win.WndID );
				isShow = true;
			}
		}

		// Fallback: e.g. a BLOCK_STAR block whose SetBlockInfo returns false, or any block of
		// another type, is shown in the misc block-info window.
		if( isShow == false )
		{
			UI_Window_Information_BlockInfo_Misc win = ( UI_Window_Information_BlockInfo_Misc ) WindowInGameManager.Get().GetWindow( WindowID.INFORMATION_BLOCK_INFO_MISC ); 
			win.SetBlockInfo( block );
			WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		}

		// The flag is set whichever window was used.
		BlockInfoWindowOpened = true;
	}

	public void SetClosedBlockInfoWindow()
	{
		BlockInfoWindowOpened = false;
	}
	public void SetCanShowBlockInfo(bool bCanShow)
	{
		CanShowBlockInfo = bCanShow;
	}

	/// <summary>
	/// While the roll-dice window is shown, its skill button is turned off;
	/// InformationUI_HideWindow turns it back on, and both calls do nothing if that window is
	/// hidden.
	/// </summary>
	public void InformationUI_ShowWindow()
	{
		UI_Window_PlayerAction_RollDice			win = ( UI_Window_PlayerAction_RollDice ) WindowInGameManager.Get().GetWindow( WindowID.PLAYERACTION_ROLL_DICE );
		if( win.IsShown == true )
		{
			win.ActiveSkillButton(false);
		}
	}
	public void InformationUI_HideWindow()
	{
		UI_Window_PlayerAction_RollDice			win = ( UI_Window_PlayerAction_RollDice ) WindowInGameManager.Get().GetWindow( WindowID.PLAYERACTION_ROLL_DICE );
		if( win.IsShown == true )
		{
			win.ActiveSkillButton(true);
		}
	}



	/// <summary>
	/// Shows the unit frame, the top menu bar, and the block-tooltip, auto-play, exit and emoticon
	/// button windows; the top menu bar is filled before it is shown.
	/// </summary>
	void ShowMainWindow()
	{
		UI_Window_Main_UnitFrame		winUnitFrame = ( UI_Window_Main_UnitFrame ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_UNIT_FRAME );
		WindowInGameManager.Get().ShowWindowInGame( winUnitFrame.WndID );

		UI_Window_Main_TopMenuBar	winTopMenuBar = ( UI_Window_Main_TopMenuBar ) WindowInGameManager.Get().GetWindow( WindowID.BEGIN_INGAME_MAIN_WINDOW );
		winTopMenuBar.SetTopMenuBarInfo();
		WindowInGameManager.Get().ShowWindowInGame( winTopMenuBar.WndID );

		UI_Window_Main_BlockToolTipButton			winBlockToolTipButton = ( UI_Window_Main_BlockToolTipButton ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON ); 
		WindowInGameManager.Get().ShowWindowInGame( winBlockToolTipButton.WndID );
		UI_Window_Main_AutoPlayeButton				winAutPlayButton = ( UI_Window_Main_AutoPlayeButton ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_AUTO_PLAY_BUTTON ); 
		WindowInGameManager.Get().ShowWindowInGame( winAutPlayButton.WndID );
		UI_Window_Main_ExitButton					winExitButton = ( UI_Window_Main_ExitButton ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_EXIT_BUTTON ); 
		WindowInGameManager.Get().ShowWindowInGame( winExitButton.WndID );
		UI_Window_Main_Emoticon						winEmoticonButton = ( UI_Window_Main_Emoticon ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_EMOTICON ); 
		WindowInGameManager.Get().ShowWindowInGame( winEmoticonButton.WndID );


	}

	/// <summary>
	/// Toggles only the unit frame, top menu bar and block-tooltip button windows; the auto-play,
	/// exit and emoticon windows keep their state.
	/// </summary>
	public void ShowHideMainWindow( bool bShow )
	{
		if( bShow == true )
		{
			WindowInGameManager.Get().ShowWindowInGame( WindowID.MAIN_WINDOW_UNIT_FRAME , false );
			WindowInGameManager.Get().ShowWindowInGame( WindowID.BEGIN_INGAME_MAIN_WINDOW , false );
			WindowInGameManager.Get().ShowWindowInGame( WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON , false );
		}
		else
		{
			WindowInGameManager.Get().HideWindowInGame( WindowID.MAIN_WINDOW_UNIT_FRAME , false );
			WindowInGameManager.Get().HideWindowInGame( WindowID.BEGIN_INGAME_MAIN_WINDOW , false );
			WindowInGameManager.Get().HideWindowInGame( WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON , false );
		}
	}

	public UIComponent_Main_UnitFrameWindow_PlayerStatus GetStatustUI_My()
	{
		UI_Window_Main_UnitFrame		win = ( UI_Window_Main_UnitFrame ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_UNIT_FRAME );
		// The unit frame keys its status panels by board position, so the local player's BoardPos
		// is used rather than a user ID.
		return win.GetPlayerStatusUI( GamePlayerManager.Get().GetMe().BoardPos ); 
	}
	
	public UIComponent_Main_UnitFrameWindow_PlayerStatus GetStatustUI( long UserID )
	{
		UI_Window_Main_UnitFrame		win = ( UI_Window_Main_UnitFrame ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_UNIT_FRAME ); 
		// Converts a user ID to that player's BoardPos before the lookup; the player must be known
		// to GamePlayerManager, since its result is used without a null check.
		return win.GetPlayerStatusUI( GamePlayerManager.Get().GetPlayer( UserID ).BoardPos );
	}


	public void MainUI_ActiveBlockTooltipButton()
	{
		UI_Window_Main_BlockToolTipButton		win = ( UI_Window_Main_BlockToolTipButton ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON );
		win.ActiveBlockTooltipButton();
	}
	public void MainUI_InactiveBlockTooltipButton()
	{
		UI_Window_Main_BlockToolTipButton		win = ( UI_Window_Main_BlockToolTipButton ) WindowInGameManager.Get().GetWindow( WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON ); 
		win.InactiveBlockTooltipButton();
	}



	public void ShowMenu_System()
	{
		UI_Window_Menu_System		win = ( UI_Window_Menu_System ) WindowInGameManager.Get().GetWindow( WindowID.MENU_SYSTEM );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}

	
	public void ShowMenu_Emoticon()
	{
		UI_Window_Menu_Emoticon		win = ( UI_Window_Menu_Emoticon ) WindowInGameManager.Get().GetWindow( WindowID.MENU_EMOTICON );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
	}



    
	public void AddPlayerStatusCoinMarkPos( long who , Transform tr )
	{
		AllCoinMarkTr.Add( who , tr );
	}
	
	public void AddPlayerStatusPicturePos( long who , Transform tr )
	{
		AllPictrueTr.Add( who , tr );
	}
	
	/// <summary>
	/// Player 0 resolves to the bank transform; an ID that was never registered returns null, so
	/// callers must handle a missing anchor.
	/// </summary>
	public Transform GetPlayerStatusCoinMarkPos( long who )
	{
		if( who == 0 )
			return SystemMoneyBank;
		if( AllCoinMarkTr.ContainsKey( who ) == true )
			return AllCoinMarkTr[who];
		return null;
	}
	
	/// <summary>
	/// Unlike the coin-mark lookup there is no special case for 0; unregistered IDs return null.
	/// </summary>
	public Transform GetPlayerStatusPicturePos( long who )
	{
		if( AllPictrueTr.ContainsKey( who ) == true )
			return AllPictrueTr[who];
		return null;
	}
	
	void MakeSystemBankTr()
	{
		GameObject		obj 						= new GameObject("Bank");
		SystemMoneyBank 							= obj.transform;
		// The object has no parent yet, so this sets (0, 1.6, 0); SetParent with
		// worldPositionStays false keeps it as a local offset, which for the instance made by
		// CreateInstance at the origin is also (0, 1.6, 0) in world space when the parent has no
		// rotation or scale.
		SystemMoneyBank.position 					= Vector3.up * 1.6f;
		SystemMoneyBank.SetParent( transform , false );
	}
	
	public void OnTurnPlayerChanged(long TurnPlayerID)
	{
		TurnPlayerChangedListner( TurnPlayerID );
	}

	/// <summary>
	/// Shows both the mini-game window and its round window, then gives the round window the
	/// attacker and the defender list.
	/// </summary>
	public void MiniGame_GameInfo( long Attacker , List<long> Defensers )
	{
		UI_Window_GameOperation_MiniGame win = ( UI_Window_GameOperation_MiniGame ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME );
		WindowInGameManager.Get().ShowWindowInGame( win.WndID );
		UI_Window_GameOperation_MiniGame_Round win2 = ( UI_Window_GameOperation_MiniGame_Round ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME_ROUND );
		WindowInGameManager.Get().ShowWindowInGame( win2.WndID );
		win2.GameInfo( Attacker , Defensers );
	}
	/// <summary>
	/// The open, next, result and close methods forward each step to the main window first and then
	/// the round window; none of them shows or hides either window.
	/// </summary>
	public void MiniGame_OpenStart( long Attacker , long Defenser , long Money )
	{
		UI_Window_GameOperation_MiniGame win = (UI_Window_GameOperation_MiniGame) WindowInGameManager.Get().GetWindow(WindowID.GAMEOPERATION_MINIGAME);
		win.OpenStage( Attacker , Defenser , Money );
		UI_Window_GameOperation_MiniGame_Round win2 = ( UI_Window_GameOperation_MiniGame_Round ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME_ROUND );
		win2.OpenStage();
	}
	
	public void MiniGame_NextGame( long Attacker , long Defenser , long Money )
	{
		UI_Window_GameOperation_MiniGame win = (UI_Window_GameOperation_MiniGame)WindowInGameManager.Get().GetWindow(WindowID.GAMEOPERATION_MINIGAME);
		win.NextGame( Attacker , Defenser , Money );
		UI_Window_GameOperation_MiniGame_Round win2 = ( UI_Window_GameOperation_MiniGame_Round ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME_ROUND );
		win2.NextGame();
	}
	public void MiniGame_Result( MiniGame_RockPaperScissor AttakcerRockPaperScissor , MiniGame_RockPaperScissor DefenserRockPaperScissor )
	{
		UI_Window_GameOperation_MiniGame win = ( UI_Window_GameOperation_MiniGame ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME );
		win.ResultGame( AttakcerRockPaperScissor , DefenserRockPaperScissor );
		UI_Window_GameOperation_MiniGame_Round win2 = ( UI_Window_GameOperation_MiniGame_Round ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME_ROUND );
		win2.ResultGame( AttakcerRockPaperScissor , DefenserRockPaperScissor );
	}
	public void MiniGame_Close( )
	{
		UI_Window_GameOperation_MiniGame win = ( UI_Window_GameOperation_MiniGame ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME );
		win.CloseStage();
		UI_Window_GameOperation_MiniGame_Round win2 = ( UI_Window_GameOperation_MiniGame_Round ) WindowInGameManager.Get().GetWindow( WindowID.GAMEOPERATION_MINIGAME_ROUND );
		win2.CloseStage();
	}


    /// <summary>
    /// Shows the in-game win-rule popup; no data is passed.
    /// </summary>
    public void ShowPopup_WinRule()
    {
        UI_PopupWindow_InGame_WinRule win = (UI_PopupWindow_InGame_WinRule)WindowInGameManager.Get().GetWindow(WindowID.POPUP_WINDOW_INGAME_WINRULE);
        WindowInGameManager.Get().ShowWindowInGame(win.WndID);
    }
}
