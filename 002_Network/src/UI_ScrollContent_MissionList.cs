/*
 * Binds ScrollContent to mission slots; the class adds no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class UI_ScrollContent_MissionList : ScrollContent<UIComponent_RelatedWorldTour_MissionSlot> {

}
