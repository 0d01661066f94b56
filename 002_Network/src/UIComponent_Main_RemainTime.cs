using UnityEngine;

/// <summary>
/// How long the game has run, in the system menu.
/// </summary>
public class UIComponent_Main_RemainTime : MonoBehaviour
{
	public void SetRemainTime()
	{
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Time_Text", System.TimeSpan.FromSeconds((int)Time.timeSinceLevelLoad).ToString());
	}
}
