using UnityEngine;

/// <summary>
/// The tutor standing by the speech bubble, with the look the line calls for.
/// </summary>
public class UI_Window_Tutorial_Character : MonoBehaviour
{
	public string Face { get; private set; }

	public static UI_Window_Tutorial_Character CreateWindow(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateWindow_Ingame("UI_Window_Tutorial_Character"));
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		return go.GetComponent<UI_Window_Tutorial_Character>();
	}

	public void SetFace(string Face)
	{
		this.Face = Face;
		AnimationUtil.PlayAnimation(GetComponent<Animation>(), "Tutorial_Character_" + Face, WrapMode.Loop);
	}
}
