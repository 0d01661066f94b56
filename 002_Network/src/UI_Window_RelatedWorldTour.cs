using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using RenneRa;
using RenneRa.Data;

// 인게임 및 로비 창 - 관계사업부 직영점
public class UI_Window_RelatedWorldTour : WindowOutGame {

	// Constructor.
	public UI_Window_RelatedWorldTour(RenneRa.Window.WindowID WndID, bool IsEscape = true) : base(WndID, IsEscape){}
	
	#region { public Functions : Event Btn }...

	//--------------------------------------------------------------------------------
	// [Button - Event] 창 닫기 버튼.
	public void OnBntClicked_Close() {

		// Closes this window by its own WindowID through the lobby window manager.
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID, true);
	}
	#endregion
}
