/*
 * Binds ScrollContent to guide popup slots with no extra members.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ScrollContent_GuideList : ScrollContent<UIComponent_PopUp_GuideSlot> {

}
