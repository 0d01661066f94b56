/*
 * Runs the lobby's horizontally swiping main pages. On init it collects every swipe window the
 * window manager has registered, moves each into the paging scroll view's content, and keeps them
 * in a list whose order is the page index. SetPagingScrollView moves the scroll view, and
 * SetCurrentPageUI records the new page and enters the MOVE state. Update drives a two-state
 * machine: it plays the bottom bar's transition clip, then a looping idle clip, and on entering
 * idle it deactivates every swipe window except the current one. The controller also shows gold
 * and cash totals and the star card and character marks read from the lobby status.
 */
using UnityEngine;
using RenneRa.Window;
using System.Collections.Generic;
using UnityEngine.UI;
using LobbyStatusData = ClientLobbyStatus;

[AddComponentMenu("RenneRa/UIWindow/Main/Controller")]
public class UI_Window_Main_Controller : WindowOutGame
{
    #region Constant Value
    /// <summary>
    /// Animation page numbers are one-based (list index + 1), so 3 is the world tour page at list
    /// index 2, the page selected in InitWindow.
    /// </summary>
    private const int START_ANI_PAGE_INDEX = 3;

    //-- Ani Clip Name
    private const string ANI_NAME_IDLE = "PageControl_Page{0}_Idle";
    /// <summary>
    /// Filled with the previous and new one-based page numbers; for example, moving from index 2 to
    /// index 3 gives "PageControl_Page3_to_Page4".
    /// </summary>
    private const string ANI_NAME_MOVE = "PageControl_Page{0}_to_Page{1}";
    #endregion

    #region Inspecter Variable

    // Inspecter
    #endregion

    #region Const / Base Variable
    private enum StateID
    {
        NONE = 0,
        PAGE_CONTROL_PAGE_IDLE,
        PAGE_CONTROL_PAGE_MOVE,
    }

    public enum SW_WindowType
    {
        /// <summary>
        /// Values resolve to -2, -1, 0, 1, 2 because NONE, IDLE and MOVE are 0, 1 and 2, so each
        /// type is an offset from the world tour page; the int is what SetPagingScrollView_Toggle
        /// receives.
        /// </summary>
        SW_WINDOW_CHARACTER = (int)StateID.PAGE_CONTROL_PAGE_MOVE * -1,
        SW_WINDOW_CARDDECK = (int)StateID.PAGE_CONTROL_PAGE_IDLE * -1,
        SW_WINDOW_WORLDTOUR = 0,
        SW_WINDOW_STORE = (int)StateID.PAGE_CONTROL_PAGE_IDLE,
        SW_WINDOW_COMMUNICATION = (int)StateID.PAGE_CONTROL_PAGE_MOVE,
    }

    // Components
    public PagingScrollViewController PSVController;

    // MonoBehaviour
    protected UILinker Linker;
    protected Animation BottomAnim;

    // Custom class
    protected List<WindowOutGame> SwipeWindowList = new List<WindowOutGame>();

    /// <summary>
    /// Together with CurrentAnimPageIndex, this names the transition clip; SetCurrentPageUI shifts
    /// the current value into this one before storing the new page.
    /// </summary>
    private int BeforeAnimPageIndex = START_ANI_PAGE_INDEX;
    private int CurrentAnimPageIndex = START_ANI_PAGE_INDEX;

    // Variable
    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

    // Condition
    private bool IsInitializeCellSize;
    /// <summary>
    /// Set by DisableSwipe; while true, SetPagingScrollView and SetCurrentPageUI do nothing.
    /// </summary>
    private bool IsPagingPrevention;
    /// <summary>
    /// Recorded by ActivationSwipeWindow and cleared by InactivationSwipeWindow; while it is true,
    /// SetPagingScrollView leaves window activation to the drag.
    /// </summary>
    private bool IsPagingDrag;

    /// <summary>
    /// The one-shot delay and duration for the next money animation; SetAssetAmount uses them and
    /// then resets them to zero.
    /// </summary>
    private float _money_ani_delay;
    private float _money_ani_duration;
    #endregion

    public UI_Window_Main_Controller()
        : base(WindowID.MAIN_WINDOW_CONTROLLER, false)
    {
    }

    public WindowID CurrentPageWindowID { get; protected set; }    

    protected override void InitWindow()
    {
        BottomAnim = this.transform.FindChild("PageControl_Bottom").GetComponent<Animation>();

        // The world tour page is the starting page, matching the starting animation page index.
        CurrentPageWindowID = WindowID.SWIPE_WINDOW_WORLDTOUR;

        // Linker
        Linker = base.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        // States are registered before the swipe windows are attached.
        MakeFlowControl();
        AttachComponent();

        base.InitWindow();
    }
 
    public override void ReceiveServerData()
    {
        // The grid cell size is set only on the first server data, sizing each cell to this
        // window's rect.
        if (IsInitializeCellSize == false)
        {
            RectTransform CS_RT = this.gameObject.GetComponent<RectTransform>();
            GridLayoutGroup GL = PSVController.CachedScrollRect.content.GetComponent<GridLayoutGroup>();
            GL.cellSize = new Vector2(CS_RT.rect.width, CS_RT.rect.height);
            // The horizontal spacing fills the gap up to 1024, so the cell plus the gap is always
            // 1024; for example, a width of 960 gives spacing 64.
            GL.spacing = new Vector2((1024 - CS_RT.rect.width), 0);

            IsInitializeCellSize = true;
        }

        // Server data is forwarded to every swipe page before the marks and money amounts are
        // refreshed.
        int count = SwipeWindowList.Count;
        for (int i = 0; i < count; ++i)
            SwipeWindowList[i].ReceiveServerData();

        SetAssetMark();
        SetAssetAmount();
    }

    public override void RefreshStatusValue()
    {
        int count = SwipeWindowList.Count;
        for (int i = 0; i < count; ++i)
            SwipeWindowList[i].RefreshStatusValue();
    }
    
    private void Update()
    {
        FlowControl.UpdateState();
    }

    public void EnableSwipe()
    {
        PSVController.CachedScrollRect.horizontal = true;
        IsPagingPrevention = false;
    }

    public void DisableSwipe()
    {
        PSVController.CachedScrollRect.horizontal = false;
        IsPagingPrevention = true;
    }

    private void SetCharacterNewMark()
    {
        bool IsCharacterNewMark = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsCharacterNewMark();
        bool IsDiceNewMark = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsDiceNewMark();
        // The character mark shows when either the character flag or the dice flag is set.
        Helper_Linker.SetActiveLinkedGO(Linker, "NewMark_Character", IsCharacterNewMark || IsDiceNewMark);
    }

    private void SetStarCardNewMark()
    {
        int count = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetStarCardNewMarkCount();
        Helper_Linker.SetText(Linker, "NewCount_Text", count.ToString());
        // The star card mark shares one object with the upgrade mark; the "Number" toggle picks
        // which count ("New" or "Upgrade") is shown.
        Helper_Linker.SetActiveLinkedGO(Linker, "Mark_StarCard", true);
        Helper_Linker.ToggleLinkedObject(Linker, "Number", "New");
    }

    private void SetStarCardUpgradeMark()
    {
        int count = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetStarCardUpgradeMarkCount();
        Helper_Linker.SetText(Linker, "UpgradeCount_Text", count.ToString());
        Helper_Linker.SetActiveLinkedGO(Linker, "Mark_StarCard", true);
        Helper_Linker.ToggleLinkedObject(Linker, "Number", "Upgrade");
    }

    private void ClearNewMark()
    {
        WindowID currentWinID = CurrentPageWindowID;

        // Only the character page clears a mark on arrival; every other page leaves the marks as
        // they are.
        switch (currentWinID)
        {
            case WindowID.SWIPE_WINDOW_CHARACTER:
                if (Helper_Linker.ActiveInHierarchy(Linker, "NewMark_Character"))
                    Helper_Linker.SetActiveLinkedGO(Linker, "NewMark_Character", false);
                break;
            default:
                break;
        }
    }

    public void SetMoneyAniTime(float delay, float duration)
    {
        _money_ani_delay = delay;
        _money_ani_duration = duration;
    }

    public void SetAssetAmount()
    {
        LobbyStatusData LSD = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        long goldAmount = LSD.GetAccountGold();
        long cashAmount = LSD.GetAccountCashSum();

        Helper_Linker.SetMoney_Notation_WithAni(Linker, "GoldAmount_Money", goldAmount, _money_ani_delay, _money_ani_duration);
        Helper_Linker.SetMoney_Notation_WithAni(Linker, "CashAmount_Money", cashAmount, _money_ani_delay, _money_ani_duration);

        // Resetting to zero means later refreshes set the amounts without animation until
        // SetMoneyAniTime is called again.
        _money_ani_delay = 0f;
        _money_ani_duration = 0f;
    }

    public void SetAssetMark()
    {
        // The new mark takes priority over the upgrade mark; if neither applies, the shared star
        // card mark is hidden.
        if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsStarCardNewMark())
        {
            SetStarCardNewMark();
        }
        else if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsStarCardUpgradeMark())
        {
            SetStarCardUpgradeMark();
        }
        else
        {
            Helper_Linker.SetActiveLinkedGO(Linker, "Mark_StarCard", false);
        }

        SetCharacterNewMark();
    }

    public void SetDirectPagingScrollView(WindowID windowID)
    {
        int index = ConvertWindowIDToIndex(windowID);

        // ConvertWindowIDToIndex returns -1 for an ID that is not in the list, and only indices
        // above zero go on, so -1 and index 0 do nothing here.
        if (index > 0)
        {
            SetPagingScrollView(index, true);
            SetCurrentPageUI(index);
        }
    }

    public void SetPagingScrollView(int index, bool isRefresh = true)
    {
        if (IsPagingPrevention == false)
        {
            if (null != PSVController)
            {
                // The list index is turned into a page offset; for example, index 3 becomes
                // SW_WINDOW_STORE (1).
                SW_WindowType startApciveWindowType = ConvertIndexToSWWinType(index);
                PSVController.SetPagingScrollView_Toggle((int)startApciveWindowType);

                // During a drag, the drag has already activated the windows, so they are only
                // activated here when no drag is in progress.
                if (false == IsPagingDrag)
                    ActivationSwipeWindow(index);
            }

            if (true == isRefresh)
                this.RefreshStatusValue();
        }
    }

    public void SetCurrentPageUI(int index)
    {
        // An index outside the swipe list is ignored, as is any index while paging is blocked.
        if (IsPagingPrevention == false &&
            0 <= index && index < SwipeWindowList.Count)
        {
            // Re-selecting the current page does nothing, so no transition clip or tutorial check
            // is repeated.
            if (CurrentPageWindowID != SwipeWindowList[index].WndID)
            {
                CurrentPageWindowID = SwipeWindowList[index].WndID;

                BeforeAnimPageIndex = CurrentAnimPageIndex;
                // Stores the one-based animation page; for example, index 4 becomes page 5.
                CurrentAnimPageIndex = index + 1;

                TryCurPageData(index);

                RefreshStatusValue();
                ClearNewMark();
            }
        }
    }

    public void ActivationSwipeWindow(int index, bool isPagingDrag = false)
    {
        IsPagingDrag = isPagingDrag;
        int SwipeWindowCount = SwipeWindowList.Count;

        for (int i = 0; i < SwipeWindowCount; ++i)
        {
            // Activates the target page and its immediate neighbours; for example, index 2
            // activates 1, 2 and 3, and index 0 activates only 0 and 1.
            if (index == i || index + 1 == i || index - 1 == i)
            {
                SwipeWindowList[i].SwipeWindowActivation(true);
            }
        }
    }

    public void InactivationSwipeWindow()
    {
        IsPagingDrag = false;
        int SwipeWindowCount = SwipeWindowList.Count;
        for (int i = 0; i < SwipeWindowCount; ++i)
        {
            // Called when the idle state is entered, so all pages except the one on screen are
            // switched off after each transition.
            if (SwipeWindowList[i].WndID != CurrentPageWindowID)
            {
                SwipeWindowList[i].SwipeWindowActivation(false);
            }
        }
    }

    public void TryCurPageData(int index)
    {
        SW_WindowType windowType = ConvertIndexToSWWinType(index);

        // Only the card deck, store and character pages check for a tutorial; world tour and
        // communication go straight to the state change.
        switch (windowType)
        {
            case SW_WindowType.SW_WINDOW_CARDDECK:
                AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorial(WindowID.SWIPE_WINDOW_CARDDECK, -1);
                break;
            case SW_WindowType.SW_WINDOW_STORE:
                AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorial(WindowID.SWIPE_WINDOW_STORE, -1);
                break;
            case SW_WindowType.SW_WINDOW_CHARACTER:
                AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorial(WindowID.SWIPE_WINDOW_CHARACTER, -1);
                break;
        }

        // Entering MOVE plays the transition clip; MOVE then switches to IDLE when the clip has
        // finished.
        FlowControl.ChangeState(StateID.PAGE_CONTROL_PAGE_MOVE);
    }

    private SW_WindowType ConvertIndexToSWWinType(int index)
    {
        switch (index)
        {
            case 0: return SW_WindowType.SW_WINDOW_CHARACTER;
            case 1: return SW_WindowType.SW_WINDOW_CARDDECK;
            case 2: return SW_WindowType.SW_WINDOW_WORLDTOUR;
            case 3: return SW_WindowType.SW_WINDOW_STORE;
            case 4: return SW_WindowType.SW_WINDOW_COMMUNICATION;
        }
        // Any index outside 0 to 4 falls back to the world tour type.
        return SW_WindowType.SW_WINDOW_WORLDTOUR;
    }

    private int ConvertWindowIDToIndex(WindowID windowID)
    {
        int cnt = SwipeWindowList.Count;

        // A linear search by window ID; the index is the position in which AttachComponent added
        // the window.
        for (int i = 0; i < cnt; ++i)
        {
            if (SwipeWindowList[i].WndID == windowID)
                return i;
        }

        return -1;
    }

    public void OnBtnClick_CashBuy()    // 상점보기기
    {
        // The store page is shown before the cash sub-category is selected.
        SetDirectPagingScrollView(WindowID.SWIPE_WINDOW_STORE);
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetSelectSubCategory(GDE_ShopSubCategoryType.CASH);
    }

    public void OnBtnClick_GoldBuy()     // 상점보기
    {
        SetDirectPagingScrollView(WindowID.SWIPE_WINDOW_STORE);
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetSelectSubCategory(GDE_ShopSubCategoryType.GOLD);
    }

    public void OnBtnClick_Option()     // 설정창
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowOption();
    }

    private void AttachComponent()
    {
        List<WindowID> swipeWindowIDList = new List<WindowID>();
        // The manager fills the list with registered swipe IDs; their order becomes the page order
        // in SwipeWindowList.
        AbstractGlobalInstance<WindowOutGameManager>.Get().GetAllRegistedWindowID_Swipe(ref swipeWindowIDList);

        for (int i = 0; i < swipeWindowIDList.Count; ++i)
        {
            WindowOutGame windowLobby = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(swipeWindowIDList[i]) as WindowOutGame;
            SetComponentParent(windowLobby);
            SwipeWindowList.Add(windowLobby);
        }
    }

    private void SetComponentParent(WindowOutGame windowLobby)
    {
        RectTransform CS_RT = windowLobby.gameObject.GetComponent<RectTransform>();
        // The window is placed under the scroll content so the grid layout positions it as a page.
        CS_RT.SetParent(PSVController.CachedScrollRect.content);
        // Scale is reset to 1 after reparenting, and the window is activated so it is laid out in
        // the grid.
        CS_RT.localScale = Vector3.one;
        windowLobby.gameObject.SetActive(true);
    }

    #region FlowControl

    private void MakeFlowControl()
    {
        // Idle has only an enter action; Move also has an update that checks for the end of the
        // clip.
        FlowControl.AddState(StateID.PAGE_CONTROL_PAGE_IDLE, StateIdle_OnEnter, null, null);
        FlowControl.AddState(StateID.PAGE_CONTROL_PAGE_MOVE, StateMove_OnEnter, StateMove_OnUpdate, null);
    }

    private void StateIdle_OnEnter()
    {
        // Uses the current page; for example, page 3 gives "PageControl_Page3_Idle", which loops
        // until the next move.
        string strIdle = string.Format(ANI_NAME_IDLE, CurrentAnimPageIndex);

        AnimationUtil.PlayAnimation(BottomAnim, strIdle, WrapMode.Loop);
        InactivationSwipeWindow();
    }

    private void StateMove_OnEnter()
    {
        string strMove = string.Format(ANI_NAME_MOVE, BeforeAnimPageIndex, CurrentAnimPageIndex);
        AnimationUtil.PlayAnimation(BottomAnim, strMove, WrapMode.Once);
    }

    private void StateMove_OnUpdate()
    {
        string strMove = string.Format(ANI_NAME_MOVE, BeforeAnimPageIndex, CurrentAnimPageIndex);

        // The clip name is rebuilt each frame from the same two indices, so a page change mid-clip
        // checks the new clip name.
        if (!AnimationUtil.IsPlayingAnimation(BottomAnim, strMove))
        {
            FlowControl.ChangeState(StateID.PAGE_CONTROL_PAGE_IDLE);
        }
    }
    #endregion
}
