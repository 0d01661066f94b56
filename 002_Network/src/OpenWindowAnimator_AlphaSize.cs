/*
 * Fades and scales a window with a five-state FlowController that Update advances each frame.
 * Opening goes from alpha 0.3 to 1 while the scale eases from 0.9 to 1 over 0.1 seconds, then
 * rests in READY. Closing fades from 1 to 0 and enters COMPLETE, which fires the stored close
 * callback and returns to NONE. Only close completion is reported.
 */
using UnityEngine;

public class OpenWindowAnimator_AlphaSize : WindowAnimator
{
	private enum StateID
	{
		NONE,
		OPEN,
		READY,
		CLOSE,
		COMPLETE
	}

	/// <summary>
	/// Seconds per animation; at 60 fps deltaTime is about 0.0167, so ratio reaches 1 after about 6
	/// frames.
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
		// With bSkipAni the callback runs at once and the state machine is left as it was.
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
		// Ensures a CanvasGroup exists and starts fully transparent, so the window stays invisible
		// until PlayAniOpen runs.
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
		FlowControl.AddState(StateID.COMPLETE, STATE_COMPLETE_OnEnter, null, null);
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
			base.transform.localScale = Vector3.one * easeOutBack(0.9f, 1f, ratio);
		}
		else
		{
			// Snaps to the exact end values, because the last frame's ratio can pass 1.
			CanvasGroup.alpha = 1f;
			base.transform.localScale = Vector3.one;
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
			FlowControl.ChangeState(StateID.COMPLETE);
		}
	}

	private void STATE_COMPLETE_OnEnter()
	{
		CanvasGroup.alpha = 0f;
		// The callback runs before the state returns to NONE, and it is cleared so it fires only
		// once.
		CompleteTweenAni();
		FlowControl.ChangeState(StateID.NONE);
	}
}
