/*
 * Plays named legacy Animation clips for opening and closing, stepping through an enum each time
 * UpdateStep runs. A play step restarts the clip from the start and moves to a wait step. The wait
 * step advances once the clip is 90% through: opening then rests in IDLE, and closing moves to
 * COMPLETE, which invokes the close callback.
 */
using UnityEngine;

public class OpenWindowAnimator_Animation : WindowAnimator
{
	private enum InternalStep
	{
		NONE,
		PLAY_OPENANI,
		WAITDONE_OPENANI,
		IDLE,
		PLAY_CLOSEANI,
		WAITDONE_CLOSEANI,
		COMPLETE
	}

	public Animation Anim;

	public string AniName_Open;

	public string AniName_Close;

	protected CallbackEmpty OnCompleteCloseAni;

	protected CallbackEmpty OnCompleteOpenAni;

	private InternalStep CurStep;

	public override void PlayAniOpen(CallbackEmpty OnCompleteAni)
	{
		OnCompleteOpenAni = OnCompleteAni;
		CurStep = InternalStep.PLAY_OPENANI;
	}

	public override void PlayAniClose(CallbackEmpty OnCompleteAni, bool bSkipAni)
	{
		OnCompleteCloseAni = OnCompleteAni;
		if (!bSkipAni)
		{
			CurStep = InternalStep.PLAY_CLOSEANI;
		}
		else
		{
			// Skipping goes straight to COMPLETE, so the callback fires on the next UpdateStep
			// rather than during this call.
			CurStep = InternalStep.COMPLETE;
		}
	}

	private void UpdateStep()
	{
		switch (CurStep)
		{
		case InternalStep.PLAY_OPENANI:
			UpdateStep_PLAY_OPENANI();
			break;
		case InternalStep.WAITDONE_OPENANI:
			UpdateStep_WAITDONE_OPENANI();
			break;
		case InternalStep.PLAY_CLOSEANI:
			UpdateStep_PLAY_COLSEANI();
			break;
		case InternalStep.WAITDONE_CLOSEANI:
			UpdateStep_WAITDONE_CLOSEANI();
			break;
		case InternalStep.COMPLETE:
			UpdateStep_Complete();
			break;
		case InternalStep.IDLE:
			break;
		}
	}

	private void UpdateStep_PLAY_OPENANI()
	{
		Anim[AniName_Open].time = 0f;
		Anim[AniName_Open].speed = 1f;
		Anim.wrapMode = WrapMode.Once;
		// StopAll stops any other clip, and time 0 with speed 1 restarts this clip from its
		// beginning.
		Anim.Play(AniName_Open, PlayMode.StopAll);
		CurStep = InternalStep.WAITDONE_OPENANI;
	}

	private void UpdateStep_WAITDONE_OPENANI()
	{
		// For a 1-second clip, this passes at 0.9 seconds; if the clip is no longer playing when
		// checked, the step never advances.
		if (Anim.IsPlaying(AniName_Open) && Anim[AniName_Open].normalizedTime >= 0.9f)
		{
			CurStep = InternalStep.IDLE;
		}
	}

	private void UpdateStep_PLAY_COLSEANI()
	{
		Anim[AniName_Close].time = 0f;
		Anim[AniName_Close].speed = 1f;
		Anim.wrapMode = WrapMode.Once;
		Anim.Play(AniName_Close, PlayMode.StopAll);
		CurStep = InternalStep.WAITDONE_CLOSEANI;
	}

	private void UpdateStep_WAITDONE_CLOSEANI()
	{
		if (Anim.IsPlaying(AniName_Close) && Anim[AniName_Close].normalizedTime >= 0.9f)
		{
			CurStep = InternalStep.COMPLETE;
		}
	}

	private void UpdateStep_Complete()
	{
		if (OnCompleteCloseAni != null)
		{
			OnCompleteCloseAni();
		}
		// Cleared so a later COMPLETE without a new PlayAniClose fires nothing.
		OnCompleteCloseAni = null;
		CurStep = InternalStep.NONE;
	}
}
