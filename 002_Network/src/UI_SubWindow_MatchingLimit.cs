/*
 * Shows a sub-window whose only action, confirm, closes it. The static factory loads the out-game
 * prefab, instantiates it under the given parent, activates it and returns its component.
 */
using UnityEngine;

public class UI_SubWindow_MatchingLimit : SubWindowBase 
{


	public UI_SubWindow_MatchingLimit()
	{
	}

	#region Event
    private void Awake()
    {
    }

	public void OnBtnClicked_Confirm()
	{
		CloseSubWindow();
	}
#endregion




	public static UI_SubWindow_MatchingLimit CreateSubWindow(Transform parent)
	{
		GameObject _prefab = UIUtility.CreateWindow_OutGame("UISubWindow_MatchingLimit");
		GameObject _gameObject = GameObject.Instantiate(_prefab) as GameObject;
		_gameObject.transform.localScale = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		// Passing false keeps the local values, so the copied scale and zero position stay the
		// same after reparenting.
		_gameObject.transform.SetParent(parent, false);
		_gameObject.SetActive(true);
		UI_SubWindow_MatchingLimit _subWindow = _gameObject.GetComponent<UI_SubWindow_MatchingLimit>();
		return _subWindow;
	}
}
