/*
 * Binds ScrollContent to mailbox slots; the class adds no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class UI_ScrollContent_MailBoxList : ScrollContent<UIComponent_RelatedWorldTour_MailBoxSlot> {

}
