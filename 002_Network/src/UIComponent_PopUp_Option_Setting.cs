/*
 * Option page for sound volumes, a battery-save switch and push notifications. Opening hooks the
 * two push switches and loads every control from GameOption through SetOption. Closing unhooks
 * them and loads the controls from GameOption again, so edits are lost unless SaveOption ran
 * first. SaveOption writes back only the values that differ. Night push depends on main push:
 * turning push off forces the night switch off and makes its button non-interactable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_Option_Setting : SubWindowBase
{
    /// <summary>
    /// Step used by the volume buttons; ten steps span the slider's 0 to 1 range.
    /// </summary>
    private const float SLIDER_VALUE = 0.1f;

    public Slider bgmSlider;
    public Slider soundEffectSlider;
    public UIComponent_OnOffSwitch batterySaveModeSwitch;
    public UIComponent_OnOffSwitch pushAlarmSwitch;
    public UIComponent_OnOffSwitch nightPushAlarmSwitch;
    public GameObject btnCoupon;
    public UIComponent_PopUp_Option_Coupon coupon;

    private Button _nightPushAlarmBtn;


    public override void OpenSubWindow()
    {
        base.OpenSubWindow();

        // The coupon button is always shown.
        bool isActive = true;
        Helper_UI.SetActive(btnCoupon, isActive);

        if (null != pushAlarmSwitch)
        {
            pushAlarmSwitch.eventOnOffSwitch = OnClickPushAlarm;
        }

        if (null != nightPushAlarmSwitch)
        {
            nightPushAlarmSwitch.eventOnOffSwitch = OnClickNightPushAlarm;

            // The night switch's Button is fetched once and cached; SetInteractableNightPush locks
            // and unlocks it.
            if(null == _nightPushAlarmBtn)
            {
                _nightPushAlarmBtn = nightPushAlarmSwitch.GetComponent<Button>();
            }
        }

        SetOption();
    }

    public override void CloseSubWindow()
    {
        if (null != pushAlarmSwitch)
        {
            pushAlarmSwitch.eventOnOffSwitch = null;
        }

        if (null != nightPushAlarmSwitch)
        {
            nightPushAlarmSwitch.eventOnOffSwitch = null;
        }

        // Loading stored values here means the next open starts from saved settings rather than
        // unsaved slider or switch positions.
        SetOption();

        base.CloseSubWindow();
    }

    public void SaveOption()
    {
        if (null != bgmSlider && GameOption.BGMVolume != bgmSlider.value)
        {
            GameOption.BGMVolume = bgmSlider.value;
        }

        if (null != soundEffectSlider && GameOption.FXSoundVolume != soundEffectSlider.value)
        {
            GameOption.FXSoundVolume = soundEffectSlider.value;
        }

        // The battery-save switch is read and written through GameOption.IsShowSkillDirection,
        // here and in SetOption.
        if (null != batterySaveModeSwitch && GameOption.IsShowSkillDirection != batterySaveModeSwitch.isCurSwitch)
        {
            GameOption.IsShowSkillDirection = batterySaveModeSwitch.isCurSwitch;
        }

        if (null != pushAlarmSwitch && GameOption.PushNotify != pushAlarmSwitch.isCurSwitch)
        {
            GameOption.PushNotify = pushAlarmSwitch.isCurSwitch;
        }

        if (null != nightPushAlarmSwitch && GameOption.PushNightNotify != nightPushAlarmSwitch.isCurSwitch)
        {
            GameOption.PushNightNotify = nightPushAlarmSwitch.isCurSwitch;
        }
    }

    //--------------------------------------------------------------
    //  Function
    //--------------------------------------------------------------
    private void OnClickPushAlarm(bool _is_switch)
    {
        string str_key = (_is_switch) ? "KEY_PUSH_SETTING_NOTIFICATION_ACTIVE" : "KEY_PUSH_SETTING_NOTIFICATION_DEACTIVE";
        string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(str_key);
        NConnector.ShowToast(msg, 2);

        // Turning push on only unlocks the night button; it does not switch night push back on.
        if (_is_switch)
        {
            SetInteractableNightPush(true);
        }
        else
        {
            SetDisableNightPush();
        }
    }
    private void OnClickNightPushAlarm(bool _is_switch)
    {
        string str_key = (_is_switch) ? "KEY_PUSH_SETTING_NIGHT_NOTIFICATION_ACTIVE" : "KEY_PUSH_SETTING_NIGHT_NOTIFICATION_DEACTIVE";
        string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(str_key);
        NConnector.ShowToast(msg, 2);
    }
    private void SetDisableNightPush()
    {
        if (null != nightPushAlarmSwitch)
        {
            nightPushAlarmSwitch.SetSwitch(false);
        }

        SetInteractableNightPush(false);
    }
    private void SetInteractableNightPush(bool _interactable)
    {
        if(null != _nightPushAlarmBtn)
        {
            _nightPushAlarmBtn.interactable = _interactable;
        }
    }

    /// <summary>
    /// Builds a popup from server time: English shows day.month.year and other languages
    /// year.month.day, without zero padding. The text comes from the key plus "_DESC" with the date
    /// as its argument, and the bare key is passed as the popup title.
    /// </summary>
    private void ShowMessageBox(string _key)
    {
        LobbyManager lobby_mgr = AbstractGlobalInstance<LobbyManager>.Get();
        DateTime date = lobby_mgr.CurrentServerTime;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        if (GameOption.SelectedLanguage == Language.ENGLISH)
        {
            sb.AppendFormat("{0}.{1}.{2}", date.Day, date.Month, date.Year);
        }
        else
        {
            sb.AppendFormat("{0}.{1}.{2}", date.Year, date.Month, date.Day);
        }

        string message = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_key + "_DESC", sb.ToString());

        AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, _key, message);
    }

    private void SetOption()
    {
        SetBGM(GameOption.BGMVolume);
        SetSoundEffect(GameOption.FXSoundVolume);

        if (null != batterySaveModeSwitch)
        {
            batterySaveModeSwitch.SetSwitch(GameOption.IsShowSkillDirection);
        }

        if (null != pushAlarmSwitch)
        {
            pushAlarmSwitch.SetSwitch(GameOption.PushNotify);
        }

        if (null != nightPushAlarmSwitch)
        {
            // With push off, the stored night value is not shown; the switch is set off and locked
            // instead.
            if (GameOption.PushNotify)
            {
                nightPushAlarmSwitch.SetSwitch(GameOption.PushNightNotify);
            }
            else
            {
                SetDisableNightPush();
            }
        }
 
    }

    //--------------------------------------------------------------
    private void SetBGM(float _volume)
    {
        // Values outside 0 to 1 are ignored, not clamped: at 0.95, adding 0.1 gives 1.05 and the
        // slider stays at 0.95.
        if (IsAddVolume(_volume) && null != bgmSlider)
        {
            bgmSlider.value = _volume;
        }
    }

    private void SetSoundEffect(float _volume)
    {
        if (IsAddVolume(_volume) && null != soundEffectSlider)
        {
            soundEffectSlider.value = _volume;
        }
    }

    private bool IsAddVolume(float _volume)
    {
        return (0.0f <= _volume && _volume <= 1.0f);
    }

    //--------------------------------------------------------------
    //  Callback.
    //--------------------------------------------------------------
    public void OnBtnClicked_BGM(bool _is_add)
    {
        if(null != bgmSlider)
        {
            float volume = (_is_add) ? SLIDER_VALUE : -SLIDER_VALUE;
            // Rounding to three decimals removes the float error that builds up over 0.1 steps, so
            // a value meant to land on 1.0 or 0.0 passes the range check.
            SetBGM(Mathf.Round((bgmSlider.value + volume) * 1000f) / 1000f);
        }
    }

    public void OnBtnClicked_SoundEffect(bool _is_add)
    {
        if (null != soundEffectSlider)
        {
            float volume = (_is_add) ? SLIDER_VALUE : -SLIDER_VALUE;
            SetSoundEffect(Mathf.Round((soundEffectSlider.value + volume) * 1000f) / 1000f);
        }
    }

    //--------------------------------------------------------------
    //  버튼 클릭.
    //--------------------------------------------------------------
    public void OnClick_Coupon()
    {
        // The coupon sub-window is only shown here; this class never hides it.
        Helper_UI.SetActive(coupon, true);
    }
}
