/*
 * Drives the in-game system menu. Each time it is shown, it refreshes the remaining-turn and
 * remaining-time displays and sets the Auto and Exit buttons from the local player's state. Its
 * button handlers then do one of three things: open the option sub-window, send an auto-play or
 * exit-game request through GameHandler, or hide the window through the in-game window manager.
 * InitWindow creates the option and game-exit sub-windows once, and both start closed. While a
 * sub-window is up, the linker switches off the "Active_Window" object, and every sub-window
 * handler switches it back on.
 */
using UnityEngine;
using UnityEngine.UI;

using Network.Game;
using common.mode.game;
using common.logic;
using common.logic.game;
using common.protocol.c2g;


public class UI_Window_Menu_System : WindowInGame
{
	public UIComponent_Main_RemainTurn			RemainTurn;
	public UIComponent_Main_RemainTime			RemainTime;

	protected UILinker							Linker;
	protected UI_SubWindow_OptionSet			SubWindow_OptionSet;
	protected UI_SubWindow_GameExit				SubWindow_GameExit;

	protected UIButton							Btn_Auto;
	protected UIButton							Btn_Exit;

	/// <summary>
	/// Set to true just before the exit confirmation popup opens. SendExitGameMsg clears it
	/// whichever button was pressed, so it stays true only while that popup is pending.
	/// </summary>
	public bool									isShowMsgBox		{ get; private set; }

	//-------------------------------------------------------------------
	public UI_Window_Menu_System()
		: base(RenneRa.Window.WindowID.MENU_SYSTEM, true)
	{}

	//-------------------------------------------------------------------
	protected override void InitWindow()
	{
		// The linker links its components first, then AttachComponent and the button lookups run.
		// base.InitWindow is called only after every field here is assigned.
		Linker							= GetComponent<UILinker>();
		Linker.LinkAllComponent();

		AttachComponent();

		// Both buttons sit under "^Active_Window", the object the linker switches off while the
		// option sub-window is open. If a path is not found, FindChild returns null and
		// GetComponent throws.
		Btn_Auto						= transform.FindChild("^Active_Window/Buttons/Auto_Button").GetComponent<UIButton>();
		Btn_Exit						= transform.FindChild("^Active_Window/Buttons/Exit_Button").GetComponent<UIButton>();

		base.InitWindow();
	}

	//-------------------------------------------------------------------
	public override void ShowWindow(bool isAnimation)
	{
		// These run on every show and before the base call, so the window opens with the current
		// turn, time and button state.
		SetSystemMenuInfo();

		CheckToggleAutoButton();
		CheckToggleExitButton();

		base.ShowWindow(isAnimation);
	}

	//-------------------------------------------------------------------
	private void SetSystemMenuInfo()
	{
		RemainTurn.SetRemainTurn();
		RemainTime.SetRemainTime();
	}

	//-------------------------------------------------------------------
	private void CheckToggleAutoButton()
	{
		// There are three cases. Auto-play already on: the button is grey and not clickable.
		// Bankrupt: grey but still clickable, so OnBtnClick_Auto can show why auto-play is
		// refused. Otherwise: white and clickable.
		GamePlayer me								= GamePlayerManager.Get().GetMe();
		if (me.IsAutoPlay)
		{
			Btn_Auto.GetComponent<Image>().color= Color.gray;
			Btn_Auto.interactable				= false;
		}
		else if (me.IsBankruptcy)
		{
			Btn_Auto.GetComponent<Image>().color= Color.gray;
			Btn_Auto.interactable				= true;
		}
		else
		{
			Btn_Auto.GetComponent<Image>().color= Color.white;
			Btn_Auto.interactable				= true;
		}
	}

	//-------------------------------------------------------------------
	private void CheckToggleExitButton()
	{
		GamePlayer me								= GamePlayerManager.Get().GetMe();
		// Only a bankrupt player sees the Exit button; for everyone else it is deactivated.
		if (me.IsBankruptcy == true)
		{
			Btn_Exit.gameObject.SetActive(true);
		}
		else
		{
			Btn_Exit.gameObject.SetActive(false);
		}
	}

	//------------------------------------------------------------------
	public void OnBtnClick_Option()
	{
		// Hides the main menu content while the option sub-window is open. Both option handlers
		// below turn it back on.
		Linker.SwitchGameObject("Active_Window", false);

		// The Cancel and Exit callbacks are registered again on each open.
		SubWindow_OptionSet.SetButtonHandler(new CallbackEmpty(OnOptionSetWindowBtnClick_Cancel), new CallbackEmpty(OnOptionSetWindowBtnClick_Exit));
		SubWindow_OptionSet.OpenSubWindow();
	}

	//------------------------------------------------------------------
	public void OnBtnClick_WinRule()
	{
		GameUI.Get().ShowPopup_WinRule();
	}

	//------------------------------------------------------------------
	public void OnBtnClick_Auto()
	{
		GamePlayer me								= GamePlayerManager.Get().GetMe();
		// A bankrupt player only gets an OK popup with no callback. If auto-play is off, the
		// window hides itself and then sends req_auto_play with bAuto set to true. If auto-play is
		// already on, nothing happens.
		if (null != me)
		{
			if (me.IsBankruptcy)
			{
				string title						= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_OPTION_AUTOPLAY");
				string desc							= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_OPTION_AUTOPLAY_CANT_DESC");
				string confirm						= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("BUTTON_CONFIRM");
				UICommon_Popup.Show(null, title, desc, EMessageButtonType.OK, confirm);
			}
			else if (false == me.IsAutoPlay)
			{
				WindowInGameManager.Get().HideWindowInGame(WndID);

				// Send AutoPlay Message
				req_auto_play msg					= new req_auto_play();
				msg.bAuto							= true;
				GameHandler.Instance.try_send(msg.msg_id, msg);
			}
		}
	}

	//-------------------------------------------------------------------
	public void OnBtnClick_Exit()
	{
		string title								= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_EXIT");								
		string msg									= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_EXIT_DESC");
		string confirm								= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("BUTTON_CONFIRM");
		string cancel								= Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("BUTTON_CANCEL");

		// Must be set before Show, because SendExitGameMsg is the callback that clears it.
		isShowMsgBox								= true;
		UICommon_Popup.Show(SendExitGameMsg, title, msg, EMessageButtonType.OK_Cancel, confirm, cancel);
	}

	//-------------------------------------------------------------------
	private void SendExitGameMsg(bool isok)
	{
		// req_exit_game is sent only when the popup's OK is pressed; Cancel just clears the flag.
		if (isok == true)
		{
			req_exit_game msg			= new req_exit_game();
			GameHandler.Instance.try_send(msg.msg_id, msg);
		}

		isShowMsgBox				= false;
	}

	//------------------------------------------------------------------
	public void OnBtnClicked_Close()
	{
		WindowInGameManager.Get().HideWindowInGame(WndID);
	}

	//------------------------------------------------------------------
	public void OnOptionSetWindowBtnClick_Exit()
	{
		// Exit saves the options, then closes the sub-window, restores the menu content and hides
		// the whole window. The Cancel handler below closes without saving and leaves the menu
		// open.
		SubWindow_OptionSet.SaveOption();
		SubWindow_OptionSet.CloseSubWindow();

		Linker.SwitchGameObject("Active_Window", true);

		WindowInGameManager.Get().HideWindowInGame(WndID);
	}

	//------------------------------------------------------------------
	public void OnOptionSetWindowBtnClick_Cancel()
	{
		Linker.SwitchGameObject("Active_Window", true);
		SubWindow_OptionSet.CloseSubWindow();
	}

	//------------------------------------------------------------------
	public void OnGameExitWindowBtnClick_Exit()
	{
		Debug.Log("Game Exit!!!!!");

		// This pair mirrors the option handlers. Exit also hides the whole menu, while Cancel only
		// closes the sub-window.
		SubWindow_GameExit.CloseSubWindow();

		Linker.SwitchGameObject("Active_Window", true);

		WindowInGameManager.Get().HideWindowInGame(WndID);
	}

	//------------------------------------------------------------------
	public void OnGameExitWindowBtnClick_Cancel()
	{
		Linker.SwitchGameObject("Active_Window", true);
		SubWindow_GameExit.CloseSubWindow();
	}
	
	//------------------------------------------------------------------
	private void AttachComponent()
	{
		// Both sub-windows are created as children of this window and closed at once, so neither
		// is visible when the menu first shows.
		SubWindow_OptionSet					= UI_SubWindow_OptionSet.CreateSubWindow(transform);
		SubWindow_OptionSet.CloseSubWindow();

		SubWindow_GameExit					= UI_SubWindow_GameExit.CreateSubWindow(transform);
		SubWindow_GameExit.CloseSubWindow();
	}
}
