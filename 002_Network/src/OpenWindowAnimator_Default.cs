/*
 * Fades a window's CanvasGroup with a five-state FlowController that Update advances each frame,
 * with no scaling. Opening raises alpha from 0.3 to 1 over 0.1 seconds and rests in READY. Closing
 * lowers alpha from 1 to 0 and enters COMPLETE_ANI, which fires the stored close callback and
 * returns to NONE. PlayAniOpen ignores its callback, so only close completion is reported.
 */
using UnityEngine;

public class OpenWindowAnimator_Default : WindowAnimator
{
	private enum StateID
	{
		NONE,
		OPEN,
		READY,
		CLOSE,
		COMPLETE_ANI
	}

	/// <summary>
	/// Duration in seconds; ratio is elapsed time divided by this, so it reaches 1 after 0.1
	/// seconds of frames.
	/// </summary>
	private const float DEFAULT_ANI_TIME = 0.1f;

	public CanvasGroup CanvasGroup;

	protected CallbackEmpty OnCompleteCloseAni;

	private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

	private float ani_update_time;

	public override void PlayAniOpen(CallbackEmpty OnCompleteAni)
	{
		FlowControl.ChangeState(StateID.OPEN);
	}

	public override void PlayAniClose(CallbackEmpty OnCompleteAni, bool bSkipAni)
	{
		OnCompleteCloseAni = OnCompleteAni;
		// When skipping, the callback runs immediately and the state machine is untouched.
		if (!bSkipAni)
		{
			FlowControl.ChangeState(StateID.CLOSE);
		}
		else if (OnCompleteCloseAni != null)
		{
			OnCompleteCloseAni();
			OnCompleteCloseAni = null;
		}
	}

	protected void CompleteTweenAni()
	{
		if (OnCompleteCloseAni != null)
		{
			OnCompleteCloseAni();
			OnCompleteCloseAni = null;
		}
	}

	private void Awake()
	{
		// Adds a CanvasGroup if the object lacks one, then hides the window at alpha 0 until the
		// first open.
		CanvasGroup = base.GetComponent<CanvasGroup>();
		if (CanvasGroup == null)
		{
			base.transform.gameObject.AddComponent<CanvasGroup>();
			CanvasGroup = base.transform.gameObject.GetComponent<CanvasGroup>();
		}
		CanvasGroup.alpha = 0f;
		MakeState();
	}

	private void Update()
	{
		FlowControl.UpdateState();
	}

	private void MakeState()
	{
		FlowControl.AddState(StateID.NONE, null, null, null);
		FlowControl.AddState(StateID.OPEN, STATE_OPEN_OnEnter, STATE_OPEN_OnUpdate, null);
		FlowControl.AddState(StateID.READY, null, null, null);
		FlowControl.AddState(StateID.CLOSE, STATE_CLOSE_OnEnter, STATE_CLOSE_OnUpdate, null);
		FlowControl.AddState(StateID.COMPLETE_ANI, STATE_COMPLETE_OnEnter, null, null);
	}

	private void STATE_OPEN_OnEnter()
	{
		CanvasGroup.alpha = 0.3f;
		ani_update_time = 0f;
	}

	private void STATE_OPEN_OnUpdate()
	{
		ani_update_time += Time.deltaTime;
		float ratio = ani_update_time / DEFAULT_ANI_TIME;
		if (ratio < 1f)
		{
			CanvasGroup.alpha = linear(0.3f, 1f, ratio);
		}
		else
		{
			// Sets alpha to exactly 1, because the final frame's ratio may overshoot.
			CanvasGroup.alpha = 1f;
			FlowControl.ChangeState(StateID.READY);
		}
	}

	private void STATE_CLOSE_OnEnter()
	{
		CanvasGroup.alpha = 1f;
		ani_update_time = 0f;
	}

	private void STATE_CLOSE_OnUpdate()
	{
		ani_update_time += Time.deltaTime;
		float ratio = ani_update_time / DEFAULT_ANI_TIME;
		if (ratio < 1f)
		{
			CanvasGroup.alpha = linear(1f, 0f, ratio);
		}
		else
		{
			CanvasGroup.alpha = 0f;
			FlowControl.ChangeState(StateID.COMPLETE_ANI);
		}
	}

	private void STATE_COMPLETE_OnEnter()
	{
		CanvasGroup.alpha = 0f;
		// Fires and clears the close callback before returning to NONE, so it runs only once per
		// close.
		CompleteTweenAni();
		FlowControl.ChangeState(StateID.NONE);
	}
}
