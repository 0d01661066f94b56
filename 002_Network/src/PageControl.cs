/*
 * Links a toggle group to the lobby's paging: a toggle click pages the lobby controller's scroll
 * view and page UI to that index and plays a tab sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageControl : MonoBehaviour
{
    public UIComponent_ToggleGroup ToggleGroup;

    private void Awake()
    {
        if (null != ToggleGroup)
        {
            ToggleGroup.eventClickToggle = OnClickToggle;
        }
    }

    /// <summary>
    /// Only moves the toggle state and does nothing when no ToggleGroup is assigned.
    /// </summary>
    public void SetCurrentPage(int index)
    {
        if (null != ToggleGroup)
        {
            ToggleGroup.SetToggleOn(index);
        }
    }

    private void OnClickToggle(int index, Toggle toggle)
    {
        if (ToggleGroup.IsSameToggle(index, toggle))
        {
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetPagingScrollView(index, false);
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetCurrentPageUI(index);

            PlaySound_UI.Play(PlaySound_UI.UISoundType.TAB_CLICK_DEFAULT, false);
        }
    }
}
