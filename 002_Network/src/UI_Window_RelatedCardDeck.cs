/*
 * Serves as a base for lobby windows whose close button hides the window through the window
 * manager by its own id.
 */
using UnityEngine;
using UnityEngine.UI;

using RenneRa;
using RenneRa.UI;
using RenneRa.Window;


public class UI_Window_RelatedCardDeck : WindowOutGame
{
    public UI_Window_RelatedCardDeck(WindowID WndID, bool IsEscape = true) : base(WndID, IsEscape) { }

    public virtual void OnBtnClick_Close()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID);
    }
}
