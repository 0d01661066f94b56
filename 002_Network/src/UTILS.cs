using UnityEngine;
using UnityEngine.EventSystems;

public static class UTILS
{
	/// <summary>
	/// UI input needs one EventSystem; it is made once and kept across scene loads.
	/// </summary>
	public static void CheckEventSystem()
	{
		if (null == EventSystem.current)
		{
			GameObject go = new GameObject("EventSystem");
			go.AddComponent<EventSystem>();
			go.AddComponent<StandaloneInputModule>();
			Object.DontDestroyOnLoad(go);
		}
	}
}
