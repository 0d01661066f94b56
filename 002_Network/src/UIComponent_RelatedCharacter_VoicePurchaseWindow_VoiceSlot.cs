/*
 * Shows one voice entry in a scrolling list. SetVoiceData stores the character id and the
 * animation entry id. SetupComponent looks up that entry and localizes its name. It then switches
 * the slot to the active or inactive look, depending on whether the lobby status reports a
 * purchased voice for the character. A click passes the animation entry id to the handler from
 * SetEventHandler, and Clear zeroes both ids and drops the handler so the item can be reused.
 */
using UnityEngine;

public class UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot : ScrollListItem
{
    protected int                       CharacterID;
    protected int                       CharacterAniID;

    private CallbackInt                 OnHandler_SelectSlot;







    public override void Clear()
    {
        base.Clear();
        
        CharacterID             = 0;
        CharacterAniID          = 0;
        // Dropping the handler means a recycled slot ignores clicks until SetEventHandler is
        // called again.
        OnHandler_SelectSlot    = null;
    }






    public void SetVoiceData(int characterID, int characterAniID)
    {
        CharacterID = characterID;
        CharacterAniID = characterAniID;

        SetupComponent();
    }

    private void SetupComponent()
    {
        var gde = common.util.singleton<common.GameDB>.instance.FindCharacterAni(CharacterAniID);
        if(null != gde)
        {
            string voiceName = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(gde.LocalizeKey);

            // Ownership is checked per character id, not per voice entry, so all entries of a
            // purchased character take the active look.
            if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchasedVoiceFromCharID(CharacterID))
            {
                // Each state has its own text object, so the name is written only into the one
                // that gets shown.
                Helper_Linker.SetText(this, "Active_Voice_Text", voiceName);
                Helper_Linker.ToggleLinkedObject(this, "State", "Active");
            }
            else
            {
                Helper_Linker.SetText(this, "DeActive_Voice_Text", voiceName);
                Helper_Linker.ToggleLinkedObject(this, "State", "Deactive");
            }
        }
    }






    public void SetEventHandler(CallbackInt handler)
    {
        OnHandler_SelectSlot = handler;
    }

    public void OnBtnClick_Slot()
    {
        if (null != OnHandler_SelectSlot)
        {
            // Reports the animation entry id, not the character id.
            OnHandler_SelectSlot.Invoke(CharacterAniID);
        }
    }

    public static UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        // Returned inactive; the caller activates it once the data is set.
        newObj.SetActive(false);

        return newObj.GetComponent<UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot>();
    }
}
