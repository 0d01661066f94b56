using UnityEngine;

/// <summary>
/// One effect object played by a GameEffectManager; it reports its name when it is over, and
/// the manager then removes it. A plain effect lasts until it is stopped.
/// </summary>
public class GameEffect : MonoBehaviour
{
	protected string EffectNameKey;
	protected CallbackString OnComplete;

	void Awake()
	{
		InitGameEffect();
	}

	protected virtual void InitGameEffect()
	{
	}

	public virtual void PlayEffect(string EffectNameKey, CallbackString OnComplete)
	{
		this.EffectNameKey = EffectNameKey;
		this.OnComplete = OnComplete;
	}

	public virtual void StopEffect()
	{
		if (OnComplete != null)
			OnComplete(EffectNameKey);
	}
}
