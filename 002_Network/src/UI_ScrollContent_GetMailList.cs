/*
 * Binds ScrollContent to mailbox get-item slots with no extra members.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ScrollContent_GetMailList : ScrollContent<UIComponent_PopUp_MailBox_GetItemSlot> {

}
