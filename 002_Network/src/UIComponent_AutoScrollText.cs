/*
 * Scrolls a row of text items from right to left inside this RectTransform's width, one item at a
 * time. Enabling measures the view once and initializes every item. It parks every item after the
 * first just past the right edge, then loops over the items forever with a coroutine. Each item
 * moves left a few units per frame until it reaches a stopping point from GetMaxPosX. Once it has
 * fully left the view, it is parked on the right again and hidden. Disabling puts every item back
 * at x = 0, clears the measured width and stops all coroutines.
 */
using UnityEngine;
using System.Collections;

public class UIComponent_AutoScrollText : MonoBehaviour
{
	public UIComponent_AutoScroll_Item[] itemArray;

	[Range(0.1f, 2.0f)]
	[SerializeField] float AnimVelocity;
	[Range(0.0f, 50.0f)]
	[SerializeField] float TextInterval;
	
	/// <summary>
	/// Width of this view, measured on first use and reset to 0 by StopScroll so the next enable
	/// measures it again.
	/// </summary>
	private float _viewWidth;
		

	void OnEnable()
	{
		StartScroll();
	}

	void OnDisable()
	{
		StopScroll();
	}

	void StartScroll()
	{
		// InItData must run first so each item's itemRectTrans and itemWidth exist before HideText
		// and GetMaxPosX read them.
		InItData();
		HideText();
		StartCoroutine(OnProcess_Start());
	}

	void StopScroll()
	{
		_viewWidth 							= 0.0f;

		Vector2 anchoredPosition 			= Vector2.zero;

		int arrayCount = itemArray.Length;
		for( int i = 0 ; i < arrayCount ; i++ )
		{
			if( null == itemArray[i] )
				continue;

			anchoredPosition 					= itemArray[i].itemRectTrans.anchoredPosition;
			anchoredPosition.x 					= 0.0f;
			itemArray[i].itemRectTrans.anchoredPosition 	= anchoredPosition;
		}

		StopAllCoroutines();
	}

	private void InItData()
	{
		// Measures only while the cached width is zero or less, so a layout change while enabled
		// is not picked up.
		if( _viewWidth <= 0 )
		{
			_viewWidth 							= GetComponent<RectTransform>().rect.width;
		}

		int arrayCount 							= itemArray.Length;
		for ( int i = 0; i < arrayCount; i++ )
		{
			if( null != itemArray[i] )
			{
				Helper_UI.SetActive(itemArray[i], true);
				itemArray[i].Init();
			}
		}
	}

	IEnumerator OnProcess_Start()
	{
		int count 					= itemArray.Length;
		if( count == 0 )
			yield break;

		// Loops until StopScroll or disabling stops it; an empty array exits early instead.
		while(true)
		{
			for( int i = 0 ; i < count ; i++ )
			{
				Helper_UI.SetActive(itemArray[i], true);
				yield return StartCoroutine( OnProcess_AutoScroll(i, GetMaxPosX(i)) );
				StartCoroutine( OnProcess_AutoScroll(i, GetMaxPosX(i)) );
			}
		}
	}

	IEnumerator OnProcess_AutoScroll(int _index, float _max_posX)
	{
		if( null != itemArray[_index].itemRectTrans )
		{
			Vector2 pos				 				= itemArray[_index].itemRectTrans.anchoredPosition;
		
			// Stops after the first frame where x drops below the target. With a width-based
			// target of -150 and a step of 0.56, x ends just under -150.
			while( _max_posX <= pos.x )
			{
                pos.x 								-= GetScreenRatio();
				itemArray[_index].itemRectTrans.anchoredPosition 	= pos;
				yield return null;
			}
		
			if ( pos.x < 0.0f )
			{        
				// Parks and hides an item only once it has moved at least its own width left of 0,
				// i.e. fully out of view.
				if( itemArray[_index].itemWidth <= Mathf.Abs(itemArray[_index].itemRectTrans.anchoredPosition.x) )			
				{
					SetViewPosition(_index);
					Helper_UI.SetActive(itemArray[_index], false);
				}
			}
		}
	}

	void HideText()
	{
		int arrayCount 							= itemArray.Length;
		for( int i = 0 ; i < arrayCount ; i++ )
		{
			// Item 0 stays visible at its current position so the first pass starts it from where
			// it was laid out.
			if( i == 0 )
				continue;
			
			Helper_UI.SetActive(itemArray[i], false);
			SetViewPosition(i);
		}
	}

	void SetViewPosition(int _index)
	{
		if( _index < itemArray.Length )
		{
			if( null != itemArray[_index] )
			{
				Vector2 anchoredPosition 							= itemArray[_index].itemRectTrans.anchoredPosition;
				// Example: view width 400 and TextInterval 20 place the item at x = 420, just
				// beyond the right edge.
				anchoredPosition.x 									= _viewWidth + TextInterval;
				itemArray[_index].itemRectTrans.anchoredPosition 	= anchoredPosition;
			}
		}
	}

	float GetMaxPosX(int _index)
	{
		// By default the target is -itemWidth, which lets the item scroll fully off the left edge.
		float result 				= itemArray[_index].itemWidth;

		if( null != itemArray[_index].itemRectTrans )
		{
			if( 0.0f <= itemArray[_index].itemRectTrans.anchoredPosition.x )
			{
				// An item wider than the view stops once its right edge meets the view's right
				// edge. View 400 and item 600 give a target of -200.
				if( _viewWidth < itemArray[_index].itemWidth )
					result 				= itemArray[_index].itemWidth - _viewWidth;
				else
				{
					float remain_width  = _viewWidth - itemArray[_index].itemWidth;
					// A narrower item starting right of view width minus item width stops there,
					// fully visible. View 400, item 150 and x = 420 return 250, which is positive,
					// so the item is not parked afterwards.
					if( remain_width < itemArray[_index].itemRectTrans.anchoredPosition.x )
						return remain_width;
				}
			}
		}

		return result * -1f;
	}


	float GetScreenRatio()
	{
		float default_ratio 				= 1.0f;
		
		// The step is per frame, not per second, scaled by height / width. At 1920x1080 with
		// AnimVelocity 1 it is 0.5625 units per frame.
		float screen_ratio 					= (float)Screen.height / (float)Screen.width;
		float AnimVelocity_ratio 			= AnimVelocity * screen_ratio;
		
		float final 						= AnimVelocity_ratio/default_ratio;
		
		return final;
	}
}
