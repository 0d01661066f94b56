/*
 * Lets the player equip up to two set effects on a deck. SetupComponent copies the lobby's
 * selected set effect IDs into SetEffectIDArray and switches each slot between its "Equip" and
 * "Empty" objects. InitSetEffectData builds the scroll list from all set effects, sorted by lobby
 * status, and the scroll callbacks draw each row. Clicking a row runs the selection rules and
 * places the effect in the first slot shown as Empty. Clicking an equipped slot sets it to -1.
 * Either change sends a deck_buff_update request, and an OK reply renews the deck and rebuilds the
 * window through ReceiveServerData.
 */
using System;
using System.Collections.Generic;
using Network.Web.Client;
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;
using common;
using common.dto.web;
using common.net.msg.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using common.util;

public class UI_Window_RelatedCardDeck_StarCardSetEffect : UI_Window_RelatedCardDeck
{
    /// <summary>
    /// Sizes SetEffectIDArray and bounds the empty slot search; the update request sends exactly
    /// indices 0 and 1.
    /// </summary>
    private const int EQUIP_SET_EFFECT_MAX_SLOT_COUNT = 2;

    [SerializeField]
    private UI_ScrollContent_SetEffectList ScrollContent;

    /// <summary>
    /// One scroll row, holding only the set effect ID that the slot component is drawn from.
    /// </summary>
    protected struct SetEffectSlotData
    {
        public int SetEffectID;

        public SetEffectSlotData(GDS_ClientDefine.GDS_SetBuff script)
        {
            this.SetEffectID = script.ID;
        }

        public void SetData(GDS_ClientDefine.GDS_SetBuff script)
        {
            if (SetEffectID != script.ID)
            {
                SetEffectID = script.ID;
            }
        }

        public void Clear()
        {
            SetEffectID = 0;
        }
    }
    protected UILinker Linker;
    protected List<SetEffectSlotData> SetEffectDataList = new List<SetEffectSlotData>();
    protected int CurSelectIndex = -1;
    /// <summary>
    /// Index i is slot "Slot0{i+1}". An entry holds 0 before any load, -1 after Clear or unequip,
    /// and otherwise an equipped set effect ID.
    /// </summary>
    protected int[] SetEffectIDArray = new int[EQUIP_SET_EFFECT_MAX_SLOT_COUNT];

    public UI_Window_RelatedCardDeck_StarCardSetEffect() : base(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_SETEFFECT, true)
    {

    }

    // Use this for initialization
    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        if (null != ScrollContent)
        {
            // Scroll callbacks are assigned on each show, after base.ShowWindow.
            ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
            ScrollContent.eventClearItem = OnScrollClearListItem;
        }
    }

    public override void HideWindow(bool isAnimation)
    {
        if (null != ScrollContent)
        {
            // Scroll items are released first, then Clear resets the rows, slot IDs and selection.
            ScrollContent.Clear();
        }

        Clear();
        base.HideWindow(isAnimation);
    }

    public override void ReceiveServerData()
    {
        // Does the same rebuild as SetWindowData, then passes on to the base handler.
        SetupComponent();

        // Resets to the first row so that TryListUpdate(true, true) selects it.
        CurSelectIndex = 0;
        InitSetEffectData();
        TryListUpdate(true, true);

        base.ReceiveServerData();
    }

    private void Clear()
    {
        for (int i = 0; i < SetEffectDataList.Count; ++i)
        {
            SetEffectDataList[i].Clear();
        }

        // Sets every slot to -1, so IsEquipmentSetEffect matches no positive ID until
        // SetupComponent refills the array.
        for (int i = 0; i < SetEffectIDArray.Length; ++i)
        {
            SetEffectIDArray[i] = -1;
        }

        SetEffectDataList.Clear();
        CurSelectIndex = -1;
    }

    public void SetWindowData()
    {
        SetupComponent();

        CurSelectIndex = 0;
        InitSetEffectData();
        TryListUpdate(true, true);
    }

    private void SetupComponent()
    {
        ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (null == lobbyStatus)
        {
            return;
        }

        List<int> setEffectIDList = lobbyStatus.GetSelectSetEffectIDList();
        if (null == setEffectIDList)
        {
            return;
        }

        int listCount = setEffectIDList.Count;
        for (int i = 0; i < listCount; ++i)
        {
            // A non-positive ID marks the slot "Empty". A positive ID with no GameDB entry leaves
            // that slot's array value and toggle as they were.
            if (setEffectIDList[i] > 0)
            {
                GDS_ClientDefine.GDS_SetBuff script = singleton<common.GameDB>.instance.FindSetEffect(setEffectIDList[i]);
                if (null != script)
                {
                    SetEffectIDArray[i] = setEffectIDList[i];
                    // i = 0 gives "Slot01", "Name01_Text" and "Desc01_Text"; i = 1 gives the "02"
                    // keys.
                    string slotLinkKey = string.Format("Slot0{0}", i + 1);
                    string nameLinkKey = string.Format("Name0{0}_Text", i + 1);
                    string descLinkKey = string.Format("Desc0{0}_Text", i + 1);

                    string name = UIUtility.GetSetEffect_Name_LK(script.InName);
                    // Both name and description are looked up from the script's InName.
                    string desc = UIUtility.GetSetEffect_Desc_LK(script.InName);
                    Helper_Linker.SetText(Linker, nameLinkKey, name);
                    Helper_Linker.SetText(Linker, descLinkKey, desc);
                    Helper_Linker.ToggleLinkedObject(Linker, slotLinkKey, "Equip");
                }
            }
            else
            {
                string slotLinkKey = string.Format("Slot0{0}", i + 1);
                Helper_Linker.ToggleLinkedObject(Linker, slotLinkKey, "Empty");
            }
        }
    }

    /// <summary>
    /// isChanged is passed to the scroll content with the row count; isSelect also moves the scroll
    /// selection to CurSelectIndex.
    /// </summary>
    public void TryListUpdate(bool isChanged, bool isSelect=false)
    {
        if (null != ScrollContent)
        {
            ScrollContent.TryListUpdate(SetEffectDataList.Count, isChanged);
            if (isSelect)
            {
                ScrollContent.SelectedItem(CurSelectIndex);
            }
        }
    }

    private bool IsSelectableSetEffect(int setEffectID)
    {
        return AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSelectableSetEffect(setEffectID);
    }

    /// <summary>
    /// Marks a list row as equipped when its ID matches either slot. A -1 or 0 entry never matches
    /// a real set effect ID.
    /// </summary>
    private bool IsEquipmentSetEffect(int setEffectID)
    {
        int arrayCount = SetEffectIDArray.Length;
        for (int i = 0; i < arrayCount; ++i)
        {
            if (SetEffectIDArray[i] == setEffectID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the UI, not SetEffectIDArray. Example: Slot01 shows Equip and Slot02 shows Empty, so
    /// index becomes 1 and the method returns true.
    /// </summary>
    private bool IsEmptySetEffectSlot(ref int index)
    {
        for (int i = 0; i < EQUIP_SET_EFFECT_MAX_SLOT_COUNT; ++i)
        {
            string slotLinkKey = string.Format("Slot0{0}", i + 1);
            if (Helper_Linker.ActiveInHierarchy(Linker, slotLinkKey, "Empty"))
            {
                index = i;
                return true;
            }
        }

        return false;
    }

    private void InitSetEffectData()
    {
        // The list is rebuilt from scratch on each call, in the order set by SortSetEffectList.
        SetEffectDataList.Clear();

        List<GDS_ClientDefine.GDS_SetBuff> setEffectList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAllSetEffectList();

        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortSetEffectList(ref setEffectList);

        int setEffectListCount = setEffectList.Count;
        for (int i = 0; i < setEffectListCount; ++i)
        {
            AddSetEffectData(setEffectList[i]);
        }
    }

    /// <summary>
    /// Rows are unique by set effect ID; a repeated ID keeps its first position instead of adding a
    /// row.
    /// </summary>
    private void AddSetEffectData(GDS_ClientDefine.GDS_SetBuff script)
    {
        if (SetEffectDataList.Count > 0)
        {
            int findedIndex = SetEffectDataList.FindIndex(data => data.SetEffectID == script.ID);

            if (findedIndex >= 0)
            {
                SetEffectDataList[findedIndex].SetData(script);
            }
            else
            {
                SetEffectDataList.Add(new SetEffectSlotData(script));
            }
        }
        else
        {
            SetEffectDataList.Add(new SetEffectSlotData(script));
        }
    }

    private void OnRequest_SetEffectUpdate()
    {
        common.net.msg.web.request.deck_buff_update request = new common.net.msg.web.request.deck_buff_update();
        if (null != request)
        {
            // The deck number is fixed at 1. Both slots are always sent, and an emptied slot goes
            // out as -1.
            request.deck_num = 1;
            request.buff_id_1 = SetEffectIDArray[0];
            request.buff_id_2 = SetEffectIDArray[1];
            HttpProtocolManager.GetInstance().Request(request, OnSuccess_SetEffectUpdate, null, true);
        }
    }

    private void OnSuccess_SetEffectUpdate(common.net.msg.web.response.header response)
    {
        if (response.result_code == result.OK)
        {
            common.net.msg.web.response.deck_buff_update msg = response as common.net.msg.web.response.deck_buff_update;
            // The deck is renewed first, so the swipe text and the rebuild in ReceiveServerData
            // both read the new selection.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalDeck(msg.deck_info);
            AbstractGlobalInstance<LobbyUI>.Get().SwipeUI_SetEffectText();
            ReceiveServerData();
        }
    }

    private void OnScrollUpdateListItem(int index, UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot setEffectSlot)
    {
        if (0 <= index && index < SetEffectDataList.Count)
        {
            SetEffectSlotData setEffectData = SetEffectDataList[index];

            // The equipped flag comes from this window's array, and the selectable flag comes from
            // lobby status.
            bool isEquipSetEffect = IsEquipmentSetEffect(setEffectData.SetEffectID);
            bool isSelectable = IsSelectableSetEffect(setEffectData.SetEffectID);

            setEffectSlot.SetSlotData(setEffectData.SetEffectID, isEquipSetEffect, isSelectable);
            // The click handler is assigned again each time a recycled slot is redrawn.
            setEffectSlot.SetEventHandler(OnEventHandler_SlotClick);
        }
    }

    private void OnScrollClearListItem(int index, UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot setEffectSlot)
    {
        if (null != setEffectSlot)
        {
            setEffectSlot.Clear();
        }
    }

    /// <summary>
    /// An ID not found in GameDB does nothing. Otherwise the checks run in order: not selectable,
    /// then a high-level group conflict, then a low-level group conflict, then no Empty slot. The
    /// first check that fails shows a popup. The group checks fill title, which goes into their
    /// messages.
    /// </summary>
    private void OnEventHandler_SlotClick(int setEffectID)
    {
        int emptyIndex = -1;

        string title = string.Empty;

        GDS_ClientDefine.GDS_SetBuff script = singleton<common.GameDB>.instance.FindSetEffect(setEffectID);
        if (null != script)
        {
            if (false == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSelectableSetEffect(setEffectID))
            {
                string titleKey = "LOBBY_STARCARD_SETBUFF";
                string messageKey = "LOBBY_STARCARD_SETBUFF_FAIL_CANTCHOICE";
                // The third argument is true where a message key is passed and false where an
                // already localized message is passed.
                AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, titleKey, messageKey);
            }
            else if (false == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsNonOverlapGroupHighLevelSetEffect(setEffectID, ref title))
            {
                string titleKey = "LOBBY_STARCARD_SETBUFF";
                string message = Localization.Instance.GetLocalizeStr("LOBBY_STARCARD_SETBUFF_FAIL_LOWLEVEL", title);
                AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, titleKey, message);
            }
            else if (false == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsNonOverlapGroupLowLevelSetEffect(setEffectID, ref title))
            {
                string titleKey = "LOBBY_STARCARD_SETBUFF";
                string message = Localization.Instance.GetLocalizeStr("LOBBY_STARCARD_SETBUFF_FAIL_HIGHLEVEL", title);
                AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, titleKey, message);
            }
            else if (false == IsEmptySetEffectSlot(ref emptyIndex))
            {
                string titleKey = "LOBBY_STARCARD_SETBUFF";
                string messageKey = "LOBBY_STARCARD_SETBUFF_FAIL_DUPLICATION";
                AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, titleKey, messageKey);
            }
            else
            {
                // The effect goes into the first slot shown as Empty, and the request is sent
                // straight away.
                SetEffectIDArray[emptyIndex] = setEffectID;
                OnRequest_SetEffectUpdate();
            }
        }
    }

    public void OnBtnClick_EquipSetEffectSlot(int index)
    {
        string slotLinkKey = string.Format("Slot0{0}", index + 1);
        // Acts only when this slot's "Equip" object is active; index 0 or 1 selects the slot.
        if (true == Helper_Linker.ActiveInHierarchy(Linker, slotLinkKey, "Equip"))
        {
            SetEffectIDArray[index] = -1;
            OnRequest_SetEffectUpdate();
        }
    }
}
