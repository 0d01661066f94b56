using UnityEngine;

/// <summary>
/// Passes the application's pause and focus events on to the controllers and platform managers
/// that react to them. One handler lives across all scenes.
/// </summary>
public class FocusHandler : MonoBehaviour
{
	private static FocusHandler _instance;

	public static void Create()
	{
		if (null == _instance)
		{
			GameObject go = new GameObject("FocusHandler");
			_instance = go.AddComponent<FocusHandler>();
			DontDestroyOnLoad(go);
		}
	}

	/// <summary>
	/// Only going to the background marks the pause time, so the time away is measured from it;
	/// the sign-in SDK and analytics hear both ways.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
			PatchController.OnPause(pause);
		HSPMgr.OnPause(pause);
		TCAnalyticsMgr.OnPause(pause);
	}

	void OnApplicationFocus(bool focus)
	{
		if (focus)
			PatchController.OnFocus(focus);
	}
}
