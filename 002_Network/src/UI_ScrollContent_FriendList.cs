/*
 * Binds ScrollContent to friend slots; the friend panels assign its item callbacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class UI_ScrollContent_FriendList : ScrollContent<UIComponent_RelatedWorldTour_FriendSlot> {

}
