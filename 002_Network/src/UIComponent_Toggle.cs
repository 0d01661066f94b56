/*
 * Wraps a Unity Toggle and mirrors an on or off state onto optional visuals: colours for an image
 * and a text, a pair of objects, and a looping animation.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class UIComponent_Toggle : MonoBehaviour
{
	public Toggle	toggle			{ get; private set; }
	public Image	changeImage		= null;
	public Text		changeText		= null;
	public Color	onColor;
	public Color	offColor;
	public GameObject	OnObject	= null;
	public GameObject	OffObject	= null;
	public string	onAni			= null;
	public string	offAni			= null;
	protected Animation _Anim		= null;
	/**
		[toggle]
		isToggleOn = true 이면 changeImage 의 Color 를 onColor 로 바꾼다.
		isToggleOn = false 이면 changeImage 의 Color 를 offColor 로 바꾼다.
	*/

	public void SetToggleOn(bool _is_on)
	{
		if (null != toggle)
			toggle.isOn = _is_on;
	}

	public void UpdateToggleUI(bool _is_on)
	{
		// Each visual is skipped when unassigned, and the same two colours serve both the image
		// and the text.
		if (null != changeImage)
			changeImage.color		= _is_on ? onColor : offColor;

		if (null != changeText)
			changeText.color		= _is_on ? onColor : offColor;

		if (null != OnObject)
			OnObject.SetActive(_is_on);

		if (null != OffObject)
			OffObject.SetActive(!_is_on);

		if (null != _Anim)
			AnimationUtil.PlayAnimation(_Anim, _is_on ? onAni : offAni, WrapMode.Loop, 1.0f);
	}

	public bool IsToggleOn()
	{
		if (null != toggle)
			return toggle.isOn;

		return false;
	}

	void Awake()
	{
		if (null == toggle)
			toggle		= GetComponent<Toggle>();

		// The Animation component is cached only when both clip names are set, so UpdateToggleUI
		// plays nothing otherwise.
		if( (null == _Anim) && !string.IsNullOrEmpty(onAni) && !string.IsNullOrEmpty(offAni))
			_Anim		= GetComponent<Animation>();
	}
}
