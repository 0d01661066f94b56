using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of named steps a window plays in order from its Update: each step runs its action once,
/// then waits (a time, a condition, an animation) before the next. UpdateStep tells whether the
/// steps are still playing.
/// </summary>
public class FlowController_InternalStep
{
	class Step
	{
		public string Name;
		public CallbackEmpty Action;
		public float WaitTime;
		public CallbackConditionChecker Condition;
		public Animation Anim;
		public string AnimName;
	}

	List<Step> Steps = new List<Step>();
	/// <summary>
	/// -1 means no steps are playing; otherwise it is the index of the current step.
	/// </summary>
	int Current = -1;
	bool Started;
	float Elapsed;
	bool Loop;
	CallbackEmpty OnComplete;

	public bool IsPlaying
	{
		get { return Current >= 0; }
	}

	public void AddStep_OneShot(string Name, CallbackEmpty Action)
	{
		Steps.Add(new Step { Name = Name, Action = Action });
	}

	public void AddStep_WaitTime(string Name, CallbackEmpty Action, float WaitTime)
	{
		Steps.Add(new Step { Name = Name, Action = Action, WaitTime = WaitTime });
	}

	public void AddStep_WaitCondition(string Name, CallbackEmpty Action, CallbackConditionChecker Condition)
	{
		Steps.Add(new Step { Name = Name, Action = Action, Condition = Condition });
	}

	public void AddStep_WaitAnimDone(string Name, CallbackEmpty Action, Animation Anim, string AnimName)
	{
		Steps.Add(new Step { Name = Name, Action = Action, Anim = Anim, AnimName = AnimName });
	}

	public void PlaySteps(CallbackEmpty OnComplete, bool Loop = false)
	{
		this.OnComplete = OnComplete;
		this.Loop = Loop;
		// With no steps, nothing plays, and OnComplete is never called.
		Current = (Steps.Count > 0) ? 0 : -1;
		Started = false;
	}

	public bool UpdateStep()
	{
		while (Current >= 0)
		{
			Step step = Steps[Current];
			// On its first frame a step runs its action and is checked with Elapsed at 0. A step
			// with no wait therefore finishes in that frame, and the loop starts the next one
			// straight away.
			if (!Started)
			{
				Started = true;
				Elapsed = 0f;
				if (step.Action != null)
					step.Action();
			}
			else
				Elapsed += Time.deltaTime;

			if (!IsDone(step))
				return true;

			Started = false;
			if (++Current >= Steps.Count)
			{
				// A looping list starts over, never calls OnComplete, and reports that it is still
				// playing.
				Current = Loop ? 0 : -1;
				if (!Loop && OnComplete != null)
					OnComplete();
				return Loop;
			}
		}
		return false;
	}

	bool IsDone(Step step)
	{
		// A condition is checked first, then an animation, then the wait time; only one of them
		// applies.
		if (step.Condition != null)
			return step.Condition();
		if (step.Anim != null)
			return !AnimationUtil.IsPlayingAnimation(step.Anim, step.AnimName);
		return Elapsed >= step.WaitTime;
	}
}
