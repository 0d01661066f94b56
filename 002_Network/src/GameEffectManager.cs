using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The effects playing on one object (a square, a player, the map), by effect name. An effect is
/// made from its prefab under Resources/Effect and destroyed when it reports completion.
/// </summary>
public class GameEffectManager : MonoBehaviour
{
	List<GameEffect> Effects = new List<GameEffect>();

	public void CreateEffect(string EffectName, float Delay)
	{
		if (Delay > 0f)
			StartCoroutine(CreateEffectLater(EffectName, Delay));
		else
			PlayEffect(EffectName);
	}

	IEnumerator CreateEffectLater(string EffectName, float Delay)
	{
		yield return new WaitForSeconds(Delay);
		PlayEffect(EffectName);
	}

	void PlayEffect(string EffectName)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("Effect/" + EffectName));
		go.name = EffectName;
		go.transform.SetParent(transform, false);
		GameEffect effect = go.GetComponent<GameEffect>();
		Effects.Add(effect);
		effect.PlayEffect(EffectName, OnEffectComplete);
	}

	public void StopEffect(string EffectName)
	{
		foreach (GameEffect effect in Effects.ToArray())
			if (effect != null && effect.name == EffectName)
				effect.StopEffect();
	}

	void OnEffectComplete(string EffectName)
	{
		GameEffect effect = Effects.Find(e => e != null && e.name == EffectName);
		if (effect != null)
		{
			Effects.Remove(effect);
			Destroy(effect.gameObject);
		}
	}
}
