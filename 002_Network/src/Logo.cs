/*
 * Shows the logo by loading its sprite and running a CanvasFadeEffect. When the fade-out ends, it
 * clears the callbacks and moves to the next scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Singleton.Data;

public class Logo : MonoBehaviour, IPointerClickHandler
{
	bool useGoogleSplash = false;

	public Image _LogoImage = null;
	public CanvasFadeEffect fadeProcess = null;


	private bool _isCompleteFadeIn = false;

	//=========================================================
	void Awake()
	{
		ExceptionHandler.Create();
		CrashReporter.Send();
		FocusHandler.Create();
	}
	void OnEnable()
	{
		if (null != _LogoImage)
		{
			Sprite sprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.START_LOGO, "logo");
			_LogoImage.sprite = sprite;
		}

		StartCoroutine(ShowSplash());
	}

	IEnumerator ShowSplash()
	{
		// The fade is started one frame after OnEnable.
		yield return null;

		if (null != fadeProcess)
		{
			fadeProcess.SetCallback(OnCompleteFadeIn, OnEscapeProcess);
			fadeProcess.StartFadeProcess();
		}
	}
	IEnumerator PlayMovie()
	{

		yield return null;
	}


	void OnDisable()
	{
		Clear();
	}



	void OnCompleteFadeIn() { _isCompleteFadeIn = true; }

	void OnEscapeProcess()
	{
		Clear();

		// Clear runs first so the fade holds no callback into this object once the scene changes.
		LoadTaskMgr.NextScene(LoadPageType.None);
	}


	void Clear()
	{
		_isCompleteFadeIn = false;

		if (null != fadeProcess)
		{
			// Detaching the callbacks keeps a fade that finishes after disable from triggering a
			// scene change.
			fadeProcess.SetCallback(null, null);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("on click !");
	}
}
