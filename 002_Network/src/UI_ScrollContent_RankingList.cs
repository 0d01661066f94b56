/*
 * Binds ScrollContent to ranking slots; the class adds no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class UI_ScrollContent_RankingList : ScrollContent<UIComponent_RelatedWorldTour_RankingSlot> {

}
