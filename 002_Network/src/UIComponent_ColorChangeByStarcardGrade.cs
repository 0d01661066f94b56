using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints a star card window's part by the card: black cards in black, the others by the grade's
/// frame tier (C, B, A, S as the card frames pair the grades).
/// </summary>
public class UIComponent_ColorChangeByStarcardGrade : MonoBehaviour
{
	private static readonly string[] TierColors = { "9E9E9E", "6FB7FF", "C78BFF", "FFD24A" };

	public void ChangeColor(GDE_StarCardType _card_type, GDE_StarCardGrade _grade)
	{
		Graphic graphic = GetComponent<Graphic>();
		if (null == graphic)
			return;

		if (GDE_StarCardType.BLACK == _card_type)
		{
			graphic.color = UIUtility.HexToColor("323232");
			return;
		}
		int tier = Mathf.Clamp(((int)_grade - 1) / 2, 0, TierColors.Length - 1);
		graphic.color = UIUtility.HexToColor(TierColors[tier]);
	}
}
