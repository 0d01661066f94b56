/*
 * Fades a CanvasGroup's alpha up to 1, holds it there, then fades it back to 0, all timed on
 * unscaled time so a zero timescale does not stall the fade. StartFadeProcess runs the full in,
 * hold and out sequence, while ForceOut cuts it short and fades out from whatever alpha is
 * showing. The callbacks given to SetCallback fire after the fade-in and after the fade-out, and
 * the fade-out callback fires from either path. The stored enumerators act as running flags, so
 * repeated start calls are ignored while one is active.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(CanvasGroup))]
public class CanvasFadeEffect : MonoBehaviour {

	private CanvasGroup _canvasGroup = null;

	private Action _completeFadeInFunc = null;
	private Action _completeFadeOutFunc = null;

	private IEnumerator _processFade = null;
	private IEnumerator _processForceOut = null;

	// fade in 효과 시간.
	[Range(0.1f, 10.0f)]
	public float fadeInTransTime = 1.0f;
	// fade in 효과가 끝나고 다음 효과( fade out )가 시작되기 전까지의 고정 대기 시간.
	[Range(0.1f, 10.0f)]
	public float fixedTime = 3.0f;
	// fade out 효과 시간.
	[Range(0.1f, 10.0f)]
	public float fadeOutTransTime = 1.0f;


	//====================================================================
	// MonoBehaviour Life cycle Method
	//====================================================================
	void Awake()
	{
		_canvasGroup = GetComponent<CanvasGroup>();
		// Starting at 0 means the first fade-in always begins from fully transparent.
		_canvasGroup.alpha = 0.0f;
	}

	void OnDisable()
	{
		// Clearing the flags here keeps a later StartFadeProcess or ForceOut from being blocked
		// after the component is disabled.
		_processFade = null;
		_processForceOut = null;
	}


	//====================================================================
	// Public Method
	//====================================================================
	// 완료시 콜백 함수 설정
	public void SetCallback(Action _complete_fade_in, Action _complete_fade_out)
	{
		_completeFadeInFunc = _complete_fade_in;
		_completeFadeOutFunc = _complete_fade_out;
	}
	// 페이드 시작
	public void StartFadeProcess()
	{
		if (null == _processFade)
		{
			// Unity cannot start a coroutine on an inactive GameObject, so the object is activated
			// first.
			if (false == this.gameObject.activeSelf)
				this.gameObject.SetActive(true);

			_processFade = OnProcess_Fade();
			StartCoroutine(_processFade);
		}
	}
	// 강제 종료
	public void ForceOut()
	{
		if (null == _processForceOut)
		{
			// The running fade is stopped first, so its fade-in callback cannot fire afterwards
			// and two coroutines never write alpha at once.
			StopFadeProcess();

			_processForceOut = OnProcess_ForceOut();
			StartCoroutine(_processForceOut);
		}
	}
	//====================================================================
	// Inner Core Method
	//====================================================================
	void StopFadeProcess()
	{
		if (null != _processFade)
		{
			StopCoroutine(_processFade);
			_processFade = null;
		}
	}


	// 페이드 인 아웃 효능.
	IEnumerator OnProcess_Fade()
	{
		if (null == _canvasGroup)
		{
			Debug.LogError("CanvasFadeEffect. CanvasGroup is null.");

			if (null != _completeFadeOutFunc)
				_completeFadeOutFunc();

			_processFade = null;
			yield break;
		}

		// fade in
		float start = _canvasGroup.alpha;
		float factor = 0.0f;

		while (factor < 1.0f)
		{
			// The factor grows by real elapsed time over the duration. With fadeInTransTime 1.0 at
			// about 60 frames a second, the loop ends after about 60 frames.
			factor += Time.unscaledDeltaTime / fadeInTransTime;
			factor = ExtendMath.Clamp01(factor);

			_canvasGroup.alpha = ExtendMath.Lerp(start, 1.0f, factor);

			yield return null;
		}

		if (null != _completeFadeInFunc)
			_completeFadeInFunc();


		// fix time
		if (0.0f < fixedTime)
			yield return new WaitForSecondsRealtime(fixedTime);


		// fade out
		factor = 0.0f;

		while (factor < 1.0f)
		{
			factor += Time.unscaledDeltaTime / fadeOutTransTime;
			factor = ExtendMath.Clamp01(factor);

			// The fade-out always starts from 1, because the fade-in just finished there.
			_canvasGroup.alpha = ExtendMath.Lerp(1.0f, 0.0f, factor);

			yield return null;
		}

		if (null != _completeFadeOutFunc)
			_completeFadeOutFunc();

		_processFade = null;
	}
	// 강제 아웃 효능.
	IEnumerator OnProcess_ForceOut()
	{
		// The fade starts from the current alpha, so a half-finished fade-in shrinks smoothly
		// rather than jumping.
		float start = _canvasGroup.alpha;
		float factor = 0.0f;

		while (factor < 1.0f)
		{
			factor += Time.unscaledDeltaTime / fadeOutTransTime;
			factor = ExtendMath.Clamp01(factor);

			_canvasGroup.alpha = ExtendMath.Lerp(start, 0.0f, factor);

			yield return null;
		}

		if (null != _completeFadeOutFunc)
			_completeFadeOutFunc();

		_processForceOut = null;
	}
}
