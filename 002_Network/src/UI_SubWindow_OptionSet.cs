/*
 * Edits music and effect volume with two sliders. Each open registers the escape-cancel handler
 * and copies the stored GameOption volumes onto the sliders. The plus and minus buttons step a
 * slider by 0.1, and SaveOption writes the slider values back to GameOption. Both Set methods
 * accept only values from 0 to 1, so a value outside that range is dropped rather than clamped.
 * Save and Cancel each run their handler once, and closing removes the escape entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton.Component;
using RenneRa.Window;

public class UI_SubWindow_OptionSet : SubWindowBase
{
	protected CallbackEmpty OnBtnClickHandler_Save;
	protected CallbackEmpty OnBtnClickHandler_Cancel;

	public Slider bgmSlider;
	public Slider soundEffectSlider;

	/// <summary>
	/// Step size for the plus and minus buttons.
	/// </summary>
	private const float SLIDER_VALUE = 0.1f;

	public override void OpenSubWindow()
	{
		SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow( OnEscape_Cancel );
		base.OpenSubWindow();

		SetOption();
	}

	public override void CloseSubWindow()
	{
		SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow( OnEscape_Cancel );
		base.CloseSubWindow();
	}

	void OnEscape_Cancel()
	{
		if ( null != OnBtnClickHandler_Cancel )
		{
			OnBtnClickHandler_Cancel();
			OnBtnClickHandler_Cancel = null;
		}
	}

	public void SaveOption()
	{
		if( null != bgmSlider )
		{
			// Within this class only SaveOption writes GameOption; the step buttons change just
			// the sliders.
			GameOption.BGMVolume = bgmSlider.value;
		}

		if( null != soundEffectSlider )
		{
			GameOption.FXSoundVolume = soundEffectSlider.value;
		}
	}

	private void SetOption()
	{
		SetBGM( GameOption.BGMVolume );
		SetSoundEffect( GameOption.FXSoundVolume );
	}

	private void SetBGM( float _volume )
	{
		if( IsAddVolume( _volume ) == true )
		{
			if( null != bgmSlider )
			{
				bgmSlider.value = _volume;
			}
		}
	}

	private void SetSoundEffect( float _volume )
	{
		if( IsAddVolume( _volume ) == true )
		{
			if( null != soundEffectSlider )
			{
				soundEffectSlider.value = _volume;
			}
		}
	}

	/// <summary>
	/// Both ends are inclusive. The buttons round each step to a thousandth, so the drift of float
	/// steps of 0.1 does not keep 0 or 1 out of reach.
	/// </summary>
	private bool IsAddVolume( float _volume )
	{
		if( 0f <= _volume && _volume <= 1f )
		{
			return true;
		}
		return false;
	}

	public void OnBtnClicked_BGM( bool _is_add )
	{
		if( null != bgmSlider )
		{
			float _setVolume = _is_add ? SLIDER_VALUE : SLIDER_VALUE * -1;
			// Example: from 1.0 a plus step gives 1.1, which the range check rejects, so the
			// slider stays at 1. Likewise a minus step from 0 gives -0.1 and is ignored.
			SetBGM( Mathf.Round( ( bgmSlider.value + _setVolume ) * 1000f ) / 1000f );
		}
	}

	public void OnBtnClicked_SoundEffect( bool _is_add )
	{
		if( null != soundEffectSlider )
		{
			float _setVolume = _is_add ? SLIDER_VALUE : SLIDER_VALUE * -1;
			SetSoundEffect( Mathf.Round( ( soundEffectSlider.value + _setVolume ) * 1000f ) / 1000f );
		}
	}

	public void SetButtonHandler( CallbackEmpty Handler_Cancel, CallbackEmpty Handler_Save )
	{
		OnBtnClickHandler_Save = Handler_Save;
		OnBtnClickHandler_Cancel = Handler_Cancel;
	}

	public void OnBtnClick_Save()
	{
		if (null != OnBtnClickHandler_Save) 
		{
			OnBtnClickHandler_Save();
			OnBtnClickHandler_Save = null;
		}
	}

	public void OnBtnClick_Cancel()
	{
		if (null != OnBtnClickHandler_Cancel) 
		{
			OnBtnClickHandler_Cancel();
			OnBtnClickHandler_Cancel = null;
		}
	}

	#region creator

	public static UI_SubWindow_OptionSet CreateSubWindow( Transform parent )
	{
		GameObject prefab = UIUtility.CreateWindow_Ingame( "UISubWindow_OptionSet" );
		GameObject go = Object.Instantiate( prefab ) as GameObject;
		UI_SubWindow_OptionSet comp = go.GetComponent<UI_SubWindow_OptionSet>();

		go.transform.localScale = prefab.transform.localScale;
		go.transform.localPosition = Vector3.zero;
		go.transform.SetParent( parent, false );
		go.SetActive( true );

		return comp;
	}

	#endregion
}
