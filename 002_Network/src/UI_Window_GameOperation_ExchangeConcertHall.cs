/*
 * Shows the two concert hall blocks involved in a move or an exchange. InitWindow builds one block
 * screenshot under each holder and registers a single 1.5-second wait step. ParseParamAndStartAni
 * reads the source and destination block IDs for the current operation, loads them into the left
 * and right screenshots, and plays the step. Update drives the step controller, and when the step
 * completes the window hides itself and ends the operation.
 */
using UnityEngine;
using System.Collections.Generic;

using common.flow;
using common.logic.game;

public class UI_Window_GameOperation_ExchangeConcertHall : UI_Window_GameOperation {
    //==============
    // for animation
    public Transform        Holder_Left;
    public Transform        Holder_Right;
    
    protected UIComponent_Block_ScreenShot  SelfConcertHall;
    protected UIComponent_Block_ScreenShot  EnemyConcertHall;

    //==============
    // sigan data
    private long WhoID;
    /// <summary>
    /// Filled by ParseParam. The source goes to the left screenshot and the destination to the
    /// right.
    /// </summary>
    private int     SrcBlockID;
    private int DestBlockID;
    
    //		public 
    //=================
    // CreatFunction
    public UI_Window_GameOperation_ExchangeConcertHall() : base(RenneRa.Window.WindowID.GAMEOPERATION_EXCHANGE_OR_MOVE_CONCERTHALL, false) { }
    protected override void InitWindow() {
        AttachComponent();        
        MakeFlowControl();
        
        base.InitWindow();
    }
    
    private FlowController_InternalStep FlowControl = new FlowController_InternalStep();
    void Update() {
        FlowControl.UpdateStep();
    }
    
    //=================
    protected override void ParseParamAndStartAni( List<long> Params ){
        // get param
        ParseParam(Params);
        
        SelfConcertHall.SetBlock(SrcBlockID);
        EnemyConcertHall.SetBlock(DestBlockID);
               
        // FlowStepComplete is passed as the completion callback for the steps.
        FlowControl.PlaySteps(FlowStepComplete, false);
    }
    
    /// <summary>
    /// For any other operation ID the block IDs keep their previous values.
    /// </summary>
    protected void ParseParam(List<long> Params) { 
        if (OptID == GameOperationID.MOVE_CONCERTHALL) {
            GameOperationParam.ParseParam_MOVE_CONCERTHALL(Params, ref WhoID, ref SrcBlockID, ref DestBlockID);
            
        } else if (OptID == GameOperationID.EXCHANGE_CONCERTHALL) {
            GameOperationParam.ParseParam_EXCHANGE_CONCERTHALL(Params, ref WhoID, ref SrcBlockID, ref DestBlockID);
        }
    }
    
    private void AttachComponent() {
        SelfConcertHall = UIComponent_Block_ScreenShot.CreateComponent(Holder_Left);
        EnemyConcertHall = UIComponent_Block_ScreenShot.CreateComponent(Holder_Right);
    }

    //=================
    // flow control
    private void MakeFlowControl() {
        // A wait step with no action: the screenshots stay visible for 1.5 seconds.
        FlowControl.AddStep_WaitTime("Showing Sigan", null, 1.5f);
    }
    private void FlowStepComplete() {
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        OnEndAnim();
    }
}
