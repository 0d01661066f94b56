using UnityEngine;

/// <summary>
/// Plays a window's open and close animation; the close reports its end so the window can hide.
/// </summary>
public abstract class WindowAnimator : MonoBehaviour
{
	public abstract void PlayAniOpen(CallbackEmpty OnCompleteAni);

	public abstract void PlayAniClose(CallbackEmpty OnCompleteAni, bool bSkipAni);

	protected float linear(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value);
	}

	/// <summary>
	/// Passes the end a little and settles back, e.g. 0.9 to 1 peaks near 1.01.
	/// </summary>
	protected float easeOutBack(float start, float end, float value)
	{
		const float s = 1.70158f;
		end -= start;
		value -= 1f;
		return end * (value * value * ((s + 1f) * value + s) + 1f) + start;
	}
}
