/*
 * Patch-download notice whose message and result callback come from static fields set by SetInfo.
 * OnDisable clears those fields, so SetInfo must be called before every showing.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton.Data;
using System;

public class UIWindow_Popup_PatchAlarm : MonoBehaviour
{
    private static float _download_size;
    public Text txtMessage;

    static System.Action<bool> _resultFunc = null;

    public static void SetInfo(System.Action<bool> _func, float _down_size)
    {
        _resultFunc = _func;
        _download_size = _down_size;
    }


    void OnEnable()
    {
        string desc_str = SingletonData<Localization>.Instance.GetLocalizeStr("KEY_PATCH_DOWNLOAD_NOTICE", _download_size.ToString("F"));
        Helper_UI.SetText(txtMessage, desc_str);
    }

    void OnDisable()
    {
        _resultFunc = null;
        _download_size = 0;
    }

    public void OnClick_Confirm()
    {
        _resultFunc(true);
        // Deactivating runs OnDisable, which clears the callback that was just used.
        this.gameObject.SetActive(false);
    }
}
