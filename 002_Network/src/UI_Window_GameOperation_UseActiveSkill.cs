/*
 * Shows a star card being used as an active skill. ParseParamAndStartAni loads the card into a
 * hidden star card component and resolves its card type. A per-frame step machine then shows the
 * card, plays the black or normal activate clip, counts down the clip length, ends the animation
 * and hides the window. The card type is found by going from the player's owned card to its DB
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;
using common.logic.game;

public class UI_Window_GameOperation_UseActiveSkill : UI_Window_GameOperation
{
    protected UIComponent_StarCard CompStarcard;
    public UnityEngine.UI.Image FX_CardFrameImage;
    protected Animation _Animation;
    /// <summary>
    /// Set in SetFXCardFrame; BLACK selects the black activate clip, and any other type selects the
    /// normal one.
    /// </summary>
    protected GDE_StarCardType CardType;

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
    /// Seconds left of the activate clip, counted down by frame delta time.
    /// </summary>
    private float RemainTime = 0;
    private float RemainShowTime = 0;

    public UI_Window_GameOperation_UseActiveSkill()
        : base(RenneRa.Window.WindowID.GAMEOPERATION_USE_ACTIVESKILL)
    {
        
    }

    private void Awake()
    {
        _Animation = GetComponent<Animation>();

        Transform holder = transform.FindChild("Holder");
        CompStarcard = UIComponent_StarCard.CreateComponent(holder);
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
        // These defaults of zero are passed on when OptID is not USE_ACTIVE_SKILL.
        long Who = 0;
        int DoingStarcardDBID = 0;
        long StarcardInstID = 0;

        if (OptID == GameOperationID.USE_ACTIVE_SKILL)
        {
            common.logic.game.GameOperationParam.ParseParam_USE_ACTIVE_SKILL(Params, ref Who, ref DoingStarcardDBID, ref StarcardInstID);
        }
        
        CompStarcard.SetOwnedStarCard(Who, StarcardInstID);
        SetFXCardFrame(Who, StarcardInstID);
        // The card stays hidden until START_ANIM shows it together with the clip.
        CompStarcard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up the owned card instance on the player, then its DB record by id_db, to set
    /// CardType.
    /// </summary>
    private void SetFXCardFrame(long Who, long StarcardInstID)
    {
        common.dto.game.star_card StarCard_Data = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(Who).GetStarCard(StarcardInstID);
        GDS_ClientDefine.GDS_StarCard StarCard_GDS = common.util.singleton<common.GameDB>.instance.FindStarCard(StarCard_Data.id_db);

        CardType = StarCard_GDS.CardType;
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
        string Name = (CardType == GDE_StarCardType.BLACK) ? "StarCard_Black_Activate" : "StarCard_Normal_Activate";

        // The countdown uses the clip length rather than polling playback; for example, a 1.2 s
        // clip moves to END_ANIM on the first frame after about 1.2 s have passed.
        RemainTime = _Animation.GetClip(Name).length;
        CompStarcard.gameObject.SetActive(true);

        AnimationUtil.PlayAnimation(_Animation, 
            Name, 
            WrapMode.Once, 
            1.0f
            );
        CurStep = InternalStep.DOING_ANIM;
    }

    private void UpdateStep_DOING_ANIM()
    {
        // Any overshoot is dropped; the step changes on the first frame where the remainder
        // reaches zero or below.
        RemainTime -= Time.deltaTime;

        if (RemainTime <= 0.0f)
        {
            CurStep = InternalStep.END_ANIM;
        }
    }

    private void UpdateStep_END_ANIM()
    {
        OnEndAnim();

        CurStep = InternalStep.COMPLETE;
    }

    private void UpdateStep_WAIT_SHOWTIME()
    {
        RemainShowTime -= Time.deltaTime;

        if (RemainShowTime <= 0.0f)
        {
            CurStep = InternalStep.COMPLETE;
        }
    }
    
    /// <summary>
    /// Hides the window and returns to NONE, so Update idles until the next operation.
    /// </summary>
    private void UpdateStep_COMPLETE()
    {
        if (OnComplete != null)
        {
            OnEndAnim();
        }

        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        CurStep = InternalStep.NONE;
    }
}
