/*
 * Runs one legacy Animation clip through a per-frame step machine and calls a completion callback
 * once it ends. StartAnimation either plays at once or, with a positive delay, hides an optional
 * target object until Update has counted the delay down. Update polls the clip until it stops
 * playing, fires the callback and returns to idle one frame later; EndAnimation jumps straight to
 * the callback step from any step.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class GraphicComponentSimpleAnimation : MonoBehaviour {

	private enum InternalStep
	{
		NONE,
		DELAY_START,
		START_ANI,
		WAIT_ANI_DONE,
		END_ANI,
		COMPLETE
	}

	protected Animation _Animation;

	protected CallbackEmpty _OnComplete;

	protected GameObject	GoAnimTarget;


	protected string PlayAnimName	= "Play";
	protected WrapMode PlayingMode = WrapMode.Once;

	/// <summary>
	/// Starts as NONE, the enum default, so Update does nothing before the first StartAnimation.
	/// </summary>
	private InternalStep CurStep;
	private float _DelayRemainTime;
	
	

	void Awake()
	{
		_Animation		= GetComponent<Animation>();
	}



	void Update()
	{
		UpdateStep();
	}



	public void StartAnimation(string AniName, WrapMode mode, CallbackEmpty OnComplete, float delay = 0, GameObject AnimTarget = null)
	{
		PlayAnimName 	= AniName;
		PlayingMode		= mode;
		_DelayRemainTime = delay;
		_OnComplete		= OnComplete;

		// With no delay GoAnimTarget keeps its previous value and nothing is hidden.
		if(delay > 0)
		{
			GoAnimTarget	= AnimTarget;
			if(GoAnimTarget != null)
			GoAnimTarget.gameObject.SetActive(false);

			CurStep	= InternalStep.DELAY_START;
			return;
		}

		AnimationUtil.PlayAnimation(_Animation, PlayAnimName, PlayingMode);

		CurStep = InternalStep.WAIT_ANI_DONE;
	}


	public void EndAnimation()
	{
		CurStep = InternalStep.END_ANI;
	}



	private void UpdateStep()
	{
		switch(CurStep)
		{
			case InternalStep.DELAY_START	: UpdateStep_DELAY_START();		break;
			case InternalStep.START_ANI		: UpdateStep_START_ANI();		break;
			case InternalStep.WAIT_ANI_DONE	: UpdateStep_WAIT_ANI_DONE();	break;
			case InternalStep.END_ANI		: UpdateStep_END_ANI();			break;	
			case InternalStep.COMPLETE		: CurStep = InternalStep.NONE;	break;
		}
	}


	private void UpdateStep_DELAY_START()
	{
		_DelayRemainTime -= Time.deltaTime;

		if(_DelayRemainTime <= 0)
			CurStep = InternalStep.START_ANI;
	}


	private void UpdateStep_START_ANI()
	{
		if(GoAnimTarget != null)
		GoAnimTarget.gameObject.SetActive(true);

		AnimationUtil.PlayAnimation(_Animation, PlayAnimName, PlayingMode);

		CurStep = InternalStep.WAIT_ANI_DONE;
	}


	private void UpdateStep_WAIT_ANI_DONE()
	{
		// A looping WrapMode keeps IsPlaying true, so such a run ends only through EndAnimation.
		if(_Animation.IsPlaying(PlayAnimName) == false)
		{
			CurStep = InternalStep.END_ANI;
		}
	}

	private void UpdateStep_END_ANI()
	{
		CurStep = InternalStep.COMPLETE;

		if(_OnComplete != null)
		{
			CallbackEmpty onComplete = _OnComplete;
			// Cleared before the call so a later END_ANI cannot fire the same callback twice.
			_OnComplete = null;
			onComplete();
		}
	}
}
