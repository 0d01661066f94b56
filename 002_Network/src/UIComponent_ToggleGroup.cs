/*
 * Routes clicks from an array of toggles, addressed by index, to one callback. OnClickToggle
 * refreshes the clicked toggle's visuals for either state, but only a toggle that ends up on fires
 * eventClickToggle, hides any tooltip and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ToggleGroup))]
public class UIComponent_ToggleGroup : MonoBehaviour
{
	public UIComponent_Toggle[] toggleArray;	
	public PlaySound_UI.UISoundType SndType = PlaySound_UI.UISoundType.TAB_CLICK_DEFAULT;

	/**
		[listener by unity system]
	*/
	public	System.Action<int, Toggle> eventClickToggle = null;
	public	void		OnClickToggle(int _index)
	{
		if (IsToggleIndex(_index))
		{
			UIComponent_Toggle toggle	= toggleArray[_index];

			if( null != toggle )
			{
				bool isToggleOn				= toggle.IsToggleOn();

				toggleArray[_index].UpdateToggleUI(isToggleOn);

				if (isToggleOn)
				{
					if(null != eventClickToggle)
						eventClickToggle(_index, toggleArray[_index].toggle);

					UIComponent_TooltipTarget.HideTooltip();

					PlaySound_UI.Play(SndType, false);
				}
			}
		}
	}

	public		void		SetToggleOn(int _index)
	{
		if(IsToggleIndex(_index))
			toggleArray[_index].SetToggleOn(true);
	}

	public		void		Clear()
	{
		eventClickToggle = null;
	}

	/// <summary>
	/// Compares by reference against the Unity Toggle held at that index; an out-of-range index
	/// gives false.
	/// </summary>
	public		bool		IsSameToggle(int _index, Toggle _toggle)
	{
		if(IsToggleIndex(_index))
			return toggleArray[_index].toggle == _toggle;

		return false;
	}

	private		bool		IsToggleIndex(int _index)
	{
		// toggleArray must be assigned, because its Length is read on every index check.
		return 0 <= _index  && _index < toggleArray.Length;
	}

}
