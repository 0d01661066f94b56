/*
 * Drives an Animator through three named states and calls a completion callback after a full
 * cycle. Once the delay is counted down in Update, it plays the Playing state, waits until layer 0
 * reports the Done state, switches to the Ready state and waits for that as well, then fires the
 * callback on the following frame. The names default to the public fields and SetStateName can
 * replace them before starting.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class GraphicComponentSimpleAnimator : MonoBehaviour {

	private enum InternalStep
	{
		NONE,
		DELAY_START,
		START_ANI,
		WAIT_ANI_DONE,
		END_ANI,
		COMPLETE
	}

	protected Animator _Animator;

	protected CallbackEmpty _OnComplete;

	private InternalStep CurStep;
	private float _DelayRemainTime;


	public string StateName_Ready	= "AniReady";
	public string StateName_Playing	= "AniPlaying";
	public string StateName_AniDone	= "AniDone";
	

	void Awake()
	{
		_Animator		= GetComponent<Animator>();
	}



	void Update()
	{
		UpdateStep();
	}

	public void SetStateName(string state_name_Ready, string state_name_Playing, string state_name_AniDone)
	{
		StateName_Ready		= state_name_Ready;
		StateName_Playing	= state_name_Playing;
		StateName_AniDone	= state_name_AniDone;
	}

	public void StartAnimation(CallbackEmpty OnComplete, float delay = 0)
	{
		_DelayRemainTime = delay;
		_OnComplete		= OnComplete;

		// Entered even for a zero delay: the first Update subtracts one frame's time and moves on,
		// so Play is called on the second Update.
		CurStep	= InternalStep.DELAY_START;
	}


	public void EndAnimation()
	{
		// The callback still waits until layer 0 reaches StateName_Ready, so it never fires if the
		// Animator does not enter that state.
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
			case InternalStep.COMPLETE		: 
				CurStep = InternalStep.NONE;
				if(_OnComplete != null)
				{
					CallbackEmpty onComplete = _OnComplete;
					// Cleared before the call, so a callback that starts the animation again keeps its own.
					_OnComplete = null;
					onComplete();
				}
			break;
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
		_Animator.Play(StateName_Playing);

		CurStep = InternalStep.WAIT_ANI_DONE;
	}


	private void UpdateStep_WAIT_ANI_DONE()
	{
		if(_Animator.GetCurrentAnimatorStateInfo(0).IsName(StateName_AniDone))
		{
			_Animator.Play(StateName_Ready);
			CurStep = InternalStep.END_ANI;
		}
	}

	private void UpdateStep_END_ANI()
	{
		if(_Animator.GetCurrentAnimatorStateInfo(0).IsName(StateName_Ready))
		{
			CurStep = InternalStep.COMPLETE;
		}
	}
}
