using System;
using System.Collections.Generic;
using UnityEngine;

using RenneRa.Window;

/// <summary>
/// Makes each in-game window once, from its class, the first time it is asked for, and keeps it
/// under the cache root. A window's prefab is looked up by its class name.
/// </summary>
public class WindowInGameFactory
{
	/// <summary>
	/// These are the in-game windows the factory can build; an ID not listed here makes GetWindow
	/// return null. Each prefab is loaded by its class's name, so renaming a class means renaming
	/// its prefab too.
	/// </summary>
	static readonly Dictionary<WindowID, Type> WindowClasses = new Dictionary<WindowID, Type>
	{
		{ WindowID.HUD_BLOCK_TOOLTIP, typeof(UI_Window_HUD_BlockToolTip) },
		{ WindowID.HUD_DICE_STEP, typeof(UI_Window_HUD_DiceStep) },
		{ WindowID.HUD_PLAYER_BUBBLE_MSG, typeof(UI_Window_HUD_PlayerBubbleMsg) },
		{ WindowID.HUD_PLAYER_TOOLTIP, typeof(UI_Window_HUD_PlayerTooltip) },
		{ WindowID.HUD_ACTIVE_SKILL_INFO, typeof(UI_Window_HUD_ActiveSkillInfo) },
		{ WindowID.HUD_BLOCKWARNING, typeof(UI_Window_HUD_BlockWarning) },
		{ WindowID.HUD_ALWAYS_ON, typeof(UI_Window_HUD_AlwaysOn) },

		{ WindowID.GAMEOPERATION_MY_TURN, typeof(UI_Window_GameOperation_MyTurn) },
		{ WindowID.GAMEOPERATION_GET_STARCARDS, typeof(UI_Window_GameOperation_GetStarCard) },
		{ WindowID.GAMEOPERATION_USE_ACTIVESKILL, typeof(UI_Window_GameOperation_UseActiveSkill) },
		{ WindowID.GAMEOPERATION_SHOW_DICE_NUMBER, typeof(UI_Window_GameOperation_DisplayDiceNumber) },
		{ WindowID.GAMEOPERATION_MOVE_MONEY, typeof(UI_Window_GameOperation_MoveMoney_New) },
		{ WindowID.GAMEOPERATION_HOST_CONCERTHALL, typeof(UI_Window_GameOperation_HostConcertHall) },
		{ WindowID.GAMEOPERATION_TRANSFER_CONCERTHALL_OR_RESORT, typeof(UI_Window_GameOperation_TransferConcertHall) },
		{ WindowID.GAMEOPERATION_EXCHANGE_OR_MOVE_CONCERTHALL, typeof(UI_Window_GameOperation_ExchangeConcertHall) },
		{ WindowID.GAMEOPERATION_GET_SMCARD, typeof(UI_Window_GameOperation_GetSMCard) },
		{ WindowID.GAMEOPERATION_USE_SMCARD, typeof(UI_Window_GameOperation_UseSMCard) },
		{ WindowID.GAMEOPERATION_TAX_FREE_CHANCE, typeof(UI_Window_GameOperation_TaxFreeChance) },
		{ WindowID.GAMEOPERATION_MINIGAME, typeof(UI_Window_GameOperation_MiniGame) },
		{ WindowID.GAMEOPERATION_MINIGAME_ROUND, typeof(UI_Window_GameOperation_MiniGame_Round) },
		{ WindowID.GAMEOPERATION_ENDGAME_WARNING, typeof(UI_Window_GameOperation_EndGameWarning) },

		{ WindowID.MAIN_WINDOW_TOP_MENU, typeof(UI_Window_Main_TopMenuBar) },
		{ WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON, typeof(UI_Window_Main_BlockToolTipButton) },
		{ WindowID.MAIN_WINDOW_AUTO_PLAY_BUTTON, typeof(UI_Window_Main_AutoPlayeButton) },
		{ WindowID.MAIN_WINDOW_EXIT_BUTTON, typeof(UI_Window_Main_ExitButton) },
		{ WindowID.MAIN_WINDOW_UNIT_FRAME, typeof(UI_Window_Main_UnitFrame) },
		{ WindowID.MAIN_WINDOW_EMOTICON, typeof(UI_Window_Main_Emoticon) },

		{ WindowID.INFORMATION_BLOCK_INFO_CONCERTHALL, typeof(UI_Window_Information_BlockInfo_ConcertHall) },
		{ WindowID.INFORMATION_BLOCK_INFO_VACATION_SPOT, typeof(UI_Window_Information_BlockInfo_VacationSpot) },
		{ WindowID.INFORMATION_BLOCK_INFO_MISC, typeof(UI_Window_Information_BlockInfo_Misc) },
		{ WindowID.INFORMATION_SYSTEM_MESSAGE, typeof(UI_Window_Information_SystemMessage) },
		{ WindowID.INFORMATION_SKILL_MESSAGE, typeof(UI_Window_Information_SkillMessage) },
		{ WindowID.INFORMATION_MONEY_MESSAGE, typeof(UI_Window_Information_MoneyMessage) },
		{ WindowID.INFORMATION_HOLD_STARCARD, typeof(UI_Window_Information_HoldStarCard) },
		{ WindowID.INFORMATION_HOLD_SMCARD, typeof(UI_Window_Information_HoldSMCard) },
		{ WindowID.INFORMATION_CHARACTER_INFORMATION, typeof(UI_Window_Information_CharacterInformation) },
		{ WindowID.INFORMATION_IMMEDIATE_END_OF_TURN, typeof(UI_Window_Information_ImmediateEndOfTurn) },

		{ WindowID.PLAYERACTION_ROLL_DICE, typeof(UI_Window_PlayerAction_RollDice) },
		{ WindowID.PLAYERACTION_SELECT_BLOCK, typeof(UI_Window_PlayerAction_SelectBlock) },
		{ WindowID.PLAYERACTION_SELECT_PLAYER, typeof(UI_Window_PlayerAction_SelectPlayer) },
		{ WindowID.PLAYERACTION_SELECT_MINIGAME, typeof(UI_Window_PlayerAction_SelectMiniGame) },
		{ WindowID.PLAYERACTION_BUILD_RESORT, typeof(UI_Window_PlayerAction_BuildResort) },
		{ WindowID.PLAYERACTION_HOST_CONCERTHALL, typeof(UI_Window_PlayerAction_Host_ConcertHall) },
		{ WindowID.PLAYERACTION_REVIVE_CONCERTHALL, typeof(UI_Window_PlayerAction_Revive_ConcertHall) },
		{ WindowID.PLAYERACTION_UPGRADE_CONCERTHALL, typeof(UI_Window_PlayerAction_Upgrade_ConcertHall) },
		{ WindowID.PLAYERACTION_TAKEOVER_CONCERTHALL, typeof(UI_Window_PlayerAction_TakeOver_ConcertHall) },
		{ WindowID.PLAYERACTION_SELECT_ESCAPE_WAY, typeof(UI_Window_PlayerAction_SelectEscapeWay) },
		{ WindowID.PLAYERACTION_DISCARD_SMCARD, typeof(UI_Window_PlayerAction_DiscardSMCard) },
		{ WindowID.PLAYERACTION_USE_SMCARD, typeof(UI_Window_PlayerAction_UseSMCard) },

		{ WindowID.GAMESTEP_READYGAME_SHOW_ALL_PLAYER, typeof(UI_Window_GameStep_ReadyGame_ShowAllPlayer) },
		{ WindowID.GAMESTEP_ENDGAME_SHOW_RESULT, typeof(UI_Window_GameStep_EndGame_ShowResult) },

		{ WindowID.MENU_SYSTEM, typeof(UI_Window_Menu_System) },
		{ WindowID.MENU_EMOTICON, typeof(UI_Window_Menu_Emoticon) },

		{ WindowID.POPUP_WINDOW_INGAME_MISSION_COMPLETE, typeof(UI_PopupWindow_InGame_Mission_Complete) },
		{ WindowID.POPUP_WINDOW_INGAME_MISSION_REWARD, typeof(UI_PopupWindow_InGame_Mission_Reward) },
		{ WindowID.POPUP_WINDOW_INGAME_WINRULE, typeof(UI_PopupWindow_InGame_WinRule) },
		{ WindowID.POPUP_WINDOW_INGAME_NOTICE, typeof(UI_PopupWindow_InGame_Notice) },
	};

	/// <summary>
	/// Built windows are kept for the factory's lifetime; each ID is built at most once.
	/// </summary>
	Dictionary<WindowID, WindowBase> Windows = new Dictionary<WindowID, WindowBase>();
	GameObject CacheRoot;

	public void SetWindowCacheRoot(GameObject root)
	{
		// Set this before the first GetWindow that has to build; with no root, parenting hits a
		// null reference.
		CacheRoot = root;
	}

	public WindowBase GetWindow(WindowID WndID)
	{
		WindowBase wnd;
		if (Windows.TryGetValue(WndID, out wnd))
			return wnd;
		Type type;
		if (!WindowClasses.TryGetValue(WndID, out type))
			return null;

		GameObject go = UnityEngine.Object.Instantiate(UIUtility.CreateWindow_Ingame(type.Name));
		// The name is set to the class name, replacing the one Instantiate gives the copy.
		go.name = type.Name;
		go.transform.SetParent(CacheRoot.transform, false);
		// The prefab must carry a component of exactly this listed type, which derives from
		// WindowBase.
		wnd = (WindowBase)go.GetComponent(type);
		Windows.Add(WndID, wnd);
		return wnd;
	}

	public void GetAllRegistedWindowID_Ingame(ref List<WindowID> WndIDs)
	{
		// The list is emptied first, so only registered IDs remain. Their order is the
		// dictionary's enumeration order.
		WndIDs.Clear();
		WndIDs.AddRange(WindowClasses.Keys);
	}

	// While one of these is up the player deals with it, so a touched square shows no info.
	public bool IsBlockInfoMaskWindow(WindowID WndID)
	{
		// The player action and game step ranges include their BEGIN value; the menu and popup
		// ranges do not. For example, BEGIN_MENU itself gives false, but BEGIN_GAMESTEP gives
		// true.
		return (WndID >= WindowID.BEGIN_INGAME_PLAYERACTION && WndID < WindowID.END_INGAME_PLAYERACTION)
			|| (WndID >= WindowID.BEGIN_GAMESTEP && WndID < WindowID.END_GAMESTEP)
			|| (WndID > WindowID.BEGIN_MENU && WndID < WindowID.END_MENU)
			|| (WndID > WindowID.BEGIN_INGAME_POPUP_WINDOW && WndID < WindowID.END_INGAME_POPUP_WINDOW);
	}

	// The game is over: every window but the game steps' goes.
	public void ForceQuitWindows()
	{
		// Only windows already built are visited; those never asked for have nothing to hide.
		foreach (KeyValuePair<WindowID, WindowBase> pair in Windows)
		{
			if (pair.Key >= WindowID.BEGIN_GAMESTEP && pair.Key < WindowID.END_GAMESTEP)
				continue;
			// Entries that are not WindowInGame, or are not shown, are left alone.
			WindowInGame wnd = pair.Value as WindowInGame;
			if (wnd != null && wnd.IsShown)
				wnd.HideWindow(false);
		}
	}
}
