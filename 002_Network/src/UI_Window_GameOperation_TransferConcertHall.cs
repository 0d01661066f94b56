/*
 * Shows a concert hall or resort transfer for 1.5 seconds. ParseParamAndStartAni reads the giver,
 * receiver and block, shows the block screenshot and the receiving player in their holders, and
 * starts a FlowController_InternalStep. Its single wait step ends in FlowStepComplete, which hides
 * the window and ends the animation. InitWindow must create the components and the step before the
 * first operation arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using common.logic.game;

using GDE_ClientDefine;

public class UI_Window_GameOperation_TransferConcertHall : UI_Window_GameOperation
{
    public Transform Holder_ConcertHall;
    public Transform Holder_Player;

    protected UIComponent_Block_ScreenShot SelfConcertHall;
    protected UIComponent_GameOperation_TransferConcertHallWindow_SelectPlayer OtherPlayer;

    private FlowController_InternalStep FlowControl = new FlowController_InternalStep();

    /// <summary>
    /// Filled by ParseParam; an unsupported OptID only logs an error and leaves the values from the
    /// previous call in place.
    /// </summary>
    private long Who;
    private long WhoTo;
    private int BlockID;

   
    public UI_Window_GameOperation_TransferConcertHall()
        : base(RenneRa.Window.WindowID.GAMEOPERATION_TRANSFER_CONCERTHALL_OR_RESORT)
    {
        
    }

    protected override void InitWindow()
    {
        AttachComponents();
        MakeFlowControl();

        base.InitWindow();
    }

    private void Update()
    {
        FlowControl.UpdateStep();
    }

    protected override void ParseParamAndStartAni(List<long> Params)
    {
        ParseParam(Params);

        SelfConcertHall.SetBlock(BlockID);
        OtherPlayer.SetPlayer(WhoTo);

        // Update ticks the flow every frame, and FlowStepComplete runs once the steps finish.
        FlowControl.PlaySteps(FlowStepComplete);
    }

    protected void ParseParam(List<long> Params)
    {
        if (OptID == GameOperationID.TRANSFER_CONCERT_HALL)
        {
            common.logic.game.GameOperationParam.ParseParam_TRANSFER_CONCERTHALL(Params, ref Who, ref WhoTo, ref BlockID);
        }
        else if (OptID == GameOperationID.TRANSFER_RESORT)
        {
            common.logic.game.GameOperationParam.ParseParam_TRANSFER_RESORT(Params, ref Who, ref WhoTo, ref BlockID);
        }
        else
        {
            common.log.error("UI_Window_GameOperation_TransferConcertHall.ParseParam() ==> Ignore.. OptID ={0}", OptID.ToString());
        }
    }

    private void AttachComponents()
    {
        // 첨부 컴포넌트 생성
        SelfConcertHall = UIComponent_Block_ScreenShot.CreateComponent(Holder_ConcertHall);
        OtherPlayer = UIComponent_GameOperation_TransferConcertHallWindow_SelectPlayer.CreateComponent(Holder_Player);
        
    }

    private void MakeFlowControl()
    {
        // The only step, a wait of 1.5 seconds.
        FlowControl.AddStep_WaitTime("Showing Sigan", null, 1.5f);
    }

    private void FlowStepComplete()
    {
        // 종료 처리
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        OnEndAnim();
    }

    
}
