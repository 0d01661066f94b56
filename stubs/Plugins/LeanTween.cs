// Stands in for LeanTween: moves and fades played over the frames' time, eased, then their completion called.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	easeOutQuint
}

public class LTDescr
{
	internal GameObject target;
	internal float time;
	internal float passed;
	internal Action<float> apply;
	internal LeanTweenType? ease;
	internal Action onComplete;

	public LTDescr setEase( LeanTweenType easeType )
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete( Action onComplete )
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr cancel()
	{
		LeanTween.s_tweens.Remove( this );
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	internal static readonly List<LTDescr> s_tweens = new List<LTDescr>();
	private static LeanTween s_instance;

	public static LTDescr move( GameObject gameObject, Vector3 to, float time )
	{
		Transform transform = gameObject.transform;
		Vector3 from = transform.position;
		return Add( gameObject, time, r => transform.position = from + ( to - from ) * r );
	}

	public static LTDescr alphaCanvasGroup( GameObject gameObject, float to, float time )
	{
		CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
		float from = group != null ? group.alpha : to;
		return Add( gameObject, time, r => { if( group != null ) group.alpha = from + ( to - from ) * r; } );
	}

	private static LTDescr Add( GameObject gameObject, float time, Action<float> apply )
	{
		if( s_instance == null )
		{
			var go = new GameObject( "~LeanTween" );
			DontDestroyOnLoad( go );
			s_instance = go.AddComponent<LeanTween>();
		}
		var tween = new LTDescr { target = gameObject, time = time, apply = apply };
		s_tweens.Add( tween );
		return tween;
	}

	private void Update()
	{
		foreach( var tween in s_tweens.ToArray() )
		{
			if( !s_tweens.Contains( tween ) )
				continue;
			if( tween.target == null )
			{
				s_tweens.Remove( tween );
				continue;
			}
			tween.passed += Time.deltaTime;
			float ratio = tween.time <= 0f ? 1f : Mathf.Clamp01( tween.passed / tween.time );
			tween.apply( tween.ease == LeanTweenType.easeOutQuint ? 1f - Mathf.Pow( 1f - ratio, 5f ) : ratio );
			if( ratio < 1f )
				continue;
			s_tweens.Remove( tween );
			if( tween.onComplete != null )
				tween.onComplete();
		}
	}
}
