/*
 * Shows the details of one owned item for a character and lets the player upgrade, equip, unequip
 * or sell it. SetWindowData stores the item UID, the character UID and a first wearable slot
 * index, then fills the item slot and texts and chooses which variants Btn1 and Btn2 show. Equip,
 * unequip and sell each send a web request. Grade S or higher asks for confirmation first, and
 * selling always does; the unequip confirmation also compares account gold with the item's unlock
 * cost. On success, each callback writes the response into LobbyStatus, closes this window and
 * refreshes the asset bar, the character window and the item management window.
 */
using RenneRa.Window;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using common;
using common.util;
using common.net.msg.web;
using Req = common.net.msg.web.request;
using Res = common.net.msg.web.response;
using common.dto.web;
using Network.Web.Client;

public class UI_Window_RelatedCharacter_ItemDetailInfo : UI_Window_RelatedCharacter
{
    //------------------------------------------------
    // Inspector
    //------------------------------------------------
    [SerializeField] private Transform ItemHolder = null;
    //------------------------------------------------
    // Instance Variable
    //------------------------------------------------
    protected UILinker Linker = null;
    /// <summary>
    /// Created under ItemHolder in AttachComponent; SetupComponent activates it once the item is
    /// found.
    /// </summary>
    protected UIComponent_ItemSlot ItemSlot = null;

    protected long ItemUID;
    protected long CharacterUID;
    /// <summary>
    /// Serves as the equip gate, where zero or less means no free slot, and as the slot id sent in
    /// the equip request.
    /// </summary>
    protected int FirstWearableIndex;

    public UI_Window_RelatedCharacter_ItemDetailInfo() : base(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO) { }

    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        // ItemSlot must exist before SetWindowData, which calls SetOwnedItem on it.
        AttachComponent();

        base.InitWindow();
    }
    public void SetWindowData(long characterID, long itemUID, int firstWearableIndex)
    {
        FirstWearableIndex = firstWearableIndex;
        CharacterUID = characterID;
        ItemUID = itemUID;

        SetupComponent();
        // Runs after SetupComponent; both methods re-read the item from LobbyStatus by UID instead
        // of caching it.
        SetButtonState();
    }
    private void SetupComponent()
    {
        CHARACTER_ITEM ownedItem = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
        // An item UID missing from the owned list, or one with no GameDB row for its id and grade,
        // leaves the slot and texts as previously shown.
        if (ownedItem == null) return;
        // The owned item stores its grade as a number, which is cast to the enum for the GameDB
        // lookup; ITEM_ID and grade together select the row.
        GDS_ClientDefine.GDS_CharacterItem itemDB = singleton<GameDB>.instance.FindItem(ownedItem.ITEM_ID, (GDE_ItemGrade)(int)ownedItem.GRADE);
        if (itemDB == null) return;

        ItemSlot.SetOwnedItem(ItemUID, DataDefine.DEFAULT_COUNT);
        // The slot is display-only here; actions go through this window's buttons.
        ItemSlot.SetButtonState(false);
        ItemSlot.gameObject.SetActive(true);

        // The title, description and flavor text are all localized from the same InName key.
        Helper_Linker.SetText(Linker, "Title_Text", UIUtility.GetItem_Name_LK(itemDB.InName));
        Helper_Linker.SetText(Linker, "ItemDesc_Text", UIUtility.GetItem_Desc_LK(itemDB.InName));
        Helper_Linker.SetText(Linker, "ItemMent_Text", UIUtility.GetItem_Ment_LK(itemDB.InName));
    }
    private void SetButtonState()
    {
        ClientLobbyStatus cls = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (cls == null) return;
        CHARACTER equipletCharacter = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindCharacterFromCharacterUID(CharacterUID);
        // If the character or the item is missing, the method returns before touching either
        // toggle, so both buttons keep their earlier variant.
        if (equipletCharacter == null) return;
        CHARACTER_ITEM wearableItem = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
        if (wearableItem == null) return;

        // 업그레이드버튼 토글
        if (cls.IsItemAnUpgradebleCondition(ItemUID))
        {
            // Btn1 switches between the upgrade button and the max-level notice, handled by
            // OnBtnClick_Upgrade and OnBtnClick_NotUpgrade.
            Helper_Linker.ToggleLinkedObject(Linker, "Btn1", "Upgrade");
        }
        else
        {
            Helper_Linker.ToggleLinkedObject(Linker, "Btn1", "NotUpgrade");
        }
        // 착용 및 장착해제버튼 토글
        if (IsEquipedItem(ItemUID, equipletCharacter.CHARACTER_UID))
        {
            // The UID passed in comes from the lookup of CharacterUID, so the test asks whether
            // this window's character wears the item, not whether any character does.
            Helper_Linker.ToggleLinkedObject(Linker, "Btn2", "UnEquip");
        }
        else
        {
            Helper_Linker.ToggleLinkedObject(Linker, "Btn2", "Equip");
        }
    }
    /// <summary>
    /// A linear search of the owned list; it returns true only when one entry has both this item
    /// UID and this character as wearer, and an empty list gives false.
    /// </summary>
    private bool IsEquipedItem(long itemUID, long equipCharUID)
    {
        List<CHARACTER_ITEM> equipList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedItemList();
        int maxCnt = equipList.Count;
        for (int i = 0; i < maxCnt; i++)
        {
            if (equipList[i].ITEM_UID == itemUID && equipList[i].EQUIP_CHARACTER_UID == equipCharUID)
                return true;
        }
        return false;
    }
    //------------------------------------------------
    // Request
    //------------------------------------------------
    private void OnRequest_Equip()
    {
        Req.item_equip req = new Req.item_equip();
        if (req != null)
        {
            CHARACTER equipletCharacter = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindCharacterFromCharacterUID(CharacterUID);
            // A character UID that LobbyStatus no longer knows aborts the request before it is
            // sent.
            if (equipletCharacter == null) return;
            req.item_uid = ItemUID;
            // The byte cast keeps only the low 8 bits, so the index must stay within 0 to 255 to
            // reach the server unchanged.
            req.equip_slot_id = (byte)FirstWearableIndex;
            req.character_uid = equipletCharacter.CHARACTER_UID;

            HttpProtocolManager.GetInstance().Request(req, OnSuccess_Equip);
        }
    }
    private void OnSuccess_Equip(Res.header response)
    {
        if (response.result_code == result.SUCCESS)
        {
            Res.item_equip msg = response as Res.item_equip;

            // Only the item record is renewed here; the unequip and sell callbacks also replace
            // the account.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalItem(msg.item_info);

            // Unlike the dice purchase, this window closes only after the server reports success;
            // a failed result leaves it open.
            HideWindow(true);

            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
        }
    }
    private void OnRequest_UnEquip()
    {
        Req.item_unequip req = new Req.item_unequip();
        if (req != null)
        {
            CHARACTER_ITEM itemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
            if (itemInfo != null)
            {
                req.item_uid = ItemUID;
                // The slot and character come from the item's own equip record, not from
                // FirstWearableIndex or CharacterUID, so the request targets whichever character
                // currently wears the item.
                req.unequip_slot_id = itemInfo.EQUIP_SLOT_ID;
                req.character_uid = itemInfo.EQUIP_CHARACTER_UID;

                HttpProtocolManager.GetInstance().Request(req, OnSuccess_UnEquip);
            }
        }
    }
    private void OnSuccess_UnEquip(Res.header response)
    {
        if (response.result_code == result.SUCCESS)
        {
            Res.item_unequip msg = response as Res.item_unequip;

            // The response's account info is stored before the item record;
            // OnMessageEvent_UnEquipItem compared account gold with the unlock cost before this
            // request.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(msg.account_info);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalItem(msg.item_info);

            HideWindow(true);

            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
        }
    }
    private void OnRequest_Sell()
    {
        Req.item_sell req = new Req.item_sell();
        if (req != null)
        {
            req.item_uid = ItemUID;
            HttpProtocolManager.GetInstance().Request(req, OnSuccess_Sell);
        }
    }
    private void OnSuccess_Sell(Res.header response)
    {
        if (response.result_code == result.SUCCESS)
        {
            Res.item_sell msg = response as Res.item_sell;

            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(msg.account_info);
            // The server names the removed UID, and that entry is dropped from LobbyStatus.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RemoveItem(msg.remove_item_uid);

            HideWindow(true);

            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
        }
    }
    //------------------------------------------------
    // CallBack
    //------------------------------------------------
    private void OnMessageEvent_SellItem(ButtonID btnID)
    {
        // Both the accept and confirm buttons count as yes; any other button, such as cancel, does
        // nothing.
        if (btnID == ButtonID.BUTTON_ACCEPT || btnID == ButtonID.BUTTON_CONFIRM)
        {
            OnRequest_Sell();
        }
    }
    private void OnMessageEvent_EquipItem(ButtonID btnID)
    {
        if (btnID == ButtonID.BUTTON_ACCEPT || btnID == ButtonID.BUTTON_CONFIRM)
        {
            OnRequest_Equip();
        }
    }
    private void OnMessageEvent_UnEquipItem(ButtonID btnID)
    {
        if (btnID == ButtonID.BUTTON_ACCEPT || btnID == ButtonID.BUTTON_CONFIRM)
        {
            CHARACTER_ITEM itemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
            if (itemInfo == null) return;
            // The unlock cost comes from the GameDB row for the item's id and grade; a missing
            // item or row drops the confirmation silently.
            GDS_ClientDefine.GDS_CharacterItem itemDB = singleton<GameDB>.instance.FindItem(itemInfo.ITEM_ID, (GDE_ItemGrade)(int)itemInfo.GRADE);
            if (itemDB == null) return;
            
            // Gold equal to the cost is enough: 500 gold against an UnlockCost of 500 sends the
            // request, while 499 opens the shortfall box.
            if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountGold() >= itemDB.UnlockCost)
            {
                OnRequest_UnEquip();
            }
            else
            {
                // The shortfall box is opened from a coroutine instead of directly inside this
                // message callback.
                StartCoroutine(StartRutine());
            }
        }
    }
    //------------------------------------------------
    private IEnumerator StartRutine()
    {
        // Waits for the next fixed-update step before opening the next box.
        yield return new WaitForFixedUpdate();

        // The box's accept button leads to the store through OnMessageEvent_NotEnouchGold.
        AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.NOT_ENOUCH_GOLD_UNEQUIP_ITEM, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_PURCHASE, OnMessageEvent_NotEnouchGold);
    }
    //------------------------------------------------
    private void OnMessageEvent_NotEnouchGold(ButtonID btnID)
    {
        if (btnID == ButtonID.BUTTON_ACCEPT)
        {
            // Switches the lobby to the store page and preselects the item-unlock subcategory,
            // then closes the item management window and this one.
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetDirectPagingScrollView(WindowID.SWIPE_WINDOW_STORE);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetSelectSubCategory(GDE_ShopSubCategoryType.SHOP_ITEM_UNLOCK);
            AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_HideItemSupervise();
            HideWindow(true);
        }
    }
    //------------------------------------------------
    // Para-Event 
    //------------------------------------------------
    public void OnBtnClick_Equip()
    {
        // Zero or less means the character has no free slot, so a notice is shown instead.
        if (FirstWearableIndex > 0)
        {
            CHARACTER_ITEM itemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
            if (itemInfo == null) return;

            // Grade S or higher, by enum order, asks for confirmation first; lower grades are
            // equipped at once.
            if (itemInfo.GRADE >= (int)GDE_ItemGrade.S)
            {
                AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.ASK_EQUIP_ITEM,
                    LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL,
                    OnMessageEvent_EquipItem,
                    ItemUID);
            }
            else
            {
                OnRequest_Equip();
            }
        }
        else
        {
            AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.NOT_EQUIP_ITEM_SLOT_IS_FULL, LobbyUI.ButtonState.ONE_BTN_CONFIRM, null, ItemUID);
        }
    }
    public void OnBtnClick_UnEquip()
    {
        CHARACTER_ITEM itemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
        if (itemInfo == null) return;
        GDS_ClientDefine.GDS_CharacterItem itemDB = singleton<GameDB>.instance.FindItem(itemInfo.ITEM_ID, (GDE_ItemGrade)(int)itemInfo.GRADE);
        if (itemDB == null) return;

        // Grade S or higher shows the unlock cost and goes through the gold check in
        // OnMessageEvent_UnEquipItem; lower grades are unequipped with no client-side gold check.
        if (itemInfo.GRADE >= (int)GDE_ItemGrade.S)
        {
            AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.ASK_UNEQUIP_ITEM,
                LobbyUI.ButtonState.TWO_BTN_CANCEL_AND_CLEAR_COST,
                OnMessageEvent_UnEquipItem,
                ItemUID,
                DataDefine.INVALID_VALUE_LONG,
                DataDefine.INVALID_VALUE_LONG,
                itemDB.UnlockCost);
        }
        else
        {
            OnRequest_UnEquip();
        }
    }
    public void OnBtnClick_Upgrade()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowItemUpgrade(ItemUID);

        // Hidden after opening the upgrade window, which takes the same item UID.
        HideWindow(true);
    }
    public void OnBtnClick_NotUpgrade()
    {
        AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.NOT_UPGRADE_ITEM_MAX_LEVEL, LobbyUI.ButtonState.ONE_BTN_CONFIRM, null, ItemUID);
    }
    public void OnBtnClick_Sell()
    {
        CHARACTER_ITEM itemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(ItemUID);
        if (itemInfo == null)
            return;
        GDS_ClientDefine.GDS_CharacterItem itemDB = singleton<GameDB>.instance.FindItem(itemInfo.ITEM_ID, (GDE_ItemGrade)(int)itemInfo.GRADE);
        if (itemDB == null)
            return;

        // Selling always asks first, and the box shows the GameDB row's SellPrice.
        AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.ASK_SELL_ITEM,
        LobbyUI.ButtonState.TWO_BTN_CANCEL_AND_SELL_COST,
        OnMessageEvent_SellItem,
        ItemUID,
        DataDefine.INVALID_VALUE_LONG,
        DataDefine.INVALID_VALUE_LONG,
        itemDB.SellPrice);
    }
    //------------------------------------------------
    private void AttachComponent()
    {
        // Called once from InitWindow, before any SetWindowData call uses the slot.
        ItemSlot = UIComponent_ItemSlot.CreateComponent(ItemHolder);
    }
}
