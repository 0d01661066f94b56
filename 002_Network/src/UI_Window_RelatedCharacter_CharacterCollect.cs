/*
 * Lists owned and not-owned characters in a scroll list, filtered by a three-way toggle.
 * ShowWindow wires the toggle and scroll callbacks, resets the filter to all and builds
 * CharacterDataList with the first row selected. It also starts a coroutine that asks the scroll
 * content every three seconds to run a callback, which flips the dual price display on not-owned
 * slots. Pressing Select sends use_character only when the chosen character differs from the one
 * in use, and an OK reply renews the list and rebuilds it. HideWindow clears the UI and data,
 * saves client character state and stops the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Singleton.Data;
using Network.Web.Client;
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using common.dto.web;
using common.net.msg.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Common;

public class UI_Window_RelatedCharacter_CharacterCollect : UI_Window_RelatedCharacter
{
    /// <summary>
    /// A class, not a struct, so changes made through CharacterDataList[i] stay in the list.
    /// </summary>
    protected class CharacterSlotData
    {
        public bool IsOwned = false;
        public CHARACTER Data = null;
        public int CharacterID = 0;
        public long CharacterUID = 0;
        public int DualPriceIndex = 0;

        /// <summary>
        /// Owned rows take their ID and UID from data, and script may then be null. new
        /// CharacterSlotData(null, script) gives IsOwned false, UID 0 and ID script.ID.
        /// </summary>
        public CharacterSlotData(CHARACTER data, GDS_ClientDefine.GDS_Character script)
        {
            Data = data;
            DualPriceIndex = 0;
            IsOwned = (null != data);
            CharacterUID = IsOwned ? data.CHARACTER_UID : 0;
            CharacterID = IsOwned ? data.CHARACTER_ID : script.ID;
        }

        /// <summary>
        /// IsOwned is always updated, but the other fields change only for an owned character with
        /// a different ID. A matching ID keeps the existing Data.
        /// </summary>
        public void SetData(CHARACTER data)
        {
            IsOwned = (null != data);
            if (IsOwned == true && CharacterID != data.CHARACTER_ID)
            {
                Data = data;
                DualPriceIndex = 0;
                CharacterID = Data.CHARACTER_ID;
                CharacterUID = Data.CHARACTER_UID;
            }
        }

        public void SetData(GDS_ClientDefine.GDS_Character script)
        {
            if (CharacterID != script.ID)
            {
                CharacterID = script.ID;
                CharacterUID = 0L;
                Data = null;
                IsOwned = false;
                DualPriceIndex = 0;
            }
        }

        public void Clear()
        {
            Data = null;
            IsOwned = false;
            CharacterID = 0;
            CharacterUID = 0;
            DualPriceIndex = 0;
        }
    }

    /// <summary>
    /// The values match toggle indices 0 to 2, because OnClickToggle casts the clicked index
    /// straight to this type.
    /// </summary>
    private enum ToggleType
    {
        AllView = 0,
        OwnedCharView,
        NotOwnedCharView
    }

    private ToggleType CurrentToggleType = ToggleType.AllView;

    [SerializeField]
    private UIComponent_ToggleGroup ToggleGroup;
    [SerializeField]
    private UI_ScrollContent_CharacterList ScrollContent;
    /// <summary>
    /// The handle is kept so that HideWindow can stop the dual price loop.
    /// </summary>
    protected Coroutine _Coroutine = null;
    protected IEnumerator _IEnumerator = null;

    protected int CurSelectIndex = -1;
    protected List<CharacterSlotData> CharacterDataList = new List<CharacterSlotData>();

    public UI_Window_RelatedCharacter_CharacterCollect() : base(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_COLLECT)
    {

    }

    protected override void InitWindow()
    {
        base.InitWindow();
    }

    public void OnEnable()
    {

    }
    public void OnDisable()
    {
        // Hiding on disable lets the cleanup in HideWindow run: the client character save and the
        // coroutine stop.
        if (IsShown == true)
        {
            HideWindow(true);
        }
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        CurrentToggleType = ToggleType.AllView;

        if (null != ToggleGroup)
        {
            ToggleGroup.eventClickToggle = OnClickToggle;
            // SetToggleOn(0) lines up with AllView, to which CurrentToggleType is reset on every show.
            ToggleGroup.SetToggleOn(0);
        }

        if (null != ScrollContent)
        {
            ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
            ScrollContent.eventClearItem = OnScrollClearListItem;
            ScrollContent.eventCallback = OnScrollCallback;
        }

        CurSelectIndex = 0;
        InitCharacterData();
        TryListUpdate(true, true);

        // Each show starts a new loop; HideWindow stops the one stored in _Coroutine.
        _IEnumerator = ToggleDualPrice();
        _Coroutine = StartCoroutine(_IEnumerator);
    }

    public override void HideWindow(bool isAnimation)
    {
        if (null != ToggleGroup)
        {
            ToggleGroup.Clear();
        }
        if (null != ScrollContent)
        {
            ScrollContent.Clear();
        }

        Clear();
        base.HideWindow(isAnimation);

        if (null != AbstractGlobalInstance<LobbyManager>.Get())
        {
            // Client character state is saved after the window has hidden, and only when a
            // LobbyManager exists.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveClient_Character();
        }

        if (null != _Coroutine)
        {
            StopCoroutine(_Coroutine);
        }
    }

    public override void ReceiveServerData()
    {
        // Updates are ignored while hidden, because the list is rebuilt on the next show.
        if (IsShown == false)
            return;

        CurSelectIndex = 0;
        InitCharacterData();
        TryListUpdate(true, true);

        base.ReceiveServerData();
    }

    private void OnClickToggle(int index, Toggle toggle)
    {
        // Acts only when IsSameToggle is true. The index becomes the filter, and the list is
        // redrawn without moving the selection.
        if (true == ToggleGroup.IsSameToggle(index, toggle))
        {
            CurrentToggleType = (ToggleType)index;
            InitCharacterData();
            TryListUpdate(true);
        }
    }

    private void TryListUpdate(bool isChanged, bool isSelect=false)
    {
        if (null != ScrollContent)
        {
            ScrollContent.TryListUpdate(CharacterDataList.Count, isChanged);
            if (isSelect)
            {
                ScrollContent.SelectedItem(CurSelectIndex);
            }
        }
    }

    private void SetCharacterDualPrice()
    {
        int listCount = CharacterDataList.Count;

        // The list count is passed to TryCallback; the scroll content decides which slots receive
        // OnScrollCallback.
        int index = listCount;
        ScrollContent.TryCallback(index);
    }

    private IEnumerator ToggleDualPrice()
    {
        // One wait object is reused, and the loop runs until StopCoroutine is called.
        WaitForSeconds _delay = new WaitForSeconds(3.0f);
        while (true)
        {
            yield return _delay;

            SetCharacterDualPrice();
        }
    }




    private void InitCharacterData()
    {
        CharacterDataList.Clear();

        // AllView adds sorted owned characters, then sorted not-owned ones. OwnedCharView skips
        // the second part and NotOwnedCharView skips the first.
        if (CurrentToggleType != ToggleType.NotOwnedCharView)
        {
            List<CHARACTER> serverList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedCharacterList();

            // Sort Server Data
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedCharacterList(ref serverList);

            for (int i = 0; i < serverList.Count; ++i)
            {
                AddCharacterData(serverList[i]);
            }
        }

        if (CurrentToggleType != ToggleType.OwnedCharView)
        {
            List<GDS_ClientDefine.GDS_Character> scriptList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetNotOwnedCharacterList();

            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortNotOwnedCharacterList(ref scriptList);

            for (int i = 0; i < scriptList.Count; ++i)
            {
                AddCharacterData(scriptList[i]);
            }
        }
    }

    private void AddCharacterData(CHARACTER character)
    {
        if (CharacterDataList.Count > 0)
        {
            // Rows are unique by character ID, so an ID that repeats updates its existing row.
            int findedIndex = CharacterDataList.FindIndex(data => data.CharacterID == character.CHARACTER_ID);

            if (findedIndex >= 0)
            {
                CharacterDataList[findedIndex].SetData(character);
            }
            else
            {
                CharacterDataList.Add(new CharacterSlotData(character, null));
            }
        }
        else
        {
            CharacterDataList.Add(new CharacterSlotData(character, null));
        }
    }

    private void AddCharacterData(GDS_ClientDefine.GDS_Character character)
    {
        if (CharacterDataList.Count > 0)
        {
            // If a not-owned entry has the ID of an owned row, SetData sees the same ID and the
            // owned row is kept unchanged.
            int findedIndex = CharacterDataList.FindIndex(data => data.CharacterID == character.ID);

            if (findedIndex >= 0)
            {
                CharacterDataList[findedIndex].SetData(character);
            }
            else
            {
                CharacterDataList.Add(new CharacterSlotData(null, character));
            }
        }
        else
        {
            CharacterDataList.Add(new CharacterSlotData(null, character));
        }
    }

    private void Clear()
    {
        for (int i = 0; i < CharacterDataList.Count; ++i)
        {
            CharacterDataList[i].Clear();
        }

        CharacterDataList.Clear();
        CurSelectIndex = -1;
    }

    private CHARACTER GetCurSelectCharData()
    {
        // Returns null when the index is outside the list or the row is not owned.
        if ((null != CharacterDataList && 0 <= CurSelectIndex && CurSelectIndex < CharacterDataList.Count)
            && CharacterDataList[CurSelectIndex].IsOwned)
        {
            return CharacterDataList[CurSelectIndex].Data;
        }
        return null;
    }

    private void OnRequest_UseCharacter()
    {
        common.net.msg.web.request.use_character request = new common.net.msg.web.request.use_character();
        if (null != request)
        {
            CHARACTER data = GetCurSelectCharData();
            // A UID of 0 is passed when no owned character is selected.
            long uid = (null != data) ? data.CHARACTER_UID : 0;

            request.prev_char = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseCharacter();
            request.curr_char = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetToUseCharacter(uid);
            // The request is sent only when the character to use differs by UID from the one in
            // use.
            if (request.prev_char.CHARACTER_UID != request.curr_char.CHARACTER_UID)
            {
                HttpProtocolManager.GetInstance().Request(request, OnSuccess_UseCharacter, null, true);
            }
        }
    }

    private void OnSuccess_UseCharacter(common.net.msg.web.response.header response)
    {
        common.net.msg.web.response.use_character msg = response as common.net.msg.web.response.use_character;

        if (msg.result_code == result.OK)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalCharacterList(msg.character_list);

            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);

            // After the rebuild the selection goes back to the first row.
            CurSelectIndex = 0;
            InitCharacterData();
            TryListUpdate(true, true);
        }
    }

    private void OnScrollUpdateListItem(int index, UIComponent_CharacterSlot charSlot)
    {
        if (0 <= index && index < CharacterDataList.Count)
        {
            CharacterSlotData charData = CharacterDataList[index];

            bool isSelected = (0 <= CurSelectIndex && CurSelectIndex == index);
            // The notice flag is true when IsLoadClient_Character returns false for this character
            // ID.
            bool mailNotice = !AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsLoadClient_Character(charData.CharacterID);
            charSlot.Init(index, charData.CharacterUID, charData.CharacterID, charData.IsOwned, isSelected, mailNotice, 0, OnEventHandler_SlotClick);
        }
    }

    private void OnScrollClearListItem(int index, UIComponent_CharacterSlot charSlot)
    {
        if (null != charSlot)
        {
            charSlot.Clear();
        }
    }

    private void OnScrollCallback(int index, UIComponent_CharacterSlot charSlot)
    {
        if (index >= 0 && index < CharacterDataList.Count)
        {
            CharacterSlotData charData = CharacterDataList[index];
            // Only not-owned rows flip their price display; the slot's new index is stored on the
            // shared row data.
            if (!charData.IsOwned)
            {
                charSlot.ToggleDuarPrice();
                charData.DualPriceIndex = charSlot.GetDualPriceIndex();
            }
        }
    }

    public void OnEventHandler_SlotClick(int selectIndex)
    {
        // Clicking the row that is already selected does nothing. Otherwise the list is redrawn so
        // that each slot's isSelected flag follows the new index.
        if (CurSelectIndex != selectIndex)
        {
            CurSelectIndex = selectIndex;
            TryListUpdate(true);
        }
    }

    public void OnBtnClick_Select()
    {
        OnRequest_UseCharacter();
    }
}
