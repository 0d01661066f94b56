/*
 * Popup that reports a send-to-all-friends result, showing the gold received and a localized
 * description with the friend count and gold.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa;

public class UI_PopUpWindow_Friend_AllSend : UI_PopUpWindow_Base
{
    public UI_PopUpWindow_Friend_AllSend() : base(RenneRa.Window.WindowID.POPUP_WINDOW_FRIEND_ALL_SEND, true) { }    
    UILinker Linker;

    protected override void InitWindow()
    {
        Linker = GetComponent<UILinker>();
        // Links all components before the base setup, so Init can set texts by their link names.
        Linker.LinkAllComponent();
        base.InitWindow();
    }

    public void Init(int _send_friend_count, long _get_gold)
    {
        Helper_Linker.SetText(Linker, "Value_Text", _get_gold.ToString());
        Helper_Linker.SetText(Linker, "AllSend_Desc_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_SENDPRESENTALL_DESC", _send_friend_count.ToString(), _get_gold.ToString()));
    }
}
