/*
 * Shows the result of a dice roll. InitWindow instantiates the result-animator prefab as a child
 * of this window. ParseParamAndStartAni unpacks the rolling-dice parameters and passes them to
 * that animator along with a completion callback. When the animation finishes, the callback ends
 * the operation and asks the in-game window manager to hide this window.
 */
using UnityEngine;
using System.Collections.Generic;

using common.flow;

public class UI_Window_GameOperation_DisplayDiceNumber : UI_Window_GameOperation {
    //==============
    // for animation
    protected UIComponent_GameOperation_DisplayDiceNumberWindow_DiceResultInfo DiceResultAnimator;

    //==============
    //		public 
    //=================
    // CreatFunction
    public UI_Window_GameOperation_DisplayDiceNumber() : base(RenneRa.Window.WindowID.GAMEOPERATION_SHOW_DICE_NUMBER, false) { }
    protected override void InitWindow(){
        // create DiceResult component
        GameObject _go = UIUtility.CreateComponent_Ingame("UIComponent_GameOperation_DisplayDiceNumberWindow_DiceResultInfo");
        // The loaded prefab is cloned, and the clone is parented with worldPositionStays false so
        // it takes this window's local space.
        GameObject go = Object.Instantiate(_go) as GameObject;
        go.transform.localScale = Vector2.one;
        go.transform.SetParent(this.transform, false);
        DiceResultAnimator = go.GetComponent<UIComponent_GameOperation_DisplayDiceNumberWindow_DiceResultInfo>();        
        
        // Called after the child animator exists, so the base setup runs with DiceResultAnimator
        // already assigned.
        base.InitWindow();
    }    
    
    //==============
    //		Ani & Game Logic
    protected override void ParseParamAndStartAni( List<long> Params ){
        // get param
        long WhoID		= 0;
        int	DiceCount	= 0;
        int DiceNumber	= 0;
        bool isEven		= false;
        bool useExpertCard = false;
        int Index		= 0;
        // Every value is filled by ref from the raw parameter list, so the zero defaults only
        // remain when the parser leaves a value untouched.
        common.logic.game.GameOperationParam.ParseParam_ROLLING_DICE( Params, ref WhoID, ref DiceCount, ref DiceNumber, ref isEven, ref useExpertCard, ref Index );
        
        DiceResultAnimator.StartAnim( WhoID, DiceCount, DiceNumber, isEven, useExpertCard, OnCompleteAniDone );
    }    
    /// <summary>
    /// Runs as the animator's completion callback: it ends the operation first, then hides the
    /// window.
    /// </summary>
    private void OnCompleteAniDone(){
        OnEndAnim();
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
    }
    
}
