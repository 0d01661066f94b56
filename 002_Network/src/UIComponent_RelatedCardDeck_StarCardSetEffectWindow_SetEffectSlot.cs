/*
 * Shows one set effect in a scrolling list. SetSlotData stores the effect id with its equipped and
 * selectable flags. SetupComponent fills the name, description and condition texts from
 * localization keys built from the effect's internal name, and it toggles the equipped and lock
 * markers. A click forwards the effect id to the handler given through SetEventHandler unless the
 * slot is equipped. Clear resets the id and the selectability when the list item is recycled.
 */
using UnityEngine;

public class UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot : ScrollListItem
{
    protected int           SetEffectID;
    protected bool          IsEquipment;
    protected bool          IsSelectable;

    private CallbackInt     OnEventHandler_SelectSlot;




    public override void Clear()
    {
        base.Clear();

        SetEffectID = 0;
        IsSelectable = false;
    }






    public void SetSlotData(int setEffectID, bool isEquipment, bool isSelectable)
    {
        SetEffectID     = setEffectID;
        IsEquipment     = isEquipment;
        IsSelectable    = isSelectable;

        SetupComponent();
    }

    private void SetupComponent()
    {
        var gde = common.util.singleton<common.GameDB>.instance.FindSetEffect(SetEffectID);
        // An unknown id leaves every text and marker as it was.
        if (null != gde)
        {
            string setName = UIUtility.GetSetEffect_Name_LK(gde.InName);
            string setDesc = UIUtility.GetSetEffect_Desc_LK(gde.InName);
            string setCondition = UIUtility.GetSetEffect_Condition_LK(gde.InName);

            Helper_Linker.SetText(this, "Name_Text", setName);
            Helper_Linker.SetText(this, "Desc_Text", setDesc);
            Helper_Linker.SetText(this, "Condition_Text", setCondition);
            Helper_Linker.SetActiveLinkedGO(this, "SlotEquip", IsEquipment);
            // The lock marker is the inverse of selectability, so a selectable slot hides it.
            Helper_Linker.SetActiveLinkedGO(this, "SlotLock", !IsSelectable);
        }
    }






    public void SetEventHandler(CallbackInt handler)
    {
        OnEventHandler_SelectSlot = handler;
    }

    public void OnBtnClick_Slot()
    {
        // Clicks on the equipped slot are ignored, and so are clicks made before a handler is set.
        if (!IsEquipment &&  null != OnEventHandler_SelectSlot)
        {
            OnEventHandler_SelectSlot(SetEffectID);
        }
    }






    public static UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        newObj.SetActive(true);

        return newObj.GetComponent<UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot>();
    }
}
