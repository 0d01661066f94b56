/*
 * Yes/no exit prompt. Opening registers OnEscape_Cancel with the escape manager so the back key
 * acts as Cancel, and closing removes the same delegate. Each button runs its handler from
 * SetButtonHandler once and then clears it. CreateSubWindow leaves the new object inactive.
 */
using UnityEngine;
using Singleton.Component;

public class UI_SubWindow_GameExit : SubWindowBase
{
	protected CallbackEmpty OnBtnClickHandler_Exit;
	protected CallbackEmpty OnBtnClickHandler_Cancel;

	public override void OpenSubWindow()
	{
		SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow( OnEscape_Cancel );
		base.OpenSubWindow();
	}

	public override void CloseSubWindow()
	{
		// Removing the same delegate that OpenSubWindow added keeps the escape entry paired with
		// the window being open.
		SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow( OnEscape_Cancel );
		base.CloseSubWindow();
	}

	void OnEscape_Cancel()
	{
		if ( null != OnBtnClickHandler_Cancel )
		{
			OnBtnClickHandler_Cancel();
			OnBtnClickHandler_Cancel = null;
		}
	}

	public void SetButtonHandler( CallbackEmpty Handler_Cancel, CallbackEmpty Handler_Exit )
	{
		OnBtnClickHandler_Exit = Handler_Exit;
		OnBtnClickHandler_Cancel = Handler_Cancel;
	}

	public void OnBtnClick_Exit()
	{
		if (null != OnBtnClickHandler_Exit) 
		{
			OnBtnClickHandler_Exit();
			OnBtnClickHandler_Exit = null;
		}
	}

	public void OnBtnClick_Cancel()
	{
		if (null != OnBtnClickHandler_Cancel) 
		{
			OnBtnClickHandler_Cancel();
			OnBtnClickHandler_Cancel = null;
		}
	}

	#region creator

	public static UI_SubWindow_GameExit CreateSubWindow( Transform parent )
	{
		GameObject prefab = UIUtility.CreateWindow_Ingame( "UISubWindow_GameExit" );
		GameObject go = Object.Instantiate( prefab ) as GameObject;
		UI_SubWindow_GameExit comp = go.GetComponent<UI_SubWindow_GameExit>();

		go.transform.localScale = prefab.transform.localScale;
		go.transform.localPosition = Vector3.zero;
		go.transform.SetParent( parent, false );
		// Unlike the other sub windows built the same way, this object is left inactive after
		// creation.
		go.SetActive( false );

		return comp;
	}

	#endregion
}
