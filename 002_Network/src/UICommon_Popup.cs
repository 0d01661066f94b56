/*
 * Shows a pooled message box on the top-most canvas and reports the player's choice through a
 * callback. Show loads an instance from a lazily created pool, fills in its texts and button
 * group, and returns an id from Init. It returns 0 when loading fails. A click runs the callback
 * with true for OK or false for Cancel, then returns the object to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Singleton.Data;

public class UICommon_Popup : MonoBehaviour
{
    public Text txtTitle;
    public Text txtDesc;

    public GameObject goRoot;

    public GameObject goGroup_OK;
    public GameObject goGroup_OKCancel;

    public Text txtOkOnly;
    public Text txtOk;
    public Text txtCancel;

    /// <summary>
    /// Shared by every popup; OnPoolRelease resets it, so the next Load builds a new pool from the
    /// prefab.
    /// </summary>
    static SelfPoolObject _poolMsgbox = null;
    static public int Show(Action<bool> _func, string _title, string _desc, EMessageButtonType _button_type = EMessageButtonType.OK, string _ok_desc = "", string _cancel_desc = "")
    {
        UICommon_Popup instance = Load();
        if (null != instance)
        {
            return instance.Init(_func, _title, _desc, _button_type, _ok_desc, _cancel_desc);
        }

        return 0;
    }

    static void OnPoolRelease(SelfPoolObject _self)
    {
        _poolMsgbox = null;
    }

    static UICommon_Popup Load()
    {
        if (null == _poolMsgbox)
        {
            _poolMsgbox = new SelfPoolObject(OnPoolRelease);
            GameObject prefab = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, "UICommon_Popup");
            _poolMsgbox.Init(prefab);
        }

        Transform trans_parent = MostTopWindowRoot.CheckAndCreateMostTopWindowCanvas();
        GameObject instance = _poolMsgbox.Load(trans_parent, false);
        if (null != instance)
        {
            UICommon_Popup com = instance.GetComponent<UICommon_Popup>();
            if (null != com)
            {
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;

                return com;
            }
            else
            {
                // An instance without this component goes straight back to the pool, and Show then
                // returns 0.
                Unload(instance);
            }
        }

        return null;
    }

    static void Unload(GameObject _instance)
    {
        if (null != _poolMsgbox && null != _instance)
        {
            _poolMsgbox.Unload(_instance);
        }
    }

    private Action<bool> _callback;
    private int __PopUpWindowInstanceID = 0;

    int Init(Action<bool> _func, string _title, string _desc, EMessageButtonType _button_type, string _ok_desc, string _cancel_desc)
    {
        Helper_UI.SetText(txtTitle, _title);
        Helper_UI.SetText(txtDesc, _desc);

        bool is_ok = (EMessageButtonType.OK == _button_type);
        Helper_UI.SetActive(goGroup_OK, is_ok);
        // Only EMessageButtonType.OK shows the single-button group; every other type shows the
        // OK/Cancel pair.
        Helper_UI.SetActive(goGroup_OKCancel, !is_ok);

        string ok_desc = string.IsNullOrEmpty(_ok_desc) ? "OK" : _ok_desc;
        string cancel_desc = string.IsNullOrEmpty(_cancel_desc) ? "Cancel" : _cancel_desc;
        Helper_UI.SetText(txtOkOnly, ok_desc);
        Helper_UI.SetText(txtOk, ok_desc);
        Helper_UI.SetText(txtCancel, cancel_desc);

        _callback = _func;
        // The counter lives on each pooled object, so the first Init of a fresh object returns 1.
        return ++__PopUpWindowInstanceID;
    }

    // for event
    public void OnClick_Ok()
    {
        OnClick(true);
    }

    public void OnClick_Cancel()
    {
        OnClick(false);
    }

    void OnClick(bool _is_ok)
    {
        Debug.LogFormat("{0}::OnClick({1})", GetType().Name, _is_ok);
        if (null != _callback)
        {
            // The callback runs before Close, while the popup is still loaded.
            _callback(_is_ok);
        }

        Close();
    }

    void Close()
    {
        Unload(this.gameObject);
    }
}
