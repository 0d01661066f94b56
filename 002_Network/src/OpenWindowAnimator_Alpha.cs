/*
 * Fades a window's CanvasGroup in or out over DEFAULT_ANI_TIME seconds along a quadratic curve. A
 * small state machine drives the fade, and Update ticks it once per frame. Opening runs OPEN and
 * then rests in READY. Closing runs CLOSE and then COMPLETE, which fires the stored close callback
 * once and returns to NONE. Awake must run first, because it supplies the CanvasGroup and
 * registers every state that later ChangeState calls rely on.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OpenWindowAnimator_Alpha : WindowAnimator
{
    private const float DEFAULT_ANI_TIME = 0.25f;

    public CanvasGroup CanvasGroup;

    protected CallbackEmpty OnCompleteCloseAni;

    FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();
    enum StateID
    {
        NONE,

        OPEN,
        READY,
        CLOSE,
        COMPLETE,
    }

    public override void PlayAniOpen(CallbackEmpty OnCompleteAni)
    {
        FlowControl.ChangeState(StateID.OPEN);
    }

    public override void PlayAniClose(CallbackEmpty OnCompleteAni, bool bSkipAni)
    {
        // Stored so that COMPLETE can invoke it when the fade ends; the skip path below uses it at
        // once instead.
        OnCompleteCloseAni = OnCompleteAni;
        if (bSkipAni)
        {
            if (null != OnCompleteCloseAni)
            {
                OnCompleteCloseAni();
                // Cleared after the call so that a later completion cannot fire the same callback
                // twice.
                OnCompleteCloseAni = null;
            }
        }
        else
        {
            FlowControl.ChangeState(StateID.CLOSE);
        }
    }

    protected void CompleteTweenAni()
    {
        if (null != OnCompleteCloseAni)
        {
            OnCompleteCloseAni();
            OnCompleteCloseAni = null;
        }
    }


    void Awake()
    {
        CanvasGroup = GetComponent<CanvasGroup>();
        if (null == CanvasGroup)
        {
            gameObject.AddComponent<CanvasGroup>();
            CanvasGroup = gameObject.GetComponent<CanvasGroup>();
        }

        MakeState();
    }

    // Update is called once per frame
    void Update()
    {
        FlowControl.UpdateState();
    }


    float ani_update_time;

    void MakeState()
    {
        FlowControl.AddState(StateID.NONE, null, null, null);

        FlowControl.AddState(StateID.OPEN, STATE_OPEN_OnEnter, STATE_OPEN_OnUpdate, null);
        FlowControl.AddState(StateID.READY, null, null, null);
        
        FlowControl.AddState(StateID.CLOSE, STATE_CLOSE_OnEnter, STATE_CLOSE_OnUpdate, null);
        FlowControl.AddState(StateID.COMPLETE, STATE_COMPLETE_OnEnter, null, null);
    }

    #region State_STATE_OPEN
    void STATE_OPEN_OnEnter()
    {
        CanvasGroup.alpha = 0;
        ani_update_time = 0.0f;
    }

    void STATE_OPEN_OnUpdate()
    {
        ani_update_time += Time.deltaTime;
        // Example: 0.125 s into the fade gives ratio 0.5 and alpha 0.25, so squaring makes the
        // fade start slowly and finish fast.
        float ratio = ani_update_time / DEFAULT_ANI_TIME;
        if (1 > ratio)
        {
            CanvasGroup.alpha = Mathf.Clamp01(ratio * ratio);
        }
        else
        {
            CanvasGroup.alpha = 1;
            // READY has no handlers, so the window stays fully visible until PlayAniClose is
            // called.
            FlowControl.ChangeState(StateID.READY);
        }
    }
    #endregion

    #region State_STATE_CLOSE
    void STATE_CLOSE_OnEnter()
    {
        CanvasGroup.alpha = 1;
        ani_update_time = 0.0f;
    }

    void STATE_CLOSE_OnUpdate()
    {
        ani_update_time += Time.deltaTime;
        float ratio = ani_update_time / DEFAULT_ANI_TIME;
        if (1 > ratio)
        {
            // Mirrors the open curve: at ratio 0.5 the alpha is 0.75.
            CanvasGroup.alpha = Mathf.Clamp01(1 - ratio * ratio);
        }
        else
        {
            CanvasGroup.alpha = 0;
            FlowControl.ChangeState(StateID.COMPLETE);
        }
    }
    #endregion

    #region State_STATE_COMPLETE
    void STATE_COMPLETE_OnEnter()
    {
        CompleteTweenAni();

        // Returning to NONE leaves no update handler running after the callback.
        FlowControl.ChangeState(StateID.NONE);
    }
    #endregion
}
