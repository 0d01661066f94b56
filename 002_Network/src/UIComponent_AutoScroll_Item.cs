/*
 * Lays out one scrolling item as an icon and a text side by side and records the item's total
 * width for UIComponent_AutoScrollText. Init must run before itemWidth or itemRectTrans are read.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_AutoScroll_Item : MonoBehaviour
{
	public RectTransform iconRectTrans;
	public Text descText;
	
	/// <summary>
	/// Chooses the order: icon then text when true, text then icon when false.
	/// </summary>
	public bool isLeftIcon = true;
	
	[Range(1.0f, 10.0f)]
	public float interval = 5; 
	
	public RectTransform itemRectTrans { get; set; }
	public float itemWidth { get; private set; }

	float _iconWidth;
	float _textWidth;


	public void Init()
	{
		if( null == itemRectTrans )
			itemRectTrans 			= GetComponent<RectTransform>();

		_iconWidth 					= null != iconRectTrans ? iconRectTrans.rect.width : 0.0f;
		_textWidth 					= null != descText ? descText.preferredWidth : 0.0f;

		// Example: icon 40, preferred text width 200 and interval 5 give itemWidth 245. A missing
		// icon or text counts as 0.
		itemWidth 					= _iconWidth + _textWidth + interval;
		Align();
	}

	void Align()
	{
		if( isLeftIcon )
		{
			SetIconPosition( 0.0f );
			// The text starts after the icon plus the gap; with the numbers above it sits at x =
			// 45.
			SetTextPosition( _iconWidth + interval );
		}
		else
		{
			SetTextPosition( 0.0f );
			SetIconPosition( _textWidth + interval );
		}
	}

	private void SetIconPosition( float _pos_x )
	{
		if( null != iconRectTrans )
		{
			Vector2 anchoredPosition 	= iconRectTrans.anchoredPosition;
			anchoredPosition.x 			= _pos_x;
			iconRectTrans.anchoredPosition = anchoredPosition;
		}
	}

	private void SetTextPosition( float _pos_x )
	{
		if( null != descText )
		{
			Vector2 anchoredPosition 	= descText.rectTransform.anchoredPosition;
			anchoredPosition.x 			= _pos_x;
			descText.rectTransform.anchoredPosition = anchoredPosition;
		}
	}
}
