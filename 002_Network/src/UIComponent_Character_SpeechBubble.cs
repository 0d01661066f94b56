using System.Collections;
using UnityEngine;
using common.logic.game;

/// <summary>
/// A line spoken by an office character: shown beside the character, on the side it faces, for as
/// long as the line's voice lasts.
/// </summary>
public class UIComponent_Character_SpeechBubble : UILinker
{
	private static readonly Vector3 Offset = new Vector3(60f, 120f, 0f);

	public void ShowSpeechBubble(Vector3 _char_pos, LookDirection _char_dir, string _speech, float _length)
	{
		LinkAllComponent();
		Helper_Linker.SetText(this, "Speech_Text", _speech);
		Vector3 offset = Offset;
		if (LookDirection.Right == _char_dir)
			offset.x = -offset.x;
		transform.localPosition = _char_pos + offset;
		gameObject.SetActive(true);

		StopAllCoroutines();
		StartCoroutine(HideAfter(_length));
	}

	private IEnumerator HideAfter(float _length)
	{
		yield return new WaitForSeconds(_length);
		gameObject.SetActive(false);
	}

	public static UIComponent_Character_SpeechBubble CreateComponent(Transform _parent)
	{
		return UIUtility.Attach<UIComponent_Character_SpeechBubble>(UIUtility.CreateComponent_OutGame("UIComponent_Character_SpeechBubble"), _parent, false);
	}
}
