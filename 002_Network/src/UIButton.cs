using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that sounds the common click when it is pressed while it can be.
/// </summary>
public class UIButton : Button
{
	public override void OnPointerClick(PointerEventData eventData)
	{
		if (interactable)
		{
			PlaySound_UI.Play(PlaySound_UI.UISoundType.BUTTON_CLICK_DEFAULT);
		}
		base.OnPointerClick(eventData);
	}
}
