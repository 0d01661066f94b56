/*
 * Moves and scales the object between two local poses while playing, using the blend factor from
 * GetAniTime; StopAni freezes it, and ResetAni only zeroes the clock without moving the object.
 */
using UnityEngine;

public class GraphicComponent_Animator_Move : MonoBehaviour {

	public enum LoopType { LOOP, PINGPONG, SIN, CURVE }
	public Vector3 PosFrom;
	public Vector3 PosTo;
	public Vector3 ScaleFrom = Vector3.one;
	public Vector3 ScaleTo = Vector3.one;
	public AnimationCurve Curve = new AnimationCurve();
	public float Duration = 1f;

	public LoopType Loop;

	protected bool IsPlaying;
	protected float UpdateTime;

	// Use this for initialization
	void Awake () 
	{
		transform.localPosition = PosFrom;
		transform.localScale = ScaleFrom;
	}

	public void PlayAni()
	{
		IsPlaying = true;
	}

	public void StopAni()
	{
		IsPlaying = false;
	}

	public void ResetAni()
	{
		UpdateTime = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsPlaying == true)
		{
			UpdateTime += Time.deltaTime;

			float time = GetAniTime();
			transform.localPosition = Vector3.Lerp(PosFrom, PosTo, time);
			transform.localScale = Vector3.Lerp(ScaleFrom, ScaleTo, time);
		}
	}

	float GetAniTime()
	{
		float time = 0f;
		if (Loop == LoopType.PINGPONG)
		{
			// With Duration 2 and UpdateTime 3, PingPong gives 1 and time 0.5; LOOP gives the same
			// value here.
			time = Mathf.PingPong(UpdateTime, Duration) / Duration;
		}
		else if (Loop == LoopType.SIN)
		{
			// Ranges from -1 to 1, and Vector3.Lerp clamps to 0..1, so the negative half holds the
			// From pose.
			time = Mathf.Sin(UpdateTime * Mathf.PI * 2.0f / Duration);
		}
		else if (Loop == LoopType.LOOP)
		{
			time = Mathf.Repeat(UpdateTime, Duration) / Duration;
		}
		else if (Loop == LoopType.CURVE)
		{
			float tempTime = Mathf.Repeat(UpdateTime, Duration) / Duration;
			time = Curve.Evaluate(tempTime);
		}

		return time;
	}
}
