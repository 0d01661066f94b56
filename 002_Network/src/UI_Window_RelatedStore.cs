/*
 * Lobby store window whose close button asks WindowOutGameManager to hide it by its window ID.
 */
using UnityEngine;
using Network.Web.Client;
using MemberShip;
using RenneRa.Window;
using common;
using common.net.msg.web.request;
using common.net.msg.web.response;

public class UI_Window_RelatedStore : WindowOutGame
{
	// ------------------------------------------------------------
	// Def
	// ------------------------------------------------------------
	public UI_Window_RelatedStore(WindowID WndID) : base(WndID, true)
	{
	}

	public void OnBtnClick_Close()
	{
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID, true);
	}
}
