using System;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;

/// <summary>
/// Makes the in-game windows, each from the prefab of its window class's name (an id whose class is
/// not built is not registered) under the cache root, the first time it is asked for; a made window
/// is kept under its id.
/// </summary>
public class WindowInGameFactory
{
	private static readonly KeyValuePair<WindowID, string>[] InGameWindows =
	{
		Pair(WindowID.GAMESTEP_READYGAME_SHOW_ALL_PLAYER, "UI_Window_GameStep_ReadyGame_ShowAllPlayer"),
		Pair(WindowID.GAMEOPERATION_MY_TURN, "UI_Window_GameOperation_MyTurn"),
		Pair(WindowID.HUD_BLOCK_TOOLTIP, "UI_Window_HUD_BlockToolTip"),
		Pair(WindowID.GAMEOPERATION_ENDGAME_WARNING, "UI_Window_GameOperation_EndGameWarning"),
		Pair(WindowID.GAMEOPERATION_EXCHANGE_OR_MOVE_CONCERTHALL, "UI_Window_GameOperation_ExchangeConcertHall"),
		Pair(WindowID.GAMEOPERATION_GET_SMCARD, "UI_Window_GameOperation_GetSMCard"),
		Pair(WindowID.GAMEOPERATION_GET_STARCARDS, "UI_Window_GameOperation_GetStarCard"),
		Pair(WindowID.GAMEOPERATION_HOST_CONCERTHALL, "UI_Window_GameOperation_HostConcertHall"),
		Pair(WindowID.GAMEOPERATION_MINIGAME, "UI_Window_GameOperation_MiniGame"),
		Pair(WindowID.GAMEOPERATION_MINIGAME_ROUND, "UI_Window_GameOperation_MiniGame_Round"),
		Pair(WindowID.GAMEOPERATION_MOVE_MONEY, "UI_Window_GameOperation_MoveMoney_New"),
		Pair(WindowID.GAMEOPERATION_SHOW_DICE_NUMBER, "UI_Window_GameOperation_DisplayDiceNumber"),
		Pair(WindowID.GAMEOPERATION_TAX_FREE_CHANCE, "UI_Window_GameOperation_TaxFreeChance"),
		Pair(WindowID.GAMEOPERATION_TRANSFER_CONCERTHALL_OR_RESORT, "UI_Window_GameOperation_TransferConcertHall"),
		Pair(WindowID.GAMEOPERATION_USE_ACTIVESKILL, "UI_Window_GameOperation_UseActiveSkill"),
		Pair(WindowID.GAMEOPERATION_USE_SMCARD, "UI_Window_GameOperation_UseSMCard"),
		Pair(WindowID.GAMESTEP_ENDGAME_SHOW_RESULT, "UI_Window_GameStep_EndGame_ShowResult"),
		Pair(WindowID.HUD_ACTIVE_SKILL_INFO, "UI_Window_HUD_ActiveSkillInfo"),
		Pair(WindowID.HUD_ALWAYS_ON, "UI_Window_HUD_AlwaysOn"),
		Pair(WindowID.HUD_BLOCKWARNING, "UI_Window_HUD_BlockWarning"),
		Pair(WindowID.HUD_DICE_STEP, "UI_Window_HUD_DiceStep"),
		Pair(WindowID.MENU_SYSTEM, "UI_Window_Menu_System"),
		Pair(WindowID.PLAYERACTION_BUILD_RESORT, "UI_Window_PlayerAction_BuildResort"),
		Pair(WindowID.PLAYERACTION_DISCARD_SMCARD, "UI_Window_PlayerAction_DiscardSMCard"),
		Pair(WindowID.PLAYERACTION_HOST_CONCERTHALL, "UI_Window_PlayerAction_Host_ConcertHall"),
		Pair(WindowID.PLAYERACTION_REVIVE_CONCERTHALL, "UI_Window_PlayerAction_Revive_ConcertHall"),
		Pair(WindowID.PLAYERACTION_SELECT_BLOCK, "UI_Window_PlayerAction_SelectBlock"),
		Pair(WindowID.PLAYERACTION_SELECT_ESCAPE_WAY, "UI_Window_PlayerAction_SelectEscapeWay"),
		Pair(WindowID.PLAYERACTION_SELECT_MINIGAME, "UI_Window_PlayerAction_SelectMiniGame"),
		Pair(WindowID.PLAYERACTION_SELECT_PLAYER, "UI_Window_PlayerAction_SelectPlayer"),
		Pair(WindowID.PLAYERACTION_TAKEOVER_CONCERTHALL, "UI_Window_PlayerAction_TakeOver_ConcertHall"),
		Pair(WindowID.PLAYERACTION_UPGRADE_CONCERTHALL, "UI_Window_PlayerAction_Upgrade_ConcertHall"),
		Pair(WindowID.PLAYERACTION_USE_SMCARD, "UI_Window_PlayerAction_UseSMCard"),
		Pair(WindowID.POPUP_WINDOW_INGAME_MISSION_COMPLETE, "UI_PopupWindow_InGame_Mission_Complete"),
		Pair(WindowID.POPUP_WINDOW_INGAME_MISSION_REWARD, "UI_PopupWindow_InGame_Mission_Reward"),
		Pair(WindowID.POPUP_WINDOW_INGAME_NOTICE, "UI_PopupWindow_InGame_Notice"),
		Pair(WindowID.POPUP_WINDOW_INGAME_WINRULE, "UI_PopupWindow_InGame_WinRule"),
	};

	private readonly Dictionary<WindowID, WindowBase> CreatedWindows = new Dictionary<WindowID, WindowBase>();
	private GameObject CacheRoot;

	private static KeyValuePair<WindowID, string> Pair(WindowID _id, string _class_name)
	{
		return new KeyValuePair<WindowID, string>(_id, _class_name);
	}

	public void SetWindowCacheRoot(GameObject _root)
	{
		CacheRoot = _root;
	}

	public void GetAllRegistedWindowID_Ingame(ref List<WindowID> _list)
	{
		foreach (KeyValuePair<WindowID, string> w in InGameWindows)
			if (null != UIUtility.FindWindowClass(w.Value))
				_list.Add(w.Key);
	}

	/// <summary>
	/// Null for an id the factory does not know.
	/// </summary>
	public WindowBase GetWindow(WindowID _id)
	{
		WindowBase window;
		if (CreatedWindows.TryGetValue(_id, out window))
			return window;

		foreach (KeyValuePair<WindowID, string> w in InGameWindows)
		{
			Type type = UIUtility.FindWindowClass(w.Value);
			if (w.Key != _id || null == type)
				continue;
			GameObject go = UnityEngine.Object.Instantiate(UIUtility.CreateWindow_Ingame(w.Value), null == CacheRoot ? null : CacheRoot.transform);
			go.name = w.Value;
			window = go.GetComponent(type) as WindowBase;
			CreatedWindows[_id] = window;
			break;
		}
		return window;
	}

	/// <summary>
	/// The windows that cover the board: while one is shown a block shows no information. The HUD
	/// (the block tooltip among it) and the information windows lie on the board.
	/// </summary>
	public bool IsBlockInfoMaskWindow(WindowID _id)
	{
		return (WindowID.BEGIN_INGAME_GAMEOPERATION <= _id && _id < WindowID.END_INGAME_GAMEOPERATION)
			|| (WindowID.BEGIN_INGAME_PLAYERACTION <= _id && _id < WindowID.END_INGAME_PLAYERACTION)
			|| (WindowID.BEGIN_GAMESTEP <= _id && _id < WindowID.END_GAMESTEP)
			|| (WindowID.BEGIN_MENU < _id && _id < WindowID.END_MENU)
			|| (WindowID.BEGIN_INGAME_POPUP_WINDOW < _id && _id < WindowID.END_INGAME_POPUP_WINDOW);
	}

	/// <summary>
	/// At the game's end every shown window closes at once but the game step windows (the result).
	/// </summary>
	public void ForceQuitWindows()
	{
		foreach (KeyValuePair<WindowID, WindowBase> w in CreatedWindows)
		{
			bool gameStep = WindowID.BEGIN_GAMESTEP <= w.Key && w.Key < WindowID.END_GAMESTEP;
			WindowInGame window = w.Value as WindowInGame;
			if (!gameStep && null != window && window.IsShown)
				window.HideWindow(false);
		}
	}
}
