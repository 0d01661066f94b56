/*
 * Lists the dice the player owns and the dice not yet owned, filtered by a three-way toggle, in a
 * scroll list, and lets the player choose which owned dice to use. InitDiceData rebuilds
 * DiceDataList from LobbyStatus, and TryListUpdate gives ScrollContent the count. ScrollContent
 * then calls OnScrollUpdateListItem for each slot it needs, and that method binds
 * DiceDataList[index]. CurSelectIndex is shared by slot clicks, the highlight and the use_dice
 * request. It is set to 0 whenever the data is rebuilt on show, server refresh or successful use,
 * and to -1 on hide. Hiding clears the toggle group, the scroll content and the list, then saves
 * the client-side dice state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using GDS_ClientDefine;
using GDE_Character_Enum;
using RenneRa.Window;

public class UI_Window_RelatedCharacter_DiceCollect : UI_Window_RelatedCharacter 
{
    /// <summary>
    /// The values must match the toggle indexes in ToggleGroup, because OnClickToggle casts the
    /// clicked index straight to this enum.
    /// </summary>
    private enum ToggleType
    {
        AllView             = 0,        // 전체보기
        OwnedDiceView       = 1,        // 소유중인 주사위만
        NotOwnedDiceView    = 2,        // 구매가능한 주사위만
    }
    /// <summary>
    /// Decides which of the two blocks in InitDiceData run; it is reset to AllView on each show.
    /// </summary>
    private ToggleType                  CurrentToggleType;
    
    #region UIObject
    [SerializeField] private UIComponent_ToggleGroup        ToggleGroup;    
    [SerializeField] private UI_ScrollContent_DiceList      ScrollContent;
    #endregion

    /// <summary>
    /// -1 means no selection: nothing is highlighted and GetCurSelectDiceData returns null.
    /// </summary>
    protected int                   CurSelectIndex = -1;
    /// <summary>
    /// Owned dice come first, then dice not yet owned, each in the order LobbyStatus sorts them.
    /// </summary>
    protected List<DiceSlotData>    DiceDataList = new List<DiceSlotData>();

    public UI_Window_RelatedCharacter_DiceCollect() :
        base(WindowID.RELATED_CHARACTER_WINDOW_DICE_COLLECT)
    {
    }

    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {
        // Disabling the object while it is shown routes through HideWindow, so the cleanup and the
        // client save still happen.
        if (IsShown == true)
        {
            HideWindow(true);
        }
    }

    protected override void InitWindow()
    {
        base.InitWindow();
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        CurrentToggleType = ToggleType.AllView;

        if (null != ToggleGroup)
        {
            // The handlers are assigned with = rather than +=, so showing the window again does
            // not stack callbacks.
            ToggleGroup.eventClickToggle = OnClickToggle;
            // Toggle state and CurrentToggleType both reset to AllView on every show.
            ToggleGroup.SetToggleOn((int)ToggleType.AllView);
        }

        if (null != ScrollContent)
        {
            ScrollContent.eventUpdateItem   = OnScrollUpdateListItem;
            ScrollContent.eventClearItem    = OnScrollClearListItem;
        }

        // The data is built before TryListUpdate so the scroll list gets the right count;
        // selecting index 0 highlights the first entry.
        InitDiceData();
        CurSelectIndex = 0;
        TryListUpdate(true, true);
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
        // The list is cleared and the selection reset to -1 after both UI components are cleared.
        Clear();

        base.HideWindow(isAnimation);

        // The client dice state is saved on every hide, once LobbyManager exists.
        if(null != AbstractGlobalInstance<LobbyManager>.Get())
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SaveClient_Dice();
        }
    }

    //***********************************************************************
    // 서버 데이터 수신
    //***********************************************************************
    public override void ReceiveServerData()
    {
        // While hidden, the refresh is skipped, including the base call; ShowWindow rebuilds the
        // list anyway.
        if (IsShown == true)
        {
            InitDiceData();
            CurSelectIndex = 0;
            TryListUpdate(true, true);

            base.ReceiveServerData();
        }
    }

    //***********************************************************************
    // 이벤트 함수
    // OnClickToggle()          : 토글 버튼 눌렀을 때
    //***********************************************************************
    private void OnClickToggle(int index, Toggle toggle)
    {
        // The toggle only takes effect when IsSameToggle holds for the index and toggle passed in.
        if (this.ToggleGroup.IsSameToggle(index, toggle))
        {
            CurrentToggleType = (ToggleType)index;
            // CurSelectIndex is not reset here, so the highlight stays at the same position in the
            // newly filtered list, and passing false leaves the selection call out.
            InitDiceData();
            TryListUpdate(true, false);
        }
    }

    private void TryListUpdate(bool isChanged, bool isSelect = false)
    {
        if (null != ScrollContent)
        {
            // The count is always the full DiceDataList; isSelect additionally tells ScrollContent
            // to select CurSelectIndex.
            ScrollContent.TryListUpdate(DiceDataList.Count, isChanged);
            if (isSelect == true)
            {
                ScrollContent.SelectedItem(CurSelectIndex);
            }
        }
    }

    //***********************************************************************
    // 리스트 데이터 설정 & 정렬
    //***********************************************************************
    private void InitDiceData()
    {
        DiceDataList.Clear();

        // AllView runs both blocks; OwnedDiceView skips the second block and NotOwnedDiceView
        // skips this one.
        if (CurrentToggleType != ToggleType.NotOwnedDiceView)
        {
            List<common.dto.web.DICE> ownedDiceList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedDiceList();
            // The list is passed by ref, so the sort may hand back a different list instance.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedDiceList(ref ownedDiceList);
            
            for (int i = 0; i < ownedDiceList.Count; ++i)
            {
                AddDiceData(ownedDiceList[i]);
            }
        }

        if (CurrentToggleType != ToggleType.OwnedDiceView)
        {
            List<GDS_ClientDefine.GDS_Dice> notOwnedDiceList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetNotOwnedDiceList();
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortNotOwnedDiceList(ref notOwnedDiceList);
            
            for (int i = 0; i < notOwnedDiceList.Count; ++i)
            {
                AddDiceData(notOwnedDiceList[i]);
            }
        }
    }

    /// <summary>
    /// Entries are kept unique by DiceID: an ID already in DiceDataList is not appended a second
    /// time. The Count check only skips the search when the list is empty.
    /// </summary>
    private void AddDiceData(common.dto.web.DICE serverData)
    {
        if (DiceDataList.Count > 0)
        {
            int index = DiceDataList.FindIndex(data => data.DiceID == serverData.DICE_ID);
            if (index >= 0)
            {
                DiceDataList[index].SetData(serverData);
            }
            else
            {
                // A new entry built from server data counts as owned.
                DiceDataList.Add(new DiceSlotData(serverData, null));
            }
        }
        else
        {
            DiceDataList.Add(new DiceSlotData(serverData, null));
        }
    }

    private void AddDiceData(GDS_ClientDefine.GDS_Dice scriptData)
    {
        if (DiceDataList.Count > 0)
        {
            int index = DiceDataList.FindIndex(data => data.DiceID == scriptData.ID);
            if (index >= 0)
            {
                DiceDataList[index].SetData(scriptData);
            }
            else
            {
                // A new entry built from script data counts as not owned, with UID 0.
                DiceDataList.Add(new DiceSlotData(null, scriptData));
            }
        }
        else
        {
            DiceDataList.Add(new DiceSlotData(null, scriptData));
        }
    }

    private void Clear()
    {
        // Each entry's Clear runs before the list itself is emptied.
        for(int i = 0; i < DiceDataList.Count; ++i)
        {
            DiceDataList[i].Clear();
        }
        DiceDataList.Clear();
        CurSelectIndex = -1;
    }

    private common.dto.web.DICE GetCurSelectDiceData()
    {
        // Returns server data only for an owned entry at a valid index; a not-owned entry, -1 or
        // an out-of-range index give null.
        if (null != DiceDataList && 0 <= CurSelectIndex && CurSelectIndex < DiceDataList.Count)
        {
            if (DiceDataList[CurSelectIndex].IsOwned == true)
            {
                return DiceDataList[CurSelectIndex].Data;
            }
        }
        return null;
    }

    //***********************************************************************
    // HTTPS - 주사위 사용
    //***********************************************************************
    private void OnRequest_UseDice()
    {
        common.net.msg.web.request.use_dice req = new common.net.msg.web.request.use_dice();
        if (null != req)
        {
            common.dto.web.DICE data = GetCurSelectDiceData();
            // With no owned dice selected, UID 0 is passed to GetToUseDice.
            long diceUID            = (null != data) ? data.DICE_UID : 0;
            // prev_dice holds the dice currently in use and curr_dice the one to switch to.
            req.prev_dice           = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseDice();
            req.curr_dice           = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetToUseDice(diceUID);

            // 기존 선택중인 주사위와 동일한 주사위면 서버에 보내지 않음
            if (req.prev_dice.DICE_UID != req.curr_dice.DICE_UID)
            {
                Network.Web.Client.HttpProtocolManager.GetInstance().Request(req, OnSuccess_UseDice, null, true);
            }
        }
    }

    private void OnSuccess_UseDice(common.net.msg.web.response.header response)
    {
        // The response is cast to use_dice before its result code is read.
        common.net.msg.web.response.use_dice res = response as common.net.msg.web.response.use_dice;
        if (res.result_code == common.net.msg.web.result.SUCCESS)
        {
            // 보유주사위 리스트 갱신
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalDiceList(res.dice_list);
            // The character swipe window is refreshed along with this window's own list.
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
            
            // After a successful switch, the list is rebuilt from the renewed dice list and the
            // selection returns to the first entry.
            InitDiceData();
            CurSelectIndex = 0;
            TryListUpdate(true, true);
        }
    }

    //***********************************************************************
    // 이벤트 함수(UIScroll)
    // OnUpdateListItem()   : 리스트 아이템 새로 만들어졌을 때
    // OnClearListItem()    : 리스트 아이템 삭제될 때
    //***********************************************************************
    private void OnScrollUpdateListItem(int index, UIComponent_DiceSlot diceSlot)
    {
        if(0 <= index && index < DiceDataList.Count)
        {
            DiceSlotData slotData = DiceDataList[index];
            // An index is highlighted only when it equals CurSelectIndex, and -1 never matches.
            bool isSelected = (0 <= CurSelectIndex && CurSelectIndex == index);
            // A dice counts as new when IsLoadClient_Dice returns false for its ID.
            bool isNew      = !AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsLoadClient_Dice(slotData.DiceID);
            diceSlot.Init(index, slotData.DiceUID, slotData.DiceID, slotData.IsOwned, isSelected, isNew, OnEventHandler_SlotClick);
        }
    }

    private void OnScrollClearListItem(int index, UIComponent_DiceSlot diceSlot)
    {
        if (null != diceSlot)
        {
            // Slots that have no component are skipped.
            diceSlot.Clear();
        }
    }

    public void OnEventHandler_SlotClick(int selectIndex)
    {
        // Clicking the slot that is already selected does nothing; any other click redraws the
        // list to move the highlight without a selection call.
        if (CurSelectIndex != selectIndex)
        {
            CurSelectIndex = selectIndex;
            TryListUpdate(true, false);
        }
    }

    //***********************************************************************
    // 이벤트 함수
    // OnBtnClick_Select()      : 선택하기 버튼 클릭
    //***********************************************************************
    public void OnBtnClick_Select()
    {
        // Sends the use request for whatever CurSelectIndex points at now.
        OnRequest_UseDice();
    }

    /// <summary>
    /// One list row, holding either server data for an owned dice or just a script ID for one not
    /// yet owned.
    /// </summary>
    protected struct DiceSlotData
    {
        public common.dto.web.DICE      Data;
        public int                      DiceID;
        public long                     DiceUID;
        public bool                     IsOwned;

        /// <summary>
        /// When data is null, the entry is not owned, its ID comes from script and its UID is 0; in
        /// that case script must be non-null.
        /// </summary>
        public DiceSlotData(common.dto.web.DICE data, GDS_ClientDefine.GDS_Dice script)
        {
            this.Data   = data;
            this.IsOwned= (null == data) ? false : true;
            this.DiceUID= (true == IsOwned) ? data.DICE_UID : 0;
            this.DiceID = (true == IsOwned) ? data.DICE_ID : script.ID;
        }

        /// <summary>
        /// The fields are replaced only when the incoming DICE_ID differs from DiceID. A null
        /// argument clears IsOwned but leaves Data, DiceID and DiceUID unchanged.
        /// </summary>
        public void SetData(common.dto.web.DICE data)
        {
            IsOwned = (null == data) ? false : true;
            if (true == IsOwned)
            {
                if (DiceID != data.DICE_ID)
                {
                    Data = data;
                    DiceID = Data.DICE_ID;
                    DiceUID = Data.DICE_UID;
                }
            }
        }

        /// <summary>
        /// Resets the entry to not owned only when the script ID differs from DiceID.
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

        /// <summary>
        /// Zeroes every field, leaving the same state as a default struct.
        /// </summary>
        public void Clear()
        {
            Data    = null;
            DiceID  = 0;
            DiceUID = 0;
            IsOwned = false;
        }
    }
}
