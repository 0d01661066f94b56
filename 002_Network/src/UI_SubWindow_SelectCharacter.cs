/*
 * Lists the player's owned characters, then the unowned ones, in a scrolling list. For the
 * selected owned character it shows the model, account level and experience, item slots and option
 * rows, and it switches the character in use through a web request. Opening wires the scroll
 * callbacks, rebuilds CharacterDataList, refreshes every panel through TryListUpdate and starts a
 * loop that flips the dual price on unowned slots every three seconds. CurSelectIndex links these
 * parts: slot clicks change it, and the panels and the list read it. Closing clears the list,
 * saves client character data and stops the loop.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using System.Collections;
using System.Collections.Generic;

using common.dto.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using common.util;

using Network.Web;
using Network.Web.Client;

using Singleton.Data;



public class UI_SubWindow_SelectCharacter : SubWindowBase
{
    [SerializeField]
    private Image BaseGage;
    [SerializeField]
    private Transform ItemContainer;
    [SerializeField]
    private Transform OptionContainer;
    [SerializeField]
    private UI_ScrollContent_CharacterList ScrollContent;

    protected UILinker Linker;
    protected RawImage _RTImg;
    private bool IsMakeRTCharacter = false;
    /// <summary>
    /// Handle of the running ToggleDualPrice loop, kept so CloseSubWindow can stop it.
    /// </summary>
    protected Coroutine _Coroutine;
    protected System.Collections.IEnumerator _IEnumerator;

    /// <summary>
    /// One entry per character ID, owned first and unowned after, in the order InitCharacterData
    /// builds. A position here is both the scroll list index and the value CurSelectIndex holds.
    /// </summary>
    protected List<CharacterSlotData> CharacterDataList = new List<CharacterSlotData>();
    protected UIComponent_ItemSlot[] CharacterItemSlotList = new UIComponent_ItemSlot[common.logic.game.Const.ITEM_SLOT_COUNT];
    /// <summary>
    /// Fixed at eight rows. SetCharacterOptionList gives row i the option enum value i + 1.
    /// </summary>
    protected UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot[] CharacterOptionList = new UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot[8];

    /// <summary>
    /// -1 means no selection, and Clear sets it. Each rebuild sets it to 0, the first entry, which
    /// is owned whenever the player owns any character.
    /// </summary>
    private int CurSelectIndex = -1;
    #region function
    private void Awake()
    {
        // This RawImage receives the character render view that SetCharater switches.
        _RTImg = transform.FindChild("Character_Mask/Char_Transform").GetComponent<RawImage>();

        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        AttachComponent();
    }

    public void OnEnable()
    {
        // The render-texture view for character selection is turned on each time the object
        // becomes active and turned off in OnDisable.
        AbstractGlobalInstance<LobbyRTMgr>.Get().ShowRT_SelectCharacter(true);
    }

    public void OnDisable()
    {
        // Deactivating the object while the window is open runs the full close, so the data is
        // cleared and the price loop is stopped.
        if (IsOpen == true)
            CloseSubWindow();


        // The manager lookup is checked here because it can return null.
        if (AbstractGlobalInstance<LobbyRTMgr>.Get() != null)
            AbstractGlobalInstance<LobbyRTMgr>.Get().ShowRT_SelectCharacter(false);

    }

    public override void OpenSubWindow()
    {
        base.OpenSubWindow();

        if (null != ScrollContent)
        {
            // These callbacks make the scroll list draw, clear and toggle each slot from
            // CharacterDataList by index.
            ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
            ScrollContent.eventClearItem = OnScrollClearListItem;
            ScrollContent.eventCallback = OnScrollCallback;
        }

        // The selection is set before the rebuild so that TryListUpdate shows the first entry and,
        // with isSelect true, highlights it.
        CurSelectIndex = 0;
        InitCharacterData();
        TryListUpdate(true, true);

        // The enumerator and the coroutine handle are stored so that CloseSubWindow can stop the
        // loop.
        _IEnumerator = ToggleDualPrice();
        _Coroutine = StartCoroutine(_IEnumerator);
    }

    /// <summary>
    /// Clears the scroll content and the slot data, which resets CurSelectIndex to -1, then closes
    /// through the base. It saves client character data when the lobby manager exists, and finally
    /// stops the dual-price loop.
    /// </summary>
    public override void CloseSubWindow()
    {
        if (null != ScrollContent)
            ScrollContent.Clear();

        Clear();

        base.CloseSubWindow();

        if (null != AbstractGlobalInstance<LobbyManager>.Get())
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveClient_Character();
        }

        if (null != _Coroutine)
            StopCoroutine(_Coroutine);
      
    }

    public override void ReceiveServerData()
    {
        // Server updates rebuild the list only while the window is open, and the selection returns
        // to the first entry.
        if (IsOpen)
        {
            CurSelectIndex = 0;
            InitCharacterData();
            TryListUpdate(true, true);
            base.ReceiveServerData();
        }
    }

    #endregion

    /// <summary>
    /// Refreshes every panel for the selected owned character. When the selection is unowned or out
    /// of range, GetCurSelectCharData returns null and nothing is updated, the scroll list
    /// included. isChanged is passed to the scroll list. isSelect also moves the list highlight to
    /// CurSelectIndex.
    /// </summary>
    private void TryListUpdate(bool isChanged, bool isSelect = false)
    {
        CHARACTER data = GetCurSelectCharData();
        if (null != data)
        {
            SetButtonState();
            SetupComponent(data);
            SetCharacterSlotList(data);
            SetCharacterItemList(data);
            SetCharacterOptionList(data);
            SetCharater(data.CHARACTER_ID);

            if (null != ScrollContent)
            {
                ScrollContent.TryListUpdate(CharacterDataList.Count, isChanged);
                if (isSelect) ScrollContent.SelectedItem(CurSelectIndex);
            }
        }
    }

    private void SetButtonState()
    {
        // Only index 0 shows the checked variant of the confirm button. Every other index shows
        // the plain confirm button.
        bool isCheck = (0 == CurSelectIndex);
        Helper_Linker.SetActiveLinkedGO(Linker, "Btn_Confirm", !isCheck);
        Helper_Linker.SetActiveLinkedGO(Linker, "Btn_Confirm_Check", isCheck);
    }

private void SetCharater(int characterID)
    {
            AbstractGlobalInstance<LobbyRTMgr>.Get().ChangeViewSelectCharacter(_RTImg, characterID);
    }

    private void SetCharacterDualPrice()
    {
        int count = CharacterDataList.Count;
        // Passes the entry count to the scroll list's callback pass, which reaches
        // OnScrollCallback for the slots it covers.
        ScrollContent.TryCallback(count);
    }

    private void SetupComponent(CHARACTER character)
    {
        GDS_ClientDefine.GDS_Character DB_character = common.util.singleton<common.GameDB>.instance.FindCharacter(character.CHARACTER_ID);
        if (null == DB_character)
            return;
      

      

        // Level, nickname and experience come from the account, not from the selected character.
        // Only the name and line of text use the character's DB entry.
        string level = UIUtility.GetCharacter_Level_LK((byte)AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel());
        string name = UIUtility.GetCharacter_Name_LK(DB_character.Name);
        string description = UIUtility .GetCharacter_Ment_LK (DB_character.Name ); 
        string nickName = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountNickName();

        Helper_Linker.SetText(Linker, "Lv_Text", level);
        Helper_Linker.SetText(Linker, "Name_Text", name);
        Helper_Linker.SetText(Linker, "Ment_Text", description);
        Helper_Linker.SetText(Linker, "NickName_Text", nickName);

        // Progress within the level is total account experience minus the previous level's
        // maximum. The bar range is this level's maximum minus its minimum. For example, a total
        // of 1500, a previous maximum of 1000 and a current range of 2000 − 1000 give 500/1000, so
        // the text shows 500 and 1000 and the fill is 0.5.
        float exp = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountExp() - common.util.singleton<common.GameDB>.instance.GetAccountExp_Max(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel() - 1);
        float expMax = common.util.singleton<common.GameDB>.instance.GetAccountExp_Max(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel()) - common.util.singleton<common.GameDB>.instance.GetAccountExp_Min(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel());

        // Clamped so that a total below the previous level's maximum shows zero progress and an
        // empty bar, never a negative value.
        if (exp < 0)
            exp = 0;

        string acountExp = Localization.Instance.GetLocalizeStr("LOBBY_COMMON_EXP", new string[] { exp.ToString(), expMax.ToString() });
        Helper_Linker.SetText(Linker, "ExpValue_Text", acountExp);
        Helper_UI.SetImageFillAmount(BaseGage, exp / expMax);
    }

    /// <summary>
    /// Shows as many slots as the character's ItemSlot count and hides the rest. Each shown slot is
    /// made non-interactive, then left empty or locked by comparing the account level with the
    /// constant ItemSlot_Open_Level_N, with N counting from 1. For example, ItemSlot 3 shows slots
    /// 0 to 2, and slot 2 reads ItemSlot_Open_Level_3.
    /// </summary>
    private void SetCharacterSlotList(CHARACTER character)
    {
        GDS_ClientDefine.GDS_Character DB_character = common.util.singleton<common.GameDB>.instance.FindCharacter(character.CHARACTER_ID);
        if (null == DB_character)
            return;

        int count = CharacterItemSlotList.Length;
        for (int index = 0; index < count; index++)
        {
            if (DB_character.ItemSlot > index)
            {
                CharacterItemSlotList[index].gameObject.SetActive(true);
                CharacterItemSlotList[index].SetSelectSlotEventHandler(null);
                CharacterItemSlotList[index].SetButtonState(false);
                int open_level = common.util.singleton<common.GameDB>.instance.FindConstance(string.Format("ItemSlot_Open_Level_{0}", index + 1));
                if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel() >= open_level)
                    CharacterItemSlotList[index].SetEmptyItemSlot();
                else
                    CharacterItemSlotList[index].SetLockItemSlot(open_level);
            }
            else
            {
                CharacterItemSlotList[index].gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Must run after SetCharacterSlotList, because only active slots left empty (not locked) are
    /// filled. The item at list position i goes into slot i by position, whatever its EQUIP_SLOT_ID
    /// is.
    /// </summary>
    private void SetCharacterItemList(CHARACTER character)
    {
        GDS_ClientDefine.GDS_Character DB_character = common.util.singleton<common.GameDB>.instance.FindCharacter(character.CHARACTER_ID);
        if (null == DB_character)
            return;

        List<CHARACTER_ITEM> CharItemList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetEquipItemList(character.CHARACTER_UID);
        if (null == CharItemList)
            return;

        int count = CharItemList.Count;
        for (int index = 0; index < count; index++)
        {
            if (CharacterItemSlotList[index].gameObject.activeInHierarchy && CharacterItemSlotList[index].IsEmptySlot())
            {
                CharacterItemSlotList[index].SetOwnedItem(CharItemList[index].ITEM_UID, index);
                CharacterItemSlotList[index].SetSelectSlotEventHandler(null);
                CharacterItemSlotList[index].SetButtonState(false);
            }
        }
    }

    private void SetCharacterOptionList(CHARACTER character)
    {
        int count = CharacterOptionList.Length;
        for (int index = 0; index < count; index++)
        {
            // The option enum is cast from index + 1, so row 0 shows option 1 and row 7 shows
            // option 8.
            CharacterOptionList[index].SetOptionData(character, (GDE_Option)(index + 1));
            Helper_UI.SetActive(CharacterOptionList[index], true);
        }
    }

    /// <summary>
    /// Reads the character in use, not the selected one. It returns true and writes the UID of the
    /// first equipped item whose EQUIP_SLOT_ID equals slotIndex. When nothing matches, itemUID is
    /// left as the caller passed it.
    /// </summary>
    private bool IsItemEquipSlotIndex(ref long itemUID, int slotIndex)
    {
        CHARACTER character = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseCharacter();
        if (null == character)
            return false;

        List<CHARACTER_ITEM>  charItems = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetEquipItemList(character.CHARACTER_UID);
        if (null == charItems)
            return false;

        int count = charItems.Count;
        for (int index = 0; index < count; index++)
        {
            if (charItems[index].EQUIP_SLOT_ID == slotIndex)
            {
                itemUID = charItems[index].ITEM_UID;
                return true;
            }
        }

        return false;
    }

    private IEnumerator ToggleDualPrice()
    {
        // One WaitForSeconds is reused. The first toggle comes three seconds after start, the loop
        // repeats with no exit, and only StopCoroutine in CloseSubWindow ends it.
        WaitForSeconds _delay = new WaitForSeconds(3.0f);

        while (true)
        {
            yield return _delay;
            SetCharacterDualPrice();
        }   
    }

    /// <summary>
    /// State for one list entry. Owned entries carry the server CHARACTER and its UID. Unowned
    /// entries carry only the DB ID, with UID 0 and Data null. DualPriceIndex keeps the price an
    /// unowned slot shows, so that OnScrollUpdateListItem can restore it into whichever slot draws
    /// the entry.
    /// </summary>
    protected class CharacterSlotData
    {
        public bool IsOwned = false;
        public CHARACTER Data = null;
        public int CharacterID = 0;
        public long CharacterUID = 0;
        public int DualPriceIndex = 0;

        /// <summary>
        /// With data null, the ID comes from script. With data set, script is not read and may be
        /// null.
        /// </summary>
        public CharacterSlotData(CHARACTER data, GDS_ClientDefine.GDS_Character script)
        {
            Data = data;
            DualPriceIndex = 0;
            IsOwned = (null == data) ? false : true;
            CharacterID = IsOwned ? data.CHARACTER_ID : script.ID;
            CharacterUID = IsOwned ? data.CHARACTER_UID : 0L;
        }

        /// <summary>
        /// Null data only clears IsOwned, and the other fields stay. Data with the same ID as the
        /// stored one only sets IsOwned, so the first stored record for that ID is kept.
        /// </summary>
        public void SetData(CHARACTER data)
        {
            IsOwned = (null == data) ? false : true;
            if (IsOwned)
            {
                if (CharacterID != data.CHARACTER_ID)
                {
                    Data = data;
                    DualPriceIndex = 0;
                    CharacterID = Data.CHARACTER_ID;
                    CharacterUID = Data.CHARACTER_UID;
                }
            }
        }

        public void SetData(GDS_ClientDefine.GDS_Character script)
        {
            // Resets the entry to unowned only when the ID differs. The same ID leaves ownership,
            // Data and UID untouched.
            if (CharacterID != script.ID)
            {
                CharacterID = script.ID;
                Data = null;
                IsOwned = false;
                CharacterUID = 0L;
                DualPriceIndex = 0;
            }
        }

        public void Clear()
        {
            Data = null;
            IsOwned = false;
            CharacterID = 0;
            CharacterUID = 0L;
            DualPriceIndex = 0;
        }
    }

    private void Clear()
    {
        int count = CharacterDataList.Count;
        for (int index = 0; index < count; index++)
            CharacterDataList[index].Clear();
        CharacterDataList.Clear();

        CurSelectIndex = -1;
    }

    private CHARACTER GetCurSelectCharData()
    {
        // Returns the server record only for an in-range owned entry. A selection of -1, out of
        // range, or unowned gives null, and the panels, confirm and item buttons then do nothing.
        if (null != CharacterDataList && (0 <= CurSelectIndex && CurSelectIndex < CharacterDataList.Count) && CharacterDataList[CurSelectIndex].IsOwned)
            return CharacterDataList[CurSelectIndex].Data;

        return null;
    }

    private void OnRequest_UseCharacter()
    {
        common.net.msg.web.request.use_character request = new common.net.msg.web.request.use_character();
        if (null != request)
        {
            common.dto.web.CHARACTER character = GetCurSelectCharData();
            // With no owned selection, UID 0 is passed to GetToUseCharacter.
            long character_uid = (null != character) ? character.CHARACTER_UID : 0L;

            request.prev_char = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseCharacter();
            request.curr_char = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetToUseCharacter(character_uid);

            // The request is skipped when the chosen character is already the one in use, judged
            // by UID.
            if (request.prev_char.CHARACTER_UID != request.curr_char.CHARACTER_UID)
            {
                HttpProtocolManager.GetInstance().Request(request,
                    (response) => { OnSuccess_UseCharacter(response); });
            }
        }
    }

    private void OnSuccess_UseCharacter(common.net.msg.web.response.header response)
    {
        common.net.msg.web.response.use_character protocol = response as common.net.msg.web.response.use_character;

        // Only a success result renews the character list, refreshes the world tour window and
        // rebuilds this list with the selection back on the first entry.
        if (protocol.result_code == common.net.msg.web.result.c_success)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalCharacterList(protocol.character_list);

            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_WORLDTOUR);

            CurSelectIndex = 0;
            InitCharacterData();
            TryListUpdate(true, true);
        }
    }

    private void OnScrollUpdateListItem(int index, UIComponent_CharacterSlot charSlot)
    {
        if (0 <= index && index < CharacterDataList.Count)
        {
            CharacterSlotData data = CharacterDataList[index];
            bool isSelect = (0 <= CurSelectIndex && CurSelectIndex == index);
            // A slot is marked for download when the client data for its character ID is not
            // loaded yet.
            bool isDownload = (!AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsLoadClient_Character(data.CharacterID));
            charSlot.Init(index, data.CharacterUID, data.CharacterID, data.IsOwned, isSelect, isDownload, data.DualPriceIndex, OnEventHandler_SlotClick);
        }
    }

    private void OnScrollClearListItem(int index, UIComponent_CharacterSlot charSlot)
    {
        if (null != charSlot)
            charSlot.Clear();
    }
    private void OnScrollCallback(int index, UIComponent_CharacterSlot charSlot)
    {
        if (index >= 0 && index < CharacterDataList.Count)
        {
            CharacterSlotData data = CharacterDataList[index];
            // Only unowned entries toggle. The slot's new price index is written back so that
            // later redraws of this entry keep it.
            if (!data.IsOwned)
            {
                charSlot.ToggleDuarPrice();
                data.DualPriceIndex = charSlot.GetDualPriceIndex();
            }
        }
    }

    private void OnEventHandler_SlotClick(int index)
    {
        // Clicking the current slot again does nothing. A new pick refreshes the panels with
        // isSelect false, so this call does not move the list highlight.
        if (CurSelectIndex != index)
        {
            CurSelectIndex = index;
            TryListUpdate(true, false);
        }
    }

    /// <summary>
    /// Rebuilds from empty: owned characters in the lobby's sorted order, then unowned ones. An
    /// unowned DB entry whose ID matches an owned entry reaches SetData(script) with equal IDs, so
    /// the owned entry stays as it is.
    /// </summary>
    private void InitCharacterData()
    {
        CharacterDataList.Clear();

        List<CHARACTER> ownedList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedCharacterList();
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedCharacterList(ref ownedList);
        for (int index = 0; index < ownedList.Count; index++)
            AddCharacterData(ownedList[index]);

        List<GDS_ClientDefine.GDS_Character> unownedList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetNotOwnedCharacterList();
       AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortNotOwnedCharacterList(ref unownedList);
        for (int index = 0; index < unownedList.Count; index++)
            AddCharacterData(unownedList[index]);
    }

    /// <summary>
    /// Merges by character ID. A new ID appends an owned entry. An existing ID goes through
    /// SetData, which keeps the first record for that ID. The Count check only skips the search
    /// when the list is empty.
    /// </summary>
    private void AddCharacterData(CHARACTER Character)
    {
        if(CharacterDataList.Count>0)
        {
          int index=  CharacterDataList.FindIndex(data => data.CharacterID == Character.CHARACTER_ID);
            if (index >= 0)
                CharacterDataList[index].SetData(Character);
            else
                CharacterDataList.Add(new CharacterSlotData(Character, null));
        }
        else
        {
            CharacterDataList.Add(new CharacterSlotData(Character, null));
        }


    }

    /// <summary>
    /// Same merge for DB entries. A new ID appends an unowned entry, and an existing ID is left as
    /// is by SetData(script).
    /// </summary>
    private void AddCharacterData(GDS_ClientDefine.GDS_Character DB_Character)
    {
        if (CharacterDataList.Count > 0)
        {
            int index = CharacterDataList.FindIndex(data => data.CharacterID == DB_Character.ID);
            if (index >= 0)
                CharacterDataList[index].SetData(DB_Character);
            else
                CharacterDataList.Add(new CharacterSlotData(null, DB_Character));
        }
        else
        {
            CharacterDataList.Add(new CharacterSlotData(null, DB_Character));
        }
    }

    #region UI Event 
    public void OnBtnClick_Confirm()
    {
        OnRequest_UseCharacter();
    }

    public void OnBtnClick_Costume()
    {
    }

    public void OnBtnClick_ItemSupervise()
    {
        // Item management and preview open only when the selection is an owned character.
        CHARACTER character = GetCurSelectCharData();
        if (null != character)
        {
            AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowItemSupervise(character.CHARACTER_UID);
        }
    }

    public void OnBtnClick_CharacterCollect()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowCharacterCollect();
    }

    public void OnBtnClick_Preview()
    {
        CHARACTER character = GetCurSelectCharData();
        if (null != character)
        {
            AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowCharacterPreview(character.CHARACTER_ID);
        }
    }
    #endregion

    /// <summary>
    /// Called once from Awake. It creates every item slot and all eight option rows, and later
    /// refreshes only show, hide or refill them.
    /// </summary>
    private void AttachComponent()
    {
        for (int i = 0; i < CharacterItemSlotList.Length; i++)
        {
            CharacterItemSlotList[i] = UIComponent_ItemSlot.CreateComponent(this.ItemContainer);
        }

        for (int i = 0; i < CharacterOptionList.Length; i++)
        {
            CharacterOptionList[i] = UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot.CreateComponent(this.OptionContainer);
        }
    }

    /// <summary>
    /// Coroutine factory. It waits for the async prefab load, instantiates the prefab, waits one
    /// frame, then parents the instance with its local values kept. It leaves the instance inactive
    /// before handing its component to OnCreate.
    /// </summary>
    public static IEnumerator CreateSubWindow(Transform parent, System.Action<UI_SubWindow_SelectCharacter> OnCreate)
    {
        GameObject _prefab = null;
        yield return UIUtility.CreateWindow_OutGame_Async("UISubWindow_SelectCharacter", (prefab) =>
        {
            _prefab = prefab;
        });

        GameObject _gameObject = GameObject.Instantiate(_prefab) as GameObject;
        yield return null;
        UI_SubWindow_SelectCharacter _subWindow = _gameObject.GetComponent<UI_SubWindow_SelectCharacter>();
        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);
        OnCreate(_subWindow);
    }
}
