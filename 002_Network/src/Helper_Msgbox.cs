/*
 * Opens the common popup with a single OK button in three flavours: notify only, restart
 * afterwards, or quit afterwards. Each has a variant that turns localization keys into the title
 * and message through the Localization singleton before showing the popup.
 */
using UnityEngine;
using Singleton.Data;

public static class Helper_Msgbox
{
    #region public_method
    public static void Show_Notify(string _title , string _msg)
    {
        // No callback is passed, so closing this popup starts no follow-up action from here.
        UICommon_Popup.Show(null, _title, _msg, EMessageButtonType.OK, string.Empty, string.Empty);
    }

    public static void Show_Notify_WithLocail(string _title_key , string _msg_key)
    {
        // An empty argument array is passed, so the localized strings get no format arguments.
        string title = SingletonData<Localization>.Instance.GetLocalizeStr(_title_key, new string[0]);
        string message = SingletonData<Localization>.Instance.GetLocalizeStr(_msg_key, new string[0]);

        UICommon_Popup.Show(null, title, message, EMessageButtonType.OK, string.Empty, string.Empty);
    }
    #endregion public_method

    #region public_method
    public static void Show_Restart(string _title , string _msg)
    {
        UICommon_Popup.Show(OnResult_Restart, _title, _msg, EMessageButtonType.OK, string.Empty, string.Empty);
    }
    
    public static void Show_Restart_WithLocail(string _title_key , string _msg_key)
    {
        string title = SingletonData<Localization>.Instance.GetLocalizeStr(_title_key, new string[0]);
        string message = SingletonData<Localization>.Instance.GetLocalizeStr(_msg_key, new string[0]);

        UICommon_Popup.Show(OnResult_Restart, title, message, EMessageButtonType.OK, string.Empty, string.Empty);
    }
    
    /// <summary>
    /// _is_ok is ignored, so LoadTaskMgr.Restart runs whatever result the popup reports.
    /// </summary>
    private static void OnResult_Restart(bool _is_ok)
    {
        LoadTaskMgr.Restart();
    }
    #endregion public_method


    #region public_method
    public static void Show_Quit(string _title , string _msg)
    {
        UICommon_Popup.Show(OnResult_Quit, _title, _msg, EMessageButtonType.OK, string.Empty, string.Empty);
    }
    
    public static void Show_Quit_WithLocail(string _title_key , string _msg_key)
    {
        string title = SingletonData<Localization>.Instance.GetLocalizeStr(_title_key, new string[0]);
        string message = SingletonData<Localization>.Instance.GetLocalizeStr(_msg_key, new string[0]);

        UICommon_Popup.Show(OnResult_Quit, title, message, EMessageButtonType.OK, string.Empty, string.Empty);
    }
    
    /// <summary>
    /// Like the restart handler, this ignores _is_ok and calls LoadTaskMgr.DoQuit whenever it is
    /// invoked.
    /// </summary>
    private static void OnResult_Quit(bool _is_ok)
    {
        LoadTaskMgr.DoQuit();
    }
    #endregion public_method
}
