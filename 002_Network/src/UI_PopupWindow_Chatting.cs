/*
 * Runs the chat popup. Each show resets to the Normal group, refreshes the chat and top-notice
 * lists, clears and wires up the input field, selects the first toggle and asks the chat manager
 * for notice messages. The two toggles switch between the Normal and Guild groups, refreshing the
 * list and the input box visibility only when the group changes. Text submitted from the input
 * field is sent through the chat manager, and hiding the window clears the toggles and removes the
 * input listeners added on show.
 */
using Singleton.Component;
using RenneRa.Window;
using UnityEngine;
using UnityEngine.UI;

public class UI_PopupWindow_Chatting : UI_PopUpWindow_Base
{
    private const ChatGroupType DEFAULT_CHAT_FILTER = ChatGroupType.Normal;
    

    private UILinker Linker                         = null;

    public ChatListUI gmNoticeUI;
    public ChatListUI chatListUI                    = null;
    public InputField chatInputField                = null;
    public GameObject goInput;

    public UIComponent_ToggleGroup toggleGroup      = null;

    private ChatGroupType _curGroupType;

    public UI_PopupWindow_Chatting()
        : base(WindowID.POPUP_WINDOW_CHATTING, true)
    {
    }

    protected override void InitWindow()
    {
        Linker                                     = GetComponent<UILinker>();

        if(null != Linker)
        {
            Linker.LinkAllComponent();
        }

        base.InitWindow();
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        // Set before RefreshChatList, so that each open shows the Normal list under the Normal toggle.
        _curGroupType = DEFAULT_CHAT_FILTER;

        RefreshChatList();

        ClearInputField();

        if (null != chatInputField)
        {
            // Added on every show and removed along with all other onEndEdit listeners on hide;
            // without that pairing, each reopen would add another sender.
            chatInputField.onEndEdit.AddListener((_msg) =>
            {
                SendChatMsg(_msg);
            });
        }

        if (null != toggleGroup)
        {
            toggleGroup.eventClickToggle = OnClickToggle;
            // Toggle 0 maps to Normal, matching the group just set.
            toggleGroup.SetToggleOn(0);
        }

        SingletonComponent<ChatDataMgr>.Instance.TryRequestNoticeMsg();

        UpdateChatInputVisible();
    }

    public override void HideWindow(bool isAnimation)
    {
        if(null != toggleGroup)
        {
            toggleGroup.Clear();
        }

        if (null != chatInputField)
        {
            chatInputField.onEndEdit.RemoveAllListeners();
        }

        base.HideWindow(isAnimation);
    }

    private void UpdateChatInputVisible()
    {
        // The input box is shown for every group but the guild one.
        bool _isVisible = true;

        switch (_curGroupType)
        {
            case ChatGroupType.Guild:
                _isVisible = false;
                break;
        }

        Helper_UI.SetActive(goInput, _isVisible);
    }

    public void OnBtnClick_Exit()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WndID, true);
    }

    //================================================================================
    //  Helper
    //================================================================================
    private void OnClickToggle(int _index, Toggle _toggle)
    {
        // Only a click that the group confirms as the same toggle at that index switches groups;
        // index 0 is Normal, 1 is Guild, and other indexes are ignored.
        if (toggleGroup.IsSameToggle(_index, _toggle))
        {
            switch (_index)
            {
                case 0:
                    SetGroup(ChatGroupType.Normal);
                    break;
                case 1:
                    SetGroup(ChatGroupType.Guild);
                    break;
            }
        }
    }

    private void ClearInputField()
    {
        if (null != chatInputField)
        {
            chatInputField.text = string.Empty;
        }
    }

    private void SendChatMsg(string _msg)
    {
        // The field is cleared even when the message is empty.
        ClearInputField();

        if(string.IsNullOrEmpty(_msg))
        {
            return;
        }

        SingletonComponent<ChatDataMgr>.Instance.Send_Guild(_msg);
    }

    private void SetGroup(ChatGroupType _group_type)
    {
        // Selecting the current group again does nothing, so the lists are not rebuilt.
        if(_curGroupType != _group_type)
        {
            _curGroupType = _group_type;

            RefreshChatList();

            UpdateChatInputVisible();
        }
    }

    private void RefreshChatList()
    {
        if(null != chatListUI)
        {
            chatListUI.InitChatList(_curGroupType);
        }

        if(null != gmNoticeUI)
        {
            // The GM notice list always shows the TopNotice group, whatever group is selected.
            gmNoticeUI.InitChatList(ChatGroupType.TopNotice);
        }        
    }
}
