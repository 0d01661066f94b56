/*
 * Runs a lobby sub-window that lists dice in a scrolling list: owned dice first, then catalog dice
 * the player does not own. The selected entry fills the detail panel, the option slots and the
 * model view. Opening the window or receiving server data rebuilds DiceDataList, selects index 0
 * and calls TryListUpdate to refresh the panel and the scroll. The confirm and upgrade buttons
 * send web requests whose success callbacks update LobbyStatus. After an upgrade succeeds,
 * FlowControl enters its UPGRADE state, which locks input while an animation plays and rebuilds
 * the list from Update once the animation ends. The input handlers return early while a response
 * is pending or while that animation is playing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using common;
using common.dto.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Network.Web.Client;
using Singleton.Component;
using Singleton.Data;

public class UI_SubWindow_SelectDice : SubWindowBase
{
    /// <summary>
    /// One row of the dice list. An owned row has Data set, IsOwned true and DiceUID taken from the
    /// server record. A row the player does not own has null Data and a DiceUID of 0. DiceID is the
    /// key that AddDiceData uses to merge rows.
    /// </summary>
    protected struct DiceSlotData
    {
        public common.dto.web.DICE Data;

        public int DiceID;
        public long DiceUID;
        public bool IsOwned;

        /// <summary>
        /// One of data or script should be non-null. With data, both IDs come from the server
        /// record. Otherwise DiceID comes from script.ID, so passing null for both throws on
        /// script.ID.
        /// </summary>
        public DiceSlotData(common.dto.web.DICE data, GDS_ClientDefine.GDS_Dice script)
        {
            Data = data;
            IsOwned = (null != data) ? true : false;

            DiceUID = IsOwned ? data.DICE_UID : 0;
            DiceID = IsOwned ? data.DICE_ID : script.ID;
        }

        /// <summary>
        /// IsOwned is recomputed on every call. The other fields are replaced only when data is
        /// non-null and carries a different DiceID.
        /// </summary>
        public void SetData(common.dto.web.DICE data)
        {
            IsOwned = (null != data) ? true : false;

            if (IsOwned && DiceID != data.DICE_ID)
            {
                Data = data;
                DiceID = Data.DICE_ID;
                DiceUID = Data.DICE_UID;
            }
        }

        /// <summary>
        /// Turns the row into an unowned catalog entry only when the ID differs. A row that already
        /// holds the same DiceID keeps its owned data, so adding the catalog list after the owned
        /// list does not undo ownership.
        /// </summary>
        public void SetData(GDS_ClientDefine.GDS_Dice script)
        {
            if (DiceID != script.ID)
            {
                DiceID = script.ID;
                DiceUID = 0;
                Data = null;
                IsOwned = false;
            }
        }

        public void Clear()
        {
            Data = null;
            DiceID = 0;
            DiceUID = 0;
            IsOwned = false;
        }
    }

    [SerializeField] Button SelectButton = null;
    [SerializeField] Button UpgradeButton = null;
    [SerializeField] Button PreViewButton = null;
    [SerializeField] Button DicePreViewButton = null;

    [SerializeField] Transform OptionContainer = null;

    [SerializeField] UI_ScrollContent_DiceList ScrollContent = null;

    protected UILinker Linker = null;
    protected RawImage _RTImg = null;
    protected Animation _Animation = null;

    /// <summary>
    /// InitDiceData rebuilds this list with owned dice first and unowned dice after them.
    /// CurSelectIndex and the scroll item indices both index into it.
    /// </summary>
    protected List<DiceSlotData> DiceDataList = new List<DiceSlotData>();
    /// <summary>
    /// The length is fixed by DICE_OPTION_COUNT. Awake fills the slots through AttachComponent.
    /// SetDiceOptionList fills option data only when the length is exactly 4.
    /// </summary>
    protected UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot[] DiceOptionList = new UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot[common.logic.game.Const.DICE_OPTION_COUNT];

    /// <summary>
    /// -1 means nothing is selected, which is the value after Clear. SetButtonState treats index 0
    /// as the dice currently placed.
    /// </summary>
    private int CurSelectIndex = -1;
    /// <summary>
    /// Sequences the upgrade animation. MakeFlowControl registers the states and Update ticks them
    /// every frame.
    /// </summary>
    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

    /// <summary>
    /// Caches the image and the Animation found at fixed child paths, then links the named UI
    /// objects. After that it registers the flow states and creates the option slots, so
    /// DiceOptionList is filled before any open.
    /// </summary>
    void Awake()
    {
        /// Find Components
        _RTImg = transform.FindChild("Dice_Information/Dice_Upgrade/DICE_RT").GetComponent<RawImage>();
        _Animation = transform.FindChild("Dice_Information/Dice_Upgrade").GetComponent<Animation>();
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        MakeFlowControl();

        AttachComponent();
    }

    public void OnEnable()
    {
        // Turns on the LobbyRTMgr select-dice view while this object is active. OnDisable turns it
        // off again.
        AbstractGlobalInstance<LobbyRTMgr>.Get().ShowRT_SelectDice(true);
    }

    public void OnDisable()
    {
        // Disabling the object while the window is open runs the full close path, which clears the
        // list state and saves client dice data. The manager is null-checked here, unlike in
        // OnEnable.
        if (IsOpen)
            CloseSubWindow();

        if (null != AbstractGlobalInstance<LobbyRTMgr>.Get())
            AbstractGlobalInstance<LobbyRTMgr>.Get().ShowRT_SelectDice(false);
    }

    /// <summary>
    /// The scroll callbacks are hooked up before the first TryListUpdate so the scroll can build
    /// its items from DiceDataList. The list is rebuilt sorted, and the first entry is selected and
    /// scrolled to.
    /// </summary>
    public override void OpenSubWindow()
    {
        base.OpenSubWindow();
        
        if (null != ScrollContent)
        {
            ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
            ScrollContent.eventClearItem = OnScrollClearListItem;
        }

        InitDiceData(true);

        CurSelectIndex = 0;
        
        TryListUpdate(true, true);
    }

    public override void CloseSubWindow()
    {
        /// Scroll Work
        if (null != ScrollContent)
            ScrollContent.Clear();

        Clear();

        base.CloseSubWindow();

        if (null != AbstractGlobalInstance<LobbyManager>.Get())
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveClient_Dice();
    }

    public override void ReceiveServerData()
    {
        // Refreshes only while the window is open. When it is closed, base.ReceiveServerData is
        // skipped as well.
        if (IsOpen == true)
        {
            InitDiceData(true);

            CurSelectIndex = 0;

            TryListUpdate(true, true);

            base.ReceiveServerData();
        }
    }

    private void Clear()
    {
        for (int i = 0, cnt = DiceDataList.Count; i < cnt; ++i)
        {
            DiceDataList[i].Clear();
        }

        DiceDataList.Clear();

        CurSelectIndex = -1;
    }

    private void TryListUpdate(bool isChanged, bool isSelect = false)
    {
        // Nothing is refreshed, the scroll included, unless the selection is an owned dice at a
        // valid index. isChanged is passed on to the scroll. isSelect also moves the scroll's
        // highlight to CurSelectIndex.
        DICE curSelectDiceData = GetCurSelectDiceData();

        if (null != curSelectDiceData)
        {
            SetButtonState();

            /// Components
            SetupComponent(curSelectDiceData);
            SetDiceOptionList(curSelectDiceData);

            /// Scroll Work
            if (null != ScrollContent)
            {
                ScrollContent.TryListUpdate(DiceDataList.Count, isChanged);

                if (isSelect)
                    ScrollContent.SelectedItem(CurSelectIndex);
            }
        }
    }

    private void SetButtonState()
    {
        // Index 0 shows the check variant in place of the Select button, because that entry is
        // treated as the dice already in use.
        bool isPlaceDice = (0 == CurSelectIndex);

        Helper_Linker.SetActiveLinkedGO(Linker, "Btn_Select", !isPlaceDice);
        Helper_Linker.SetActiveLinkedGO(Linker, "Btn_Select_Check", isPlaceDice);
    }

    private void SetupComponent(DICE dice)
    {
        ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (null == lobbyStatus) return;

        // Fills the panel from the GameDB entry for dice.DICE_ID and returns quietly if the lobby
        // status or the entry is missing. For example, LEV 3 with UpgradeMax 10 shows
        // GetDice_Level(3) followed by "/10".
        GDS_ClientDefine.GDS_Dice item = common.util.singleton<common.GameDB>.instance.FindDice(dice.DICE_ID);
        if (null == item) return;

        ChangeDiceRT_Model(item.ID);

        Helper_Linker.SetText(Linker, "Lv_Text", UIUtility.GetDice_Level(dice.LEV) + "/" + item.UpgradeMax);
        Helper_Linker.SetText(Linker, "Name_Text", UIUtility.GetDice_Name(item.Name));
        Helper_Linker.SetText(Linker, "Ment_Text", UIUtility.GetDice_Ment(item.Name));

        // When the dice can be upgraded, the cost is shown in one color if the money suffices and
        // in another if it does not, and the State toggle switches to Upgrade. Otherwise the
        // toggle switches to MaxLevel.
        if (lobbyStatus.IsDiceAnUpgradebleCondition(dice.DICE_UID))
        {
            int cost = lobbyStatus.GetDiceUpgradeCost(dice.DICE_UID);
            bool enough = lobbyStatus.IsDiceAnUpgradebleMoney(dice.DICE_UID);

            // Update Cost
            Color color = UIUtility.HexToColor((enough) ? ("FBE444") : ("DB3D3D"), 1.0f);

            Helper_Linker.SetMoney(Linker, "UpgradeCost_Text", cost);
            Helper_Linker.SetMoneyColor(Linker, "UpgradeCost_Text", color);

            Helper_Linker.ToggleLinkedObject(Linker, "State", "Upgrade");
        }
        else
        {
            Helper_Linker.ToggleLinkedObject(Linker, "State", "MaxLevel");
        }
    }

    private void SetDiceOptionList(DICE dice)
    {
        if (null == dice) return;

        GDS_ClientDefine.GDS_Dice item = common.util.singleton<common.GameDB>.instance.FindDice(dice.DICE_ID);
        if (null == item) return;

        // Each of the four abilities maps to the slot at the same index, and dice.LEV is passed
        // along with the base and max values. An ability of STAT_NONE hides its slot without
        // setting data on it, so the hidden slot keeps its older data.
        if (4 == DiceOptionList.Length)
        {
            if (GDE_Option.STAT_NONE != item.Ability_1)
                DiceOptionList[0].SetOptionData(item.Ability_1, item.AbilityValBase_1, item.AbilityValMax_1, dice.LEV);
            if (GDE_Option.STAT_NONE != item.Ability_2)
                DiceOptionList[1].SetOptionData(item.Ability_2, item.AbilityValBase_2, item.AbilityValMax_2, dice.LEV);
            if (GDE_Option.STAT_NONE != item.Ability_3)
                DiceOptionList[2].SetOptionData(item.Ability_3, item.AbilityValBase_3, item.AbilityValMax_3, dice.LEV);
            if (GDE_Option.STAT_NONE != item.Ability_4)
                DiceOptionList[3].SetOptionData(item.Ability_4, item.AbilityValBase_4, item.AbilityValMax_4, dice.LEV);

            DiceOptionList[0].gameObject.SetActive(GDE_Option.STAT_NONE != item.Ability_1);
            DiceOptionList[1].gameObject.SetActive(GDE_Option.STAT_NONE != item.Ability_2);
            DiceOptionList[2].gameObject.SetActive(GDE_Option.STAT_NONE != item.Ability_3);
            DiceOptionList[3].gameObject.SetActive(GDE_Option.STAT_NONE != item.Ability_4);
        }
    }

    /// <summary>
    /// true disables the four buttons, shows their blocking overlays and turns on the lobby swipe
    /// blocker. false reverses all of it. The upgrade start calls it with true and the animation
    /// end calls it with false.
    /// </summary>
    private void ActiveNotClickable(bool isActive)
    {
        SelectButton.enabled = (isActive == false);
        UpgradeButton.enabled = (isActive == false);
        PreViewButton.enabled = (isActive == false);
        DicePreViewButton.enabled = (isActive == false);

        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Upgrade", isActive);
        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_PreView", isActive);
        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Confirm", isActive);
        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_DiceView", isActive);

        AbstractGlobalInstance<LobbyUI>.Get().SwipeUI_ActiveNotClickable(isActive);
    }

    private void DoUpgradeAnim_Dice()
    {
        // Steps run in order: sound, then the input lock, then entering UPGRADE, whose OnEnter
        // starts the animation. Swipe stays disabled until StateUpgrade_OnUpdate turns it back on.
        PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_DICE_UPGRADE, false);

        ActiveNotClickable(true);

        FlowControl.ChangeState(StateID.UPGRADE);

        AbstractGlobalInstance<LobbyUI>.Get()._Controller.DisableSwipe();
    }

    private void DoUpgradeAnim_DiceOption()
    {
        // Only slots that are active in the hierarchy animate, which means only those with an
        // ability.
        for (int i = 0, cnt = DiceOptionList.Length; i < cnt; ++i)
        {
            if (DiceOptionList[i].gameObject.activeInHierarchy)
            {
                DiceOptionList[i].DoUpgradeAnim_DiceOption();
            }
        }
    }

    private void InitDiceData(bool isSort = false)
    {
        // Owned dice are added before the unowned catalog entries, and isSort lets LobbyStatus
        // sort each group separately. The post-upgrade path calls this without sorting and keeps
        // CurSelectIndex as it is.
        DiceDataList.Clear();

        // Owned
        List<DICE> ownedDice = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedDiceList();

        if (isSort)
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedDiceList(ref ownedDice);

        for (int i = 0, cnt = ownedDice.Count; i < cnt; ++i)
        {
            AddDiceData(ownedDice[i]);
        }

        // Not Owned
        List<GDS_ClientDefine.GDS_Dice> notOwnedDice = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetNotOwnedDiceList();

        if (isSort)
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortNotOwnedDiceList(ref notOwnedDice);

        for (int i = 0, cnt = notOwnedDice.Count; i < cnt; ++i)
        {
            AddDiceData(notOwnedDice[i]);
        }
    }

    private void AddDiceData(DICE dice)
    {
        // Merges by DiceID: a row with the same ID is updated, otherwise a new owned row is
        // appended. On an empty list the search is skipped, since FindIndex would return -1 there
        // anyway.
        if (DiceDataList.Count > 0)
        {
            int index = DiceDataList.FindIndex(data => data.DiceID == dice.DICE_ID);

            if (index >= 0)
                DiceDataList[index].SetData(dice);
            else
                DiceDataList.Add(new DiceSlotData(dice, null));
        }
        else
        {
            DiceDataList.Add(new DiceSlotData(dice, null));
        }
    }

    private void AddDiceData(GDS_ClientDefine.GDS_Dice dice)
    {
        // Same merge for catalog entries. A matching row goes through SetData(script), which
        // leaves a row with the same ID unchanged.
        if (DiceDataList.Count > 0)
        {
            int index = DiceDataList.FindIndex(data => data.DiceID == dice.ID);

            if (index >= 0)
                DiceDataList[index].SetData(dice);
            else
                DiceDataList.Add(new DiceSlotData(null, dice));
        }
        else
        {
            DiceDataList.Add(new DiceSlotData(null, dice));
        }
    }

    private DICE GetCurSelectDiceData()
    {
        // Returns the server record only for an owned row at a valid index. Unowned rows, -1 and
        // out-of-range indices return null, and every caller treats null as nothing to act on.
        if (null != DiceDataList)
        {
            if (CurSelectIndex >= 0 && CurSelectIndex < DiceDataList.Count)
            {
                if (DiceDataList[CurSelectIndex].IsOwned)
                    return DiceDataList[CurSelectIndex].Data;
            }
        }
        return null;
    }

    private void ChangeDiceRT_Model(int diceID)
    {
        AbstractGlobalInstance<LobbyRTMgr>.Get().ChangeViewSelectDice(_RTImg, diceID);
    }

    private void OnRequest_UseDice()
    {
        // Sends the dice currently in use together with the dice to use. With no owned selection,
        // diceUID is 0 and GetToUseDice resolves it. Nothing is sent when the two UIDs match, so
        // confirming the dice already in use does nothing.
        common.net.msg.web.request.use_dice req = new common.net.msg.web.request.use_dice();

        if (null != req)
        {
            // Request Param Set
            DICE curSelectDiceData = GetCurSelectDiceData();
            long diceUID = (null != curSelectDiceData) ? curSelectDiceData.DICE_UID : 0;

            req.prev_dice = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseDice();
            req.curr_dice = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetToUseDice(diceUID);

            // Sending
            if (req.prev_dice.DICE_UID != req.curr_dice.DICE_UID)
            {
                HttpProtocolManager.GetInstance().Request((common.net.msg.web.request.header)req, OnSuccess_UseDice);
            }
        }
    }

    private void OnSuccess_UseDice(common.net.msg.web.response.header response)
    {
        // On success, LobbyStatus takes the returned dice list. The list is then rebuilt sorted
        // and the selection goes back to index 0, as in OpenSubWindow.
        common.net.msg.web.response.use_dice res = response as common.net.msg.web.response.use_dice;

        // Response 
        if (res.result_code == common.net.msg.web.result.SUCCESS)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalDiceList(res.dice_list);

            InitDiceData(true);

            CurSelectIndex = 0;

            TryListUpdate(true, true);
        }
    }

    private void OnRequest_UpgradeDice()
    {
        // Returning while a response is pending keeps a repeated tap from sending a second
        // upgrade. The request is sent only when the stored level is below UpgradeMax: LEV 9 with
        // UpgradeMax 10 sends, LEV 10 does not.
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        common.net.msg.web.request.dice_upgrade req = new common.net.msg.web.request.dice_upgrade();

        if (null != req)
        {
            DICE curSelectDiceData = GetCurSelectDiceData();

            if (null != curSelectDiceData)
            {
                GDS_ClientDefine.GDS_Dice famousItem = common.util.singleton<common.GameDB>.instance.FindDice(curSelectDiceData.DICE_ID);

                // Check - Level Max?
                if (famousItem.UpgradeMax > curSelectDiceData.LEV)
                {
                    req.dice_uid = curSelectDiceData.DICE_UID;

                    // Sending
                    HttpProtocolManager.GetInstance().Request((common.net.msg.web.request.header)req, OnSuccess_UpgradeDice);
                }
            }
        }
    }

    private void OnSuccess_UpgradeDice(common.net.msg.web.response.header response)
    {
        // Updates the account and the single dice record, refreshes the displayed currency amounts
        // and starts the upgrade animation. The list itself is refreshed only when that animation
        // ends.
        common.net.msg.web.response.dice_upgrade res = response as common.net.msg.web.response.dice_upgrade;

        // 성공 시
        if (res.result_code == common.net.msg.web.result.SUCCESS)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(res.account_info);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalDice(res.dice_info);

            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();

            DoUpgradeAnim_Dice();
        }
    }

    /// Scroll
    private void OnScrollUpdateListItem(int index, UIComponent_DiceSlot diceSlot)
    {
        // The scroll calls this for each item it shows, and indices outside DiceDataList are
        // ignored. his_uid is 0 for unowned rows. unLoaded is true when LobbyStatus reports the
        // dice ID as not loaded on the client.
        if (index >= 0 && index < DiceDataList.Count)
        {
            DiceSlotData slotData = DiceDataList[index];
            bool isSelected = (0 <= CurSelectIndex) && (CurSelectIndex == index);
            long his_uid = (slotData.Data != null) ? slotData.Data.DICE_UID : 0;
            bool unLoaded = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsLoadClient_Dice(slotData.DiceID) == false;

            diceSlot.Init(index, his_uid, slotData.DiceID, slotData.IsOwned, isSelected, unLoaded, OnEventHandler_SlotClick);
        }
    }

    private void OnScrollClearListItem(int index, UIComponent_DiceSlot diceSlot)
    {
        if (null != diceSlot)
        {
            diceSlot.Clear();
        }
    }

    private void OnEventHandler_SlotClick(int selectIndex)
    {
        // Ignored while a response is pending or the upgrade animation is playing. selectIndex is
        // used unchecked, so it must be a valid index, as passed by slot Init. An unowned row
        // opens the purchase view and leaves the selection unchanged. Clicking the current index
        // again does nothing.
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        if (!AnimationUtil.IsPlayingAnimation(_Animation, "Dice_Upgrade"))
        {
            if (DiceDataList[selectIndex].IsOwned == false)
            {
                AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowDicePurchase(DiceDataList[selectIndex].DiceID, selectIndex);
                return;
            }

            if (CurSelectIndex != selectIndex)
            {
                CurSelectIndex = selectIndex;

                TryListUpdate(true, false);
            }
        }
    }

    private void OnMessageEvent(RenneRa.Window.ButtonID BtnID)
    {
        // Accept pages the lobby swipe view to the store window and sets the store sub-category to
        // DICE.
        switch (BtnID)
        {
            case RenneRa.Window.ButtonID.BUTTON_ACCEPT:
                AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetDirectPagingScrollView(RenneRa.Window.WindowID.SWIPE_WINDOW_STORE);
                AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetSelectSubCategory(GDE_ShopSubCategoryType.DICE);
                break;
        }
    }

    #region OnClick - Button
    /// <summary>
    /// Opens the dice collection view unless a response is pending or the upgrade animation is
    /// playing.
    /// </summary>
    public void OnBtnClick_DiceCollect()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        if (!AnimationUtil.IsPlayingAnimation(_Animation, "Dice_Upgrade"))
        {
            AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowDiceCollect();
        }
    }

    /// <summary>
    /// At max level a message box is shown. If money is short, the cost and the popup and window
    /// IDs go to TryBuy_NotEnouchGold. Otherwise the upgrade request is sent.
    /// </summary>
    public void OnBtnClick_Upgrade()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        if (!AnimationUtil.IsPlayingAnimation(_Animation, "Dice_Upgrade"))
        {
            ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
            if (null == lobbyStatus) return;

            DICE curSelectDiceData = GetCurSelectDiceData();
            if (null == curSelectDiceData) return;

            if (lobbyStatus.IsMaxLevelDice(curSelectDiceData.DICE_UID))
            {
                // 최대레벨
                AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(RenneRa.Window.PopUpID.NOT_MAX_LEVEL_UPGRADE_DICE);
            }
            else
            {
                if (lobbyStatus.IsDiceAnUpgradebleMoney(curSelectDiceData.DICE_UID) == false)
                {
                    // 코스트 부족
                    int cost = lobbyStatus.GetDiceUpgradeCost(curSelectDiceData.DICE_UID);

                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(cost, RenneRa.Window.PopUpID.NOT_ENOUCH_GOLD_UPGRADE_DICE, RenneRa.Window.WindowID.SWIPE_WINDOW_CHARACTER);
                }
                else
                {
                    // 각성 진행
                    OnRequest_UpgradeDice();
                }
            }
        }
    }

    /// <summary>
    /// Opens the preview for the selected dice's ID, and only when an owned dice is selected.
    /// </summary>
    public void OnBtnClick_Preview()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        if (!AnimationUtil.IsPlayingAnimation(_Animation, "Dice_Upgrade"))
        {
            DICE curSelectDiceData = GetCurSelectDiceData();

            if (null != curSelectDiceData)
            {
                AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowDicePreview(curSelectDiceData.DICE_ID);
            }
        }
    }

    /// <summary>
    /// Under the same guards, sends the use_dice request for the current selection.
    /// </summary>
    public void OnBtnClick_Confirm()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
            return;

        if (!AnimationUtil.IsPlayingAnimation(_Animation, "Dice_Upgrade"))
        {
            // Request
            OnRequest_UseDice();
        }
    }
    #endregion

    #region
    /// <summary>
    /// Creates one option slot per array element under OptionContainer. This must run before
    /// SetDiceOptionList indexes DiceOptionList.
    /// </summary>
    private void AttachComponent()
    {
        for (int i = 0, cnt = DiceOptionList.Length; i < cnt; ++i)
        {
            DiceOptionList[i] = UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot.CreateComponent(OptionContainer);
        }
    }

    /// <summary>
    /// A coroutine. It waits for the prefab to load asynchronously, instantiates it and waits one
    /// frame. It then copies the prefab's scale, parents the instance keeping its local values, and
    /// leaves it inactive before handing it to OnCreate.
    /// </summary>
    public static IEnumerator CreateSubWindow(Transform parent, System.Action<UI_SubWindow_SelectDice> OnCreate)
    {
        GameObject _prefab = null;

        yield return UIUtility.CreateWindow_OutGame_Async("UISubWindow_SelectDice"
           , delegate(GameObject p)
           {
               _prefab = p;
           });

        GameObject _gameObject = Instantiate(_prefab) as GameObject;

        yield return null;

        UI_SubWindow_SelectDice _subWindow = _gameObject.GetComponent<UI_SubWindow_SelectDice>();

        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);

        OnCreate(_subWindow);
    }
    #endregion

    #region
    private enum StateID
    {
        NONE = 0,

        CLOSED,
        UPGRADE,
    }

    /// <summary>
    /// NONE has no callbacks and CLOSED has an empty enter, so only UPGRADE does any work. The
    /// controller stays in CLOSED after each upgrade.
    /// </summary>
    private void MakeFlowControl()
    {
        FlowControl.AddState(StateID.NONE, null);
        FlowControl.AddState(StateID.CLOSED, StateClosed_OnEnter);
        FlowControl.AddState(StateID.UPGRADE, StateUpgrade_OnEnter, StateUpgrade_OnUpdate);
    }

    private void Update()
    {
        FlowControl.UpdateState();
    }

    private void StateClosed_OnEnter()
    {
    }
    /// <summary>
    /// Starts the power-up effect and plays the animation once. An empty escape handler is
    /// registered for as long as the animation runs.
    /// </summary>
    private void StateUpgrade_OnEnter()
    {
    	AbstractGlobalInstance<LobbyRTMgr>.Get().ShowDicePowerUpEffect();

        if (null != _Animation)
        {
            AnimationUtil.PlayAnimation(_Animation, "Dice_Upgrade", WrapMode.Once, 1.0f);

			SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow(OnEscape_Dealy);
        }
    }

    /// <summary>
    /// Polled every frame. Once the animation stops, it rebuilds the list unsorted, refreshes with
    /// the current selection and unlocks input. It then animates the visible option slots, leaves
    /// UPGRADE, re-enables swipe and removes the escape handler added on enter.
    /// </summary>
    private void StateUpgrade_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(_Animation, "Dice_Upgrade"))
        {
            InitDiceData();

            TryListUpdate(true, false);

            ActiveNotClickable(false);

            DoUpgradeAnim_DiceOption();

            FlowControl.ChangeState(StateID.CLOSED);

            AbstractGlobalInstance<LobbyUI>.Get()._Controller.EnableSwipe();

			SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow(OnEscape_Dealy);
        }
    }

	/// <summary>
	/// Empty on purpose. It serves only as the handler registered while the upgrade plays.
	/// </summary>
	private void OnEscape_Dealy()
	{
	}
    #endregion
}
