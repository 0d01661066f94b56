/*
 * A base for character-related lobby windows. It passes the window ID to WindowOutGame with true,
 * and its overridable close handler hides this window through the window manager.
 */
using Singleton.Data;
using Network.Web.Client;
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using common.dto.web;
using common.net.msg.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Common;

public class UI_Window_RelatedCharacter : WindowOutGame
{
    public UI_Window_RelatedCharacter(WindowID WndID) : base(WndID, true)
    {
    }

    public virtual void OnBtnClick_Close()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID, true);
    }
}
