/*
 * Shows one tutorial group, chosen by the window it belongs to. Init maps a window ID to a
 * tutorial type, hides every group and activates the one at that type's position. It passes the
 * group a callback that closes the popup when the group reports a negative index. A negative view
 * index also saves the lobby tutorial state for that window id, and hiding removes the tutorial
 * from the lobby's auto-popup list.
 */
using RenneRa.Window;
using System.Collections.Generic;
using UnityEngine;

public class UI_PopUpWindow_Tutorial : UI_PopUpWindow_Base
{
    public List<UIComponent_PopUp_TutorialGroup> _tutorialList         = null;

    private Client_LobbyTutorialData.TutorialType _tutorialType        = Client_LobbyTutorialData.TutorialType.WorldTour;

    public UI_PopUpWindow_Tutorial()
        : base(WindowID.POPUP_WINDOW_TUTORIAL, true)
    {

    }

    public override void HideWindow(bool isAnimation)
    {
        AbstractGlobalInstance<LobbyUI>.Get().RemoveAutoPopup(WindowID.POPUP_WINDOW_TUTORIAL);

        base.HideWindow(isAnimation);
    }

    public void Init(WindowID _win_id, int _view_index)
    {
        _tutorialType                                   = ConvertWindowIDToTutorialType(_win_id);

        Show_Tutorial(_view_index);

        if (_view_index < 0)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveLobbyTutorial((int)_win_id);
        }
    }

    private void Show_Tutorial(int _view_index = 0)
    {
        Hide_TurorialAll();

        // The tutorial type's numeric value is the list index, so _tutorialList must be ordered
        // like the enum; an out-of-range index leaves every group hidden.
        int index                                       = (int)_tutorialType;

        if(0 <= index && index < _tutorialList.Count)
        {
            Helper_UI.SetActive(_tutorialList[index], true);
            _tutorialList[index].Init(OnEvent_Next, _view_index);
        }
    }

    private void OnEvent_Next(int _cur_index)
    {
        // Non-negative indexes keep the popup open.
        if(0 > _cur_index)
        {
            HideWindow(true);
        }        
    }

    private void Hide_TurorialAll()
    {
        int _listCount = _tutorialList.Count;

        for (int _i = 0; _i < _listCount; ++_i)
        {
            Helper_UI.SetActive(_tutorialList[_i], false);
        }
    }

    private Client_LobbyTutorialData.TutorialType ConvertWindowIDToTutorialType(WindowID _win_id)
    {
        switch(_win_id)
        {
            case WindowID.SWIPE_WINDOW_WORLDTOUR:
                return Client_LobbyTutorialData.TutorialType.WorldTour;
            case WindowID.SWIPE_WINDOW_CARDDECK:
                return Client_LobbyTutorialData.TutorialType.CardDeck;
            case WindowID.SWIPE_WINDOW_CHARACTER:
                return Client_LobbyTutorialData.TutorialType.Character;
            case WindowID.SWIPE_WINDOW_STORE:
                return Client_LobbyTutorialData.TutorialType.Store;
            case WindowID.RELATED_WORLDTOUR_CRAFT:
                return Client_LobbyTutorialData.TutorialType.Craft;
            // Any other window falls back to the WorldTour tutorial.
            default:
                return Client_LobbyTutorialData.TutorialType.WorldTour;
        }
    }
}
