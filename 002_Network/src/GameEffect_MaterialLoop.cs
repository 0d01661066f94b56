/*
 * Effect whose stop request immediately reports completion under its name key.
 */
using UnityEngine;

public class GameEffect_MaterialLoop: GameEffect
{
	public GameEffect_MaterialLoop()
	{
	}

	public override void StopEffect()
	{
		OnComplete(EffectNameKey);
	}
}
