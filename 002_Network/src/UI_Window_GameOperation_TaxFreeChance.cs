/*
 * Shows the tax-free chance. An OPEN operation displays the tax total and plays the title
 * animation; a later CLOSE operation plays the success or fail animation, speaks the matching
 * system voice and hides the window. A named-state FlowController_State drives this: Awake builds
 * it, Update ticks it, and each result state polls its clip and moves to Complete once the clip
 * stops. Who and IsSuccess come from the CLOSE parameters and are read by the voice methods and by
 * Complete.
 */
using UnityEngine;
using System.Collections.Generic;
using common.logic.game;

public class UI_Window_GameOperation_TaxFreeChance : UI_Window_GameOperation
{
    protected Animation _Animation;
    protected UIComponent_MoneyText _TaxMoney;

    /// <summary>
    /// Player and outcome from the last CLOSE operation; they keep their values until the next
    /// CLOSE.
    /// </summary>
    private long Who;
    private bool IsSuccess;

    private FlowController_State FlowControl = new FlowController_State();
    
    public UI_Window_GameOperation_TaxFreeChance()
        : base(RenneRa.Window.WindowID.GAMEOPERATION_TAX_FREE_CHANCE)
    {
        
    }

    private void Awake()
    {
        _Animation = GetComponent<Animation>();

        // Requires the child path Tax_Price/$TaxPrice_Text to carry a UIComponent_MoneyText.
        _TaxMoney = transform.FindChild("Tax_Price/$TaxPrice_Text").GetComponent<UIComponent_MoneyText>();

        MakeFlowControl();
    }

    private void Update()
    {
        FlowControl.UpdateState();
    }

    protected override void ParseParamAndStartAni(List<long> Params)
    {
        if (OptID == GameOperationID.OPEN_TAX_FREE_CHANCE)
        {
            int arg_OwnCount = 0;
            long arg_TaxTotal = 0;
            common.logic.game.GameOperationParam.ParseParam_OPEN_TAX_FREE_CHANCE(Params, ref arg_OwnCount, ref arg_TaxTotal);
            // The parsed tax total is shown before the open animation starts.
            _TaxMoney.SetMoney(arg_TaxTotal);

            // PlayAniOpen has no update handler, so the flow stays in it until a CLOSE operation
            // changes the state.
            FlowControl.ChangeState("PlayAniOpen");
        }
        else if (OptID == GameOperationID.CLOSE_TAX_FREE_CHANCE)
        {
            // CLOSE chooses the result state from IsSuccess; any other OptID changes no state.
            common.logic.game.GameOperationParam.ParseParam_CLOSE_TAX_FREE_CHANCE(Params, ref Who, ref IsSuccess);

            if (IsSuccess == true)
            {
                FlowControl.ChangeState("PlayAniResult_Success");
            }
            else
            {
                FlowControl.ChangeState("PlayAniResult_Fail");
            }
        }
    }

    public void SayChance()
    {
        PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_FUND_CHANCE);
    }

    /// <summary>
    /// Uses the prefixed success voice when Who has an artist prefix, and the plain one otherwise.
    /// </summary>
    public void SaySuccess()
    {
        string prefix = GetArtistPrefix();
        PlaySound_Voice.VoiceType type = string.IsNullOrEmpty(prefix) ? PlaySound_Voice.VoiceType.SYSTEM_DOONATION_WAVE : PlaySound_Voice.VoiceType.SYSTEM_STARTPOS_DOONATION_WAVE;
        PlaySound_Voice.Play_DiceVoice(type, prefix);
    }

    public void SayFailed()
    {
        string prefix = GetArtistPrefix();
        PlaySound_Voice.VoiceType type = string.IsNullOrEmpty(prefix) ? PlaySound_Voice.VoiceType.SYSTEM_DONATION_FAILED : PlaySound_Voice.VoiceType.SYSTEM_STARTPOS_DONATION_FAILED;
        PlaySound_Voice.Play_DiceVoice(type, prefix);
    }

    /// <summary>
    /// Returns Who's dice artist prefix, or an empty string when Who is not positive, the player is
    /// not found or the prefix is empty.
    /// </summary>
    protected string GetArtistPrefix()
    {
        if (0 < Who)
        {
            GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(Who);
            if (null != player && false == string.IsNullOrEmpty(player.Dice.DB.ArtistPrefix))
                return player.Dice.DB.ArtistPrefix;
        }
        return string.Empty;
    }

    /// <summary>
    /// Registers states by name with an enter handler and an optional update handler; these names
    /// must match the strings passed to ChangeState.
    /// </summary>
    private void MakeFlowControl()
    {
        FlowControl.AddState("Ready", StateReady_OnEnter, null);
        FlowControl.AddState("PlayAniOpen", StatePlayAniOpen_OnEnter, null);
        FlowControl.AddState("PlayAniResult_Success", StatePlayAniResult_Success_OnEnter, StatePlayAniResult_Success_OnUpdate);
        FlowControl.AddState("PlayAniResult_Fail", StatePlayAniResult_Fail_OnEnter, StatePlayAniResult_Fail_OnUpdate);
        FlowControl.AddState("Complete", StateComplete_OnEnter);
    }

    private void StateReady_OnEnter()
    {
        
    }

    private void StatePlayAniOpen_OnEnter()
    {
        AnimationUtil.PlayAnimation(_Animation, 
            "Tax_Title",  
            WrapMode.Once, 
            1.0f
            );
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_TAX_FREE_OPEN);
    }

    private void StatePlayAniResult_Success_OnEnter()
    {
        AnimationUtil.PlayAnimation(_Animation,
            "Tax_Success",  
            WrapMode.Once, 
            1.0f
            );
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_TAX_FREE_SUCCESS);
    }

    private void StatePlayAniResult_Success_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(_Animation, "Tax_Success"))
        {
            FlowControl.ChangeState("Complete");
        }
    }

    private void StatePlayAniResult_Fail_OnEnter()
    {
        AnimationUtil.PlayAnimation(_Animation,
            "Tax_Fail", 
            WrapMode.Once, 
            1.0f
            );
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_TAX_FREE_FAILED);
    }

    private void StatePlayAniResult_Fail_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(_Animation, "Tax_Fail"))
        {
            FlowControl.ChangeState("Complete");
        }
    }

    /// <summary>
    /// Switches back to Ready first so the flow idles afterwards, then plays the waived or
    /// international-fund voice based on IsSuccess, ends the animation and hides the window.
    /// </summary>
    private void StateComplete_OnEnter()
    {
        FlowControl.ChangeState("Ready");

        if (IsSuccess == true)
        {
            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_FUND_DONATIONS_WERE_WAIVED);
        }
        else
        {
            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_FUND_DONATE_TO_INTERNATIONAL_FUNDS);
        }

        OnEndAnim();

        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
    }

    private void TestBodyUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            FlowControl.ChangeState("PlayAniOpen");
        }
    }

}
