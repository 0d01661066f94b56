using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on the window canvas: a press anywhere on it hides the shown tooltip.
/// </summary>
public class UIComponent_TooltipHide : MonoBehaviour, IPointerDownHandler
{
	public void OnPointerDown(PointerEventData eventData)
	{
		UIComponent_TooltipTarget.HideTooltip();
	}
}
