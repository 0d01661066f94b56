/*
 * Base for the player-action windows. StartAction and EndAction show and hide the window through
 * the in-game window manager by WndID, and the default close button hides it directly with
 * animation.
 */
using common.logic.game;
using UnityEngine;
using UnityEngine.UI;

using common.mode.game;
using GDE_ClientDefine;


public class UI_Window_PlayerAction : WindowInGame
{
	public UI_Window_PlayerAction(RenneRa.Window.WindowID WndID, bool IsEscape)
		: base(WndID, IsEscape)
	{}

	public virtual void StartAction()
	{
		WindowInGameManager.Get().ShowWindowInGame(WndID);
	}

	public virtual void EndAction()
	{
		WindowInGameManager.Get().HideWindowInGame(WndID);
	}

	public virtual void OnBtnClick_Close()
	{
		HideWindow(true);
	}
}
