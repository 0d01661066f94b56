using UnityEngine;

/// <summary>
/// The tutor's speech bubble: a line of the tutorial, read until the player touches it.
/// </summary>
public class UI_Window_Tutorial_SpeechBubble : MonoBehaviour
{
	protected UIComponent_Tutorial_SpeechBubble Bubble;

	public string MessageKey { get; private set; }
	public bool IsRead { get; private set; }

	public static UI_Window_Tutorial_SpeechBubble CreateWindow(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateWindow_Ingame("UI_Window_Tutorial_SpeechBubble"));
		go.transform.SetParent(parent, false);
		UI_Window_Tutorial_SpeechBubble wnd = go.GetComponent<UI_Window_Tutorial_SpeechBubble>();
		wnd.Bubble = UIComponent_Tutorial_SpeechBubble.CreateComponenet(go.transform);
		// The window is hidden only after its bubble has been created under it.
		go.SetActive(false);
		return wnd;
	}

	public void ShowMessage(string LocalKey)
	{
		MessageKey = LocalKey;
		// IsRead resets for each new line, and only OnBtnClick_Next sets it.
		IsRead = false;
		gameObject.SetActive(true);
		Bubble.gameObject.SetActive(true);
		Bubble.SetText(LocalKey);
		Bubble.StartAnim();
	}

	public void OnBtnClick_Next()
	{
		IsRead = true;
		Bubble.CloseAnim();
		// The whole window goes inactive right after CloseAnim is called.
		gameObject.SetActive(false);
	}
}
