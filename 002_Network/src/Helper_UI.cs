using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Null-safe setters for UI parts: a missing part is skipped, so callers need no checks.
/// </summary>
public static class Helper_UI
{
	public static void SetActive(GameObject _obj, bool _active)
	{
		// Unity's overloaded null check also treats a destroyed object as missing. Calling
		// SetActive only on a change skips a call that would do nothing.
		if (null != _obj && _obj.activeSelf != _active)
		{
			_obj.SetActive(_active);
		}
	}

	public static void SetActive(Component _comp, bool _active)
	{
		if (null != _comp)
		{
			SetActive(_comp.gameObject, _active);
		}
	}

	public static void SetText(Text _text, string _value)
	{
		if (null != _text)
		{
			// A null value shows as an empty text.
			_text.text = _value ?? string.Empty;
		}
	}

	public static string GetText(Text _text, string _default)
	{
		// The default is used only when the Text is missing. An empty text is returned as it is.
		return (null != _text) ? _text.text : _default;
	}

	public static void SetInteractive(Selectable _selectable, bool _interactable)
	{
		if (null != _selectable)
		{
			_selectable.interactable = _interactable;
		}
	}

	public static void SetImageFillAmount(Image _image, float _ratio)
	{
		if (null != _image)
		{
			// For example, 1.3 fills to 1 and -0.2 fills to 0.
			_image.fillAmount = Mathf.Clamp01(_ratio);
		}
	}

	public static void SetSprite(Image _image, Sprite _sprite)
	{
		if (null != _image)
		{
			// A null sprite clears the image.
			_image.sprite = _sprite;
		}
	}

	public static void SetToggleOn(Toggle _toggle, bool _is_on)
	{
		if (null != _toggle)
		{
			_toggle.isOn = _is_on;
		}
	}

	public static void SetSliderValue(Slider _slider, float _value)
	{
		if (null != _slider)
		{
			_slider.value = _value;
		}
	}
}
