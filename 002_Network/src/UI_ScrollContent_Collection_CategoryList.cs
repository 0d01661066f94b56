/*
 * Binds the generic ScrollContent to collection category slots, adding no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class UI_ScrollContent_Collection_CategoryList : ScrollContent<UIComponent_RelatedWorldTour_Collection_CategorySlot> {

}
