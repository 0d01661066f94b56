/*
 * Shows a friend request popup whose description comes from a localized key; on confirm it opens a
 * one-button notice with the localized completion message, then closes itself.
 */
using Singleton.Data;
using RenneRa.Window;

public class UI_PopUpWindow_RequestFriend : UI_PopUpWindow_Base
{
    private UILinker Linker;

    public UI_PopUpWindow_RequestFriend()
        : base(WindowID.POPUP_WINDOW_FRIEND_REQUEST, true)
    { }

    protected override void InitWindow()
    {
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    public void Init()
    {
        // Uses the Linker filled in InitWindow, so Init must run after the window is initialized;
        // the text goes to the element linked as Desc_Text.
        Helper_Linker.SetText(Linker, "Desc_Text", SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_FRIEND_ADDFRIEND_REQUEST_DESC", "친구 이름"));
    }

    public void OnBtnClick_Cancle()
    {
        HideWindow(true);
    }

    public void OnBtnClick_Info()
    {

    }

    public void OnBtnClick_Confirm()
    {
        string localKey = "LOBBY_FRIEND_ADDFRIEND_REQUEST_COMPLETE";

        string addFriendMsg = SingletonData<Localization>.Instance.GetLocalizeStr(localKey, "친구이름");

        AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_FRIEND_ADDFRIEND_REQUEST", addFriendMsg);

        HideWindow(true);
    }
}
