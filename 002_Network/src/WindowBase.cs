using UnityEngine;
using Singleton.Component;
using RenneRa.Window;

/// <summary>
/// Root of every window. A window is made hidden; OpenWindow and CloseWindow show and hide it, play
/// its open animation and keep an escape window on the escape list while it is shown.
/// </summary>
public class WindowBase : MonoBehaviour
{
	public WindowOpenAniType OpenAniType = WindowOpenAniType.NONE;

	protected WindowAnimator Animator;

	private bool IsEscape;

	public WindowID WndID { get; private set; }

	public bool IsShown { get; private set; }

	public WindowBase(WindowID WndID, bool IsEscape)
	{
		this.WndID = WndID;
		this.IsEscape = IsEscape;
	}

	/// <summary>
	/// Subclasses with an Awake of their own hide this one and call InitWindow themselves.
	/// </summary>
	private void Awake()
	{
		InitWindow();
	}

	protected virtual void InitWindow()
	{
		switch (OpenAniType)
		{
		case WindowOpenAniType.DEFAULT:
			Animator = gameObject.AddComponent<OpenWindowAnimator_Default>();
			break;
		case WindowOpenAniType.ALPHA_SIZE:
			Animator = gameObject.AddComponent<OpenWindowAnimator_AlphaSize>();
			break;
		case WindowOpenAniType.CUSTOM:
			Animator = GetComponent<WindowAnimator>();
			break;
		}

		IsShown = false;
		gameObject.SetActive(false);
	}

	protected void OpenWindow(bool isAnimation)
	{
		IsShown = true;
		gameObject.SetActive(true);

		if (IsEscape)
		{
			SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow(WndID, OnEscape);
		}

		if (isAnimation && null != Animator)
		{
			Animator.PlayAniOpen(null);
		}
	}

	protected void CloseWindow(bool isAnimation)
	{
		IsShown = false;

		if (IsEscape && SingletonComponent<WindowEscapeMgr>.IsValid())
		{
			SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow(WndID);
		}

		if (null != Animator)
		{
			Animator.PlayAniClose(OnCompleteCloseAni, !isAnimation);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A window shown again before its close animation ended stays shown.
	/// </summary>
	private void OnCompleteCloseAni()
	{
		if (!IsShown)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The back key hides through the window's own HideWindow, so its overrides run as for a button.
	/// </summary>
	private void OnEscape()
	{
		if (this is WindowOutGame)
		{
			((WindowOutGame)this).HideWindow(true);
		}
		else if (this is WindowInGame)
		{
			((WindowInGame)this).HideWindow(true);
		}
		else
		{
			CloseWindow(true);
		}
	}
}
