/*
 * Drives a ParticleSystem through a per-frame state machine. PlayEffect arms emission, and the
 * next Update starts playback. A looping system then waits for a stop request, while a one-shot
 * system waits for all its particles to die. Either way, the completion callback is then invoked
 * once with the effect key. A missing ParticleSystem skips straight to completion.
 */
using UnityEngine;

public class GameEffect_Particle 
  : GameEffect
{
	protected ParticleSystem	    PS;   //粒子系统

	private InternalStep  CurStep;

	//------------------------------------------------------------------------------------
	private enum InternalStep
	{
		NONE			,
		EMIT_PARTICLE	,//开始发射粒子	
		WAITDONE_DEAD   ,//等待粒子死亡
		LOOP			,//循环播放
		COMPLETE		,//完成
	};
	//------------------------------------------------------------------------------------
    // Update is called once per frame
    public void Update (  ) 
	{
		UpdateStep();
	}

	protected override void InitGameEffect()
	{
		PS  = GetComponent <ParticleSystem > ();
	}

	public override void PlayEffect(string EffectNameKey, CallbackString OnComplete)
	{
		base.PlayEffect(EffectNameKey, OnComplete);
		// Playback starts on the next Update rather than here.
		CurStep = InternalStep.EMIT_PARTICLE;
	}

	public override void StopEffect()
	{
		// Stop requests outside the LOOP step are ignored, since a one-shot system finishes on its
		// own.
		if (CurStep == InternalStep.LOOP)
		{
			PS.Stop();
			CurStep = InternalStep.WAITDONE_DEAD;
		}
	}


	//-----------------------------------------------------------------------------------
	//
	// 状态机
	//
	//-----------------------------------------------------------------------------------
	private void UpdateStep()
	{
		switch (CurStep)
		{
			case InternalStep.EMIT_PARTICLE:
				UpdateStep_EMIT_PARTICLE();
				break;

			case InternalStep.WAITDONE_DEAD:
				UpdateStep_WAITDONE_DEAD();
				break;

			case InternalStep.LOOP:
				break;

			case InternalStep.COMPLETE:
				UpdateStep_COMPLETE();
				break;
		}
	}

	//开始发射粒子
	private void UpdateStep_EMIT_PARTICLE()
	{
		if (PS != null)
		{
			PS.Play();
			if (PS.loop)
			{
				CurStep = InternalStep.LOOP;
			}
			else
			{
				CurStep = InternalStep.WAITDONE_DEAD;
			}
		}
		else
		{
			// No ParticleSystem was found by InitGameEffect, so completion is reported without
			// playing anything.
			CurStep = InternalStep.COMPLETE;
		}
	}

	//等待粒子死亡
	private void UpdateStep_WAITDONE_DEAD()
	{
		if (!PS.IsAlive())
		{
			CurStep = InternalStep.COMPLETE;
		}
	}

	//完成
	private void UpdateStep_COMPLETE()
	{
		if (OnComplete != null)
		{
			OnComplete(EffectNameKey);
		}

		// Returning to NONE keeps the callback from firing again on later frames.
		CurStep = InternalStep.NONE;
	}

}
