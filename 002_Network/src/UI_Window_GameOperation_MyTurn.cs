/*
 * Shows the my-turn banner. ParseParamAndStartAni arms a per-frame step machine that plays the
 * MyTurn_Activate clip with its UI sound, waits until the clip stops and then hides the window.
 * Awake prepares the clip and initialises the base window. SayMyTurn plays the turn voice for the
 * local player's dice, using the prefixed variant when an artist prefix exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Window_GameOperation_MyTurn : UI_Window_GameOperation
{
    protected Animation _Animation;
    private enum InternalStep
    {
        NONE,
        START_ANI,
        WAITDONE_ANI,
        COMPLETE
    }
    /// <summary>
    /// NONE is idle; Update advances through START_ANI and WAITDONE_ANI to COMPLETE, which resets
    /// to NONE before hiding the window.
    /// </summary>
    private InternalStep CurStep = InternalStep.NONE;

    public UI_Window_GameOperation_MyTurn()
        : base(RenneRa.Window.WindowID.BEGIN_INGAME_GAMEOPERATION)
    {
        
    }

    private void Awake()
    {
        _Animation = GetComponent<Animation>();
        AnimationUtil.ReadyAni(_Animation, "MyTurn_Activate");

        base.InitWindow();
    }

    public void Update()
    {
        UpdateStep();
    }

    protected override void ParseParamAndStartAni(List<long> Params)
    {
        CurStep = InternalStep.START_ANI;
        // The step is set before calling the base, so the next Update starts the animation.
        base.ParseParamAndStartAni(Params);
    }

    public void SayMyTurn()
    {
        string prefix = GetArtistPrefix();
        PlaySound_Voice.VoiceType type = string.IsNullOrEmpty(prefix) ? PlaySound_Voice.VoiceType.INGAME_MY_TURN : PlaySound_Voice.VoiceType.INGAME_STARTPOS_MY_TURN;
        PlaySound_Voice.Play_DiceVoice(type, prefix);
    }

    /// <summary>
    /// Returns the local player's dice artist prefix, or an empty string when the player, dice, DB
    /// record or prefix is missing.
    /// </summary>
    private string GetArtistPrefix()
    {
        GamePlayer myInfo = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();
        if (null != myInfo && myInfo.Dice != null && null != myInfo.Dice.DB && false == string.IsNullOrEmpty(myInfo.Dice.DB.ArtistPrefix))
            return myInfo.Dice.DB.ArtistPrefix;
        return string.Empty;
    }

    private void UpdateStep()
    {
        switch (CurStep)
        {
            case InternalStep.START_ANI:
                {
                    UpdateStep_OPEN();
                    break;
                }
            case InternalStep.WAITDONE_ANI:
                {
                    UpdateStep_WAITDONE_ANI();
                    break;
                }
            case InternalStep.COMPLETE:
                {
                    CurStep = InternalStep.NONE;

                    AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
                    break;
                }
        }
    }

    private void UpdateStep_OPEN()
    {
        AnimationUtil.PlayAnimation(_Animation, 
            "MyTurn_Activate", 
            WrapMode.Once,
            1.0f
            );
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_MYTURN);
        CurStep = InternalStep.WAITDONE_ANI;
    }

    /// <summary>
    /// Polled every frame; the window closes on the frame after the clip stops, when COMPLETE runs.
    /// </summary>
    private void UpdateStep_WAITDONE_ANI()
    {
        if (false == AnimationUtil.IsPlayingAnimation(_Animation, "MyTurn_Activate"))
        {
            CurStep = InternalStep.COMPLETE;
        }
    }
}
