/*
 * Language option page. On open it selects the toggle for the current language and records clicks
 * in _curLanguage. SaveOption stores the choice and restarts the game only when it differs from
 * the stored language. Toggle indices are cast straight to Language, so toggle order must follow
 * the enum values.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_Option_Language : SubWindowBase
{
    public UIComponent_ToggleGroup toggleGroup;

    private Language _curLanguage;


    public override void OpenSubWindow()
    {
        base.OpenSubWindow();

        if (null != toggleGroup)
        {
            toggleGroup.eventClickToggle = OnClickToggle;

            _curLanguage = GetCurLanguage();
            toggleGroup.SetToggleOn((int)_curLanguage);
        }
    }

    public void SaveOption()
    {
        if (null != toggleGroup)
        {
            toggleGroup.Clear();
        }

        // An unchanged choice skips ReStart entirely.
        if (GameOption.SelectedLanguage != _curLanguage)
        {
            GameOption.SelectedLanguage = _curLanguage;
            GameOption.ReStart();
        }
    }

    //--------------------------------------------------------------
    //  Function.
    //--------------------------------------------------------------
    private void OnClickToggle(int _index, Toggle _toggle)
    {
        // Only a click that IsSameToggle accepts for this index changes the pending language.
        if (toggleGroup.IsSameToggle(_index, _toggle))
        {
            _curLanguage = (Language)_index;
        }
    }

    //--------------------------------------------------------------
    private Language GetCurLanguage()
    {
        Language language = GameOption.SelectedLanguage;
        // With no stored choice, the platform default is used and written to PlayerPrefs under
        // language_selected; GameOption.SelectedLanguage itself is not assigned here.
        if (Language.None == language)
        {
            language = Localization.GetDefaultLanguage();
            PlayerPrefs.SetString("language_selected", language.ToString());
        }

        return language;
    }
}
