/*
 * Shows an SM card being used. ParseParam loads the card by DB ID into the component, shows it
 * and, for NORMAL cards, speaks the use voice. A per-frame step machine then plays SMCard_Activate
 * with its UI sound, counts down the clip length, ends the animation and hides the window. Awake
 * readies the clip, and ParseParamAndStartAni sets START_ANIM so the next Update begins playback.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Window_GameOperation_UseSMCard : UI_Window_GameOperation
{
    /// <summary>
    /// Clip name shared by Awake, the clip length lookup and playback.
    /// </summary>
    private const string ShowAniName = "SMCard_Activate";

    protected UIComponent_SMCard CompSMCard;
    protected Animation _Animation;

    private enum InternalStep
    {
        NONE,
        START_ANIM,
        DOING_ANIM,
        END_ANIM,
        COMPLETE
    }
    private InternalStep CurStep = InternalStep.NONE;
    /// <summary>
    /// Seconds left of the clip; it is set from the clip length at start and reduced by frame delta
    /// time.
    /// </summary>
    private float RemainTime = 0;
    
    public UI_Window_GameOperation_UseSMCard()
        : base(RenneRa.Window.WindowID.GAMEOPERATION_USE_SMCARD)
    {
        
    }

    private void Awake()
    {
        Transform holder = transform.FindChild("Holder");
        CompSMCard= UIComponent_SMCard.CreateComponenet(holder);

        _Animation = GetComponent<Animation>();

        AnimationUtil.ReadyAni(_Animation, ShowAniName);
    }

    private void Update()
    {
        UpdateStep();
    }

    protected override void ParseParamAndStartAni(List<long> Params)
    {
        ParseParam(Params);

        CurStep = InternalStep.START_ANIM;
    }

    protected void ParseParam(List<long> Params)
    {
        long Who = 0;
        int SMCardDBID = 0;

        common.logic.game.GameOperationParam.ParseParam_USE_SMCARD(Params, ref Who, ref SMCardDBID);

        CompSMCard.SetSMCard(SMCardDBID);
        CompSMCard.gameObject.SetActive(true);

        // The voice plays at parse time, before the animation starts on the next frame.
        SayUseCard(SMCardDBID);
    }

    private void SayUseCard(int SMCardID)
    {
        GDS_ClientDefine.GDS_SMCard SMCard_GDS = common.util.singleton<common.GameDB>.instance.FindSMCard(SMCardID);
        // Only NORMAL cards speak; other card types stay silent.
        if (SMCard_GDS.CardType == GDE_SMCardType.NORMAL)
        {
            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SMCARD_USE);
        }
    }

    private void UpdateStep()
    {
        switch (CurStep)
        {
            case InternalStep.START_ANIM:
                {
                    UpdateStep_START_ANIM();
                    break;
                }
            case InternalStep.DOING_ANIM:
                {
                    UpdateStep_DOING_ANIM();
                    break;
                }
            case InternalStep.END_ANIM:
                {
                    UpdateStep_END_ANIM();
                    break;
                }
            case InternalStep.COMPLETE:
                {
                    UpdateStep_COMPLETE();
                    break;
                }
        }
    }

    private void UpdateStep_START_ANIM()
    {
        // Timing uses the clip length; for example, a 0.8 s clip moves to END_ANIM on the first
        // frame that brings the remainder to zero or below.
        RemainTime = _Animation.GetClip(ShowAniName).length;

        AnimationUtil.PlayAnimation(_Animation,
            ShowAniName, 
            WrapMode.Once, 
            1.0f
            );
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_SMCARD_USE);
        CurStep = InternalStep.DOING_ANIM;
    }

    private void UpdateStep_DOING_ANIM()
    {
        RemainTime -= Time.deltaTime;

        if (RemainTime <= 0.0f)
        {
            CurStep = InternalStep.END_ANIM;
        }
    }

    /// <summary>
    /// Ends the animation one frame before COMPLETE hides the window.
    /// </summary>
    private void UpdateStep_END_ANIM()
    {
        OnEndAnim();

        CurStep = InternalStep.COMPLETE;
    }

    private void UpdateStep_COMPLETE()
    {
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        CurStep = InternalStep.NONE;
    }
}
