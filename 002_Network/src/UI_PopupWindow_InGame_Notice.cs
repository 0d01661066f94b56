/*
 * Shows a timed in-game notice; the notice component calls back CloseWindow, which clears it and
 * hides the window.
 */
using RenneRa.Window;
using UnityEngine;

public class UI_PopupWindow_InGame_Notice : WindowInGame
{
	private UIComponent_Notice  _notice;

	public UI_PopupWindow_InGame_Notice() : base( WindowID.POPUP_WINDOW_INGAME_NOTICE , false ) { }

	public void Init( string _msg , float _sec ) {
		// The component is looked up once and then cached for later calls.
		if (null == _notice){
			_notice = GetComponent<UIComponent_Notice>();
		}
		if (null != _notice){
			// CloseWindow is passed as the callback that closes the window.
			_notice.Init( _msg, _sec, CloseWindow);
		}
	}

	private void CloseWindow(){
		if (null != _notice){
			_notice.Clear();
		}
		this.HideWindow(true);
	}
}
