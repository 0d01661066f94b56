using RenneRa.Window;
using UnityEngine;

/// <summary>
/// A window known by its WindowID. The factory that makes it calls Setup once, which runs
/// InitWindow (a window's own Awake may stand in the way of one here); OpenWindow and CloseWindow
/// show and hide its object.
/// </summary>
public class WindowBase : MonoBehaviour
{
	public WindowID WndID { get; private set; }
	public bool IsEscape { get; private set; }
	public bool IsShown { get; private set; }

	private bool _isSetup = false;

	public WindowBase(WindowID WndID, bool IsEscape)
	{
		this.WndID = WndID;
		this.IsEscape = IsEscape;
	}

	public void Setup()
	{
		if (false == _isSetup)
		{
			_isSetup = true;
			InitWindow();
		}
	}

	protected virtual void InitWindow()
	{
	}

	// The open and close animations come with the window framework; these show and hide at once.
	protected void OpenWindow(bool isAnimation)
	{
		IsShown = true;
		gameObject.SetActive(true);
	}

	protected void CloseWindow(bool isAnimation)
	{
		IsShown = false;
		gameObject.SetActive(false);
	}
}
