/*
 * Base in-game window for game-operation animations. StartGameOperationAni stores the operation ID
 * and completion callback, then passes the parameters to the overridable ParseParamAndStartAni,
 * which does nothing here.
 */
using common.logic.game;
using System.Collections.Generic;

public class UI_Window_GameOperation : WindowInGame {
    protected GameOperationID OptID;
    protected CallbackEmpty OnComplete;


    public UI_Window_GameOperation(RenneRa.Window.WindowID WndID, bool IsEscape = false) : base(WndID, IsEscape)
    {
    }

    public void StartGameOperationAni(GameOperationID OptID , List<long> Params , CallbackEmpty OnComplete)
    {
        this.OptID = OptID;
        this.OnComplete = OnComplete;

        ParseParamAndStartAni(Params);
    }

    protected void OnEndAnim()
    {
        // The callback is cleared after it is called, so a repeated OnEndAnim does not fire it
        // twice.
        if (OnComplete != null) OnComplete();

        OnComplete = null;
    }


    protected virtual void ParseParamAndStartAni(List<long> Params)
    {
    }
}
