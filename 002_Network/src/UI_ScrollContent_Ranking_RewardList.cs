/*
 * Binds ScrollContent to ranking reward slots with no extra members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class UI_ScrollContent_Ranking_RewardList : ScrollContent<UIComponent_PopUp_Ranking_RewardSlot> {

}
