/*
 * Lets the player edit a card deck: a fixed row of deck slots sits above a scrollable grid of
 * owned cards, and one card at a time can be moved into a slot. Slot components and two dummy
 * cards are built once, asynchronously, after Awake. Each time server data arrives, the layout is
 * resized, set-effect texts are filled in, missing owned-card components are created and every
 * component is refilled from LobbyStatus. A swap starts with ActiveChangeCardDeck and continues in
 * OnChangeCardDeck_Start, which validates the move and sends the slot-update request. Only the
 * success callback plays the swap tween, whose completion ends change mode. A separate buff update
 * may follow when a card came from the owned list.
 */
using saveData;
using Network.Web.Client;
using Singleton.Data;
using RenneRa.Window;
using common;
using common.dto.web;
using common.logic;
using common.util;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Integration;

public class UI_Window_Swipe_CardDeck : WindowOutGame
{
    #region Serializable Fields
    [SerializeField]
    ScrollRect                          ScrollRect                      = null;
    [SerializeField]
    RectTransform                       UseCardDeckContainer            = null;
    [SerializeField]
    RectTransform                       OwnedCardCardContainer          = null;
    [SerializeField]
    RectTransform                       TrickPanel                      = null;
    [SerializeField]
    RectTransform                       UseDummyCardDeckHolder          = null;
    [SerializeField]
    RectTransform                       KeepDummyCardDeckHolder         = null;
    [SerializeField]
    RectTransform                       ChangeCardDeckContainer         = null;
    #endregion
    #region Protected Field
    /// <summary>
    /// Resolves the named objects and texts that the Helper_Linker calls look up; it is filled in
    /// InitWindow.
    /// </summary>
    protected UILinker                  Linker                          = null;
    protected Transform                 UseCardDeckHolder               = null;
    protected Transform                 OwnedCardDeckHolder             = null;
    /// <summary>
    /// Its padding, cell size and spacing drive the height that ReSize computes for the owned-card
    /// grid.
    /// </summary>
    protected GridLayoutGroup           OwnedCardDeckHolderGLG          = null;
    protected RectTransform             OwnedCardDeckContainer_TitleBar = null;

    /// <summary>
    /// The card being placed. It is an owned-type component parented under UseDummyCardDeckHolder
    /// and shown only while change mode is active.
    /// </summary>
    protected UIComponent_OwnedDeck     UseDummyCardDeck                = null;
    /// <summary>
    /// A use-type snapshot of the slot's previous card. It is placed over the target slot and
    /// tweened away to show that card leaving.
    /// </summary>
    protected UIComponent_UseDeck       KeepDummyCardDeck               = null;

    /// <summary>
    /// True when the card being placed already sits in a use slot, so the move rearranges the deck
    /// instead of equipping a card from the owned list.
    /// </summary>
    protected bool                      IsUseCardDeckChangeLocation     = false;
    /// <summary>
    /// Zero-based slot chosen in OnChangeCardDeck_Start. It is sent to the server as a one-based
    /// number.
    /// </summary>
    protected int                       ToUseCardDeckSlotIndex          = 0;
    protected long                      ReplaceStarCardUID              = 0;

    protected UIComponent_UseDeck[]     UseCardDeckList                 = new UIComponent_UseDeck[common.logic.game.Const.USE_DECK_COUNT];
    protected List<UIComponent_OwnedDeck> OwnedCardDeckList             = new List<UIComponent_OwnedDeck>();

    protected common.logic.game.SortType CurrentStarCardSortType        = common.logic.game.SortType.GROUP;
    #endregion

    #region Private Field
    /// <summary>
    /// Holds the two swap tweens, so a new swap can cancel any that are still running.
    /// </summary>
    LTDescr[] TweenMove = new LTDescr[2];
    #endregion

    public UI_Window_Swipe_CardDeck() : base(WindowID.SWIPE_WINDOW_CARDDECK, true) { }

    #region InitWindow
    /// <summary>
    /// Must run before ReceiveServerData, because ReSize and RePosition read the Holder grid and
    /// the Title bar found here.
    /// </summary>
    protected override void InitWindow()
    {
        UseCardDeckHolder           = UseCardDeckContainer.FindChild("Holder").GetComponent<Transform>();
        OwnedCardDeckHolder         = OwnedCardCardContainer.FindChild("Holder").GetComponent<Transform>();
        OwnedCardDeckHolderGLG      = OwnedCardCardContainer.FindChild("Holder").GetComponent<GridLayoutGroup>();
        OwnedCardDeckContainer_TitleBar = OwnedCardCardContainer.FindChild("Title").GetComponent<RectTransform>();

        Linker = base.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    /// <summary>
    /// Builds the slot and dummy components, so UseCardDeckList entries and both dummies exist
    /// before any refresh uses them.
    /// </summary>
    public override IEnumerator Initialize_AfterAwake_Async()
    {
        yield return AttachComponent();
    }

    #endregion

    /// <summary>
    /// The order matters. CreateDynamicComponent adds any missing owned components before
    /// RenewalAllCardDeckList fills them, since SetOwnedCardDeckList only fills components that
    /// already exist.
    /// </summary>
    public override void ReceiveServerData()
    {
        ReSize();
        RePosition();
        SetupComponent();
        CreateDynamicComponent();
        RenewalAllCardDeckList();
    }

    /// <summary>
    /// Resets every button state, clears all selections and scrolls back to the top.
    /// </summary>
    public override void RefreshStatusValue()
    {
        SetAllCardDeckButtonState();
        ReleaseSelectedAllCardDeck();
        ScrollRect.verticalNormalizedPosition = 1f;
    }

    #region Window Animation
    public override void SwipeWindowActivation(bool isActive)
    {
        // The Window_Frame object is only toggled when its active state differs from the requested
        // one.
        if (Helper_Linker.ActiveInHierarchy(Linker, "Window_Frame") != isActive)
            Helper_Linker.SetActiveLinkedGO(Linker, "Window_Frame", isActive);
    }
    #endregion

    #region Set Card List
    /// <summary>
    /// Indexes UseCardDeckList by position in the server list, so that list must not be longer than
    /// USE_DECK_COUNT. Slots beyond the list's length are left as they were. Handlers are rebound
    /// on every refresh.
    /// </summary>
    private void SetUseCardDeckList()
    {
        var starCardUIDList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetUseCardDeckList();
        var starCardListCount = starCardUIDList.Count;

        for (int i = 0; i < starCardListCount; i++)
        {
			UseCardDeckList [i].gameObject.SetActive(true);
            UseCardDeckList[i].SetToggleLinkedObject("Normal");
            UseCardDeckList[i].SetUseDeck(starCardUIDList[i], i);
            UseCardDeckList[i].SetCardDeckState(UIComponent_UseDeck.CardDeckState.NORMAL);
            UseCardDeckList[i].SetEventHandler_OnChangeCardDeck(new CallbackInt(OnChangeCardDeck_Start));
            UseCardDeckList[i].SetEventHandler_ActiveChangeCardDeck(new CallbackLong(ActiveChangeCardDeck));
            UseCardDeckList[i].SetEventHandler_ReleaseSelectedAllCardDeck(new CallbackEmpty(ReleaseSelectedAllCardDeck));
        }
    }

    /// <summary>
    /// Puts every slot into the same state. CHANGE is used while a card is being placed, and NORMAL
    /// restores them.
    /// </summary>
    private void SetUseCardDeckStateList(UIComponent_UseDeck.CardDeckState state)
    {
        int listCount = UseCardDeckList.Length;

        for (int i = 0; i < listCount; i++)
        {
            UseCardDeckList[i].SetCardDeckState(state);
        }
    }

    private void SetUseCardDeckButtonState()
    {
        int listCount = UseCardDeckList.Length;

        for (int i = 0; i < listCount; i++)
        {
            UseCardDeckList[i].SetButtonState();
        }
    }

    /// <summary>
    /// Only slots in SELECT are reset to the Normal look and NORMAL state; other states, such as
    /// CHANGE, are left alone.
    /// </summary>
    private void ReleaseSelectedUseCardDeck()
    {
        int listCount = UseCardDeckList.Length;

        for (int i = 0; i < listCount; i++)
        {
            if (UseCardDeckList[i].CurrentState == UIComponent_UseDeck.CardDeckState.SELECT)
            {
                UseCardDeckList[i].SetToggleLinkedObject("Normal");
                UseCardDeckList[i].SetCardDeckState(UIComponent_UseDeck.CardDeckState.NORMAL);
            }
        }
    }

    /// <summary>
    /// A slot keeps its frame visible only while its top or bottom point falls inside the given
    /// rect, checked as screen points. Slots entirely outside the viewport have their frame hidden.
    /// </summary>
    private void ActivateCurrentlyVisibleUseCardDeck(RectTransform rc)
    {
        int listCount = UseCardDeckList.Length;

        for (int i = 0; i < listCount; i++)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(rc, UseCardDeckList[i].GetTopPosition()) ||
               RectTransformUtility.RectangleContainsScreenPoint(rc, UseCardDeckList[i].GetBottomPosition()))
            {
                UseCardDeckList[i].WindowFrame.gameObject.SetActive(true);
            }
            else
            {
                UseCardDeckList[i].WindowFrame.gameObject.SetActive(false);
            }
        }
    }

    private void SetOwnedCardDeckList()
    {
        var starCardList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedCardDeckList();
        // Re-sorts by the current sort type each time, so the sort buttons only need to change the
        // type and call this method.
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedStarCardList(ref starCardList, CurrentStarCardSortType);
        var starCardListCount = starCardList.Count;

        for (int i = 0; i < starCardListCount; i++)
        {
            // Only existing components are filled. Extra components left over from a larger list
            // are hidden after this loop.
            if (OwnedCardDeckList.Count > i && null != OwnedCardDeckList[i])
            {
                OwnedCardDeckList[i].gameObject.SetActive(true);
                OwnedCardDeckList[i].SetToggleLinkedObject("Normal");
                OwnedCardDeckList[i].SetOwnedDeck(starCardList[i].STARCARD_UID);
                OwnedCardDeckList[i].SetCardDeckState(UIComponent_OwnedDeck.CardDeckState.NORMAL);
                OwnedCardDeckList[i].SetEventHandler_ActiveChangeCardDeck(new CallbackLong(ActiveChangeCardDeck));
                OwnedCardDeckList[i].SetEventHandler_ReleaseSelectedAllCardDeck(new CallbackEmpty(ReleaseSelectedAllCardDeck));
            }
        }
        for (int i = starCardListCount; i < OwnedCardDeckList.Count; i++)
        {
            if (null != OwnedCardDeckList[i])
                OwnedCardDeckList[i].gameObject.SetActive(false);
        }
        // The count text shows the number of owned cards against the total number of cards, both
        // read from LobbyStatus.
        var lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (lobbyStatus == null) return;
        string desc = SingletonData<Localization>.Instance.GetLocalizeStr(
                                                        "LOBBY_STARCARD_CATEGORY_OWNED_COUNT",
                                                        lobbyStatus.GetOwnedStarCardListCount().ToString(),
                                                        lobbyStatus.GetAllStarCardCount().ToString()
                                                    );
        Helper_Linker.SetText(Linker, "CardDeckCount_Text", desc);
    }

    private void SetOwnedCardDeckButtonState()
    {
        int listCount = OwnedCardDeckList.Count;

        for (int i = 0; i < listCount; i++)
        {
            OwnedCardDeckList[i].SetButtonState();
        }
    }

    private void ReleaseSelectedOwnedCardDeck()
    {
        int listCount = OwnedCardDeckList.Count;

        for (int i = 0; i < listCount; i++)
        {
            if (OwnedCardDeckList[i].CurrentState == UIComponent_OwnedDeck.CardDeckState.SELECT)
            {
                OwnedCardDeckList[i].SetToggleLinkedObject("Normal");
                OwnedCardDeckList[i].SetCardDeckState(UIComponent_OwnedDeck.CardDeckState.NORMAL);
            }
        }
    }

    /// <summary>
    /// Works the same way as the use-slot version, but over the variable-length owned list.
    /// </summary>
    private void ActivateCurrentlyVisibleOwnedCardDeck(RectTransform rc)
    {
        int listCount = OwnedCardDeckList.Count;

        for (int i = 0; i < listCount; i++)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(rc, OwnedCardDeckList[i].GetTopPosition())    ||
                RectTransformUtility.RectangleContainsScreenPoint(rc, OwnedCardDeckList[i].GetBottomPosition()))
            {
                OwnedCardDeckList[i].WindowFrame.gameObject.SetActive(true);
            }
            else
            {
                OwnedCardDeckList[i].WindowFrame.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills one text per set-effect ID. Index i writes to "SetEffect0{i+1}_Text", so index 0
    /// writes SetEffect01_Text. An ID of zero or less clears that text. A positive ID whose set
    /// effect is not found leaves the text unchanged.
    /// </summary>
    private void SetupComponent()
    {
        var lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (lobbyStatus == null) return;
        var setEffectIDList = lobbyStatus.GetSelectSetEffectIDList();
        if (setEffectIDList == null) return;
        var listCount = setEffectIDList.Count;

        for (int i = 0; i < listCount; i++)
        {
            if (setEffectIDList[i] > 0)
            {
                var setEffect = singleton<GameDB>.instance.FindSetEffect(setEffectIDList[i]);
                if (setEffect != null)
                {
                    string       key        = string.Format("SetEffect0{0}_Text", (i + 1));
                    string       SetName    = UIUtility.GetSetEffect_Name_LK(setEffect.InName);
                    string       SetDesc    = UIUtility.GetSetEffect_Desc_LK(setEffect.InName);
                    string       format     = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_STARCARD_SETBUFF_COUNT", SetName, SetDesc);
                    Helper_Linker.SetText(Linker, key, format);
                }
            }
            else
            {
                string key = string.Format("SetEffect0{0}_Text", (i + 1));
                Helper_Linker.SetText(Linker, key, string.Empty);
            }
        }
    }
    #endregion

    #region Window Event
    public void ReleaseSelectedAllCardDeck()
    {
        ReleaseSelectedUseCardDeck();
        ReleaseSelectedOwnedCardDeck();
    }

    public void SetEffectText()
    {
        SetupComponent();
    }

    private void RenewalAllCardDeckList()
    {
        SetUseCardDeckList();
        SetOwnedCardDeckList();
    }

    private void SetAllCardDeckButtonState()
    {
        SetUseCardDeckButtonState();
        SetOwnedCardDeckButtonState();
    }

    private void ActivateCurrentlyVisibleDeck()
    {
        ActivateCurrentlyVisibleUseCardDeck(ScrollRect.viewport);
        ActivateCurrentlyVisibleOwnedCardDeck(ScrollRect.viewport);
    }

    /// <summary>
    /// Enters change mode for the given card. It checks whether the card is already in a slot,
    /// switches every slot to CHANGE and shows the change container, the TrickPanel and the dummy.
    /// The scroll view is sent to the top and vertical scrolling is locked until
    /// InactiveChangeCardDeck.
    /// </summary>
    public void ActiveChangeCardDeck(long starCardUID)
    {
        ReplaceStarCardUID = starCardUID;
        IsUseCardDeckChangeLocation = false;

        for (int i = 0; i < UseCardDeckList.Length; i++)
        {
            if (UseCardDeckList[i].StarCardUID == ReplaceStarCardUID)
                IsUseCardDeckChangeLocation = true;
        }

        SetUseCardDeckStateList(UIComponent_UseDeck.CardDeckState.CHANGE);
        ChangeCardDeckContainer.gameObject.SetActive(true);
        TrickPanel.gameObject.SetActive(true);
        SetUseDummyCardDeck();
        ScrollRect.verticalNormalizedPosition = 1f;
        ScrollRect.vertical = false;
    }

    /// <summary>
    /// Leaves change mode. It hides both dummies, restores NORMAL slots and vertical scrolling, and
    /// stops each slot's select animation.
    /// </summary>
    public void InactiveChangeCardDeck()
    {
        SetUseCardDeckStateList(UIComponent_UseDeck.CardDeckState.NORMAL);
        ChangeCardDeckContainer.gameObject.SetActive(false);
        KeepDummyCardDeck.gameObject.SetActive(false);
        UseDummyCardDeck.gameObject.SetActive(false);
        ScrollRect.vertical = true;

        for (int i = 0; i < UseCardDeckList.Length; i++)
        {
            UseCardDeckList[i].StopSelectAnim();
        }
    }

    /// <summary>
    /// The dummy is reset to unit scale at its holder's origin. In the owned-card case, it is the
    /// start point of its tween.
    /// </summary>
    private void SetUseDummyCardDeck()
    {
        UseDummyCardDeck.SetOwnedDeck(ReplaceStarCardUID);
        UseDummyCardDeck.transform.localScale = Vector3.one;
        UseDummyCardDeck.transform.localPosition = Vector3.zero;
        UseDummyCardDeck.SetCardDeckState(UIComponent_OwnedDeck.CardDeckState.CHANGE);
        UseDummyCardDeck.SetEventHandler_InactiveChangeCardDeck(new CallbackEmpty(InactiveChangeCardDeck));
        UseDummyCardDeck.gameObject.SetActive(true);
    }

    /// <summary>
    /// Copies the chosen slot's current card and its world position and scale. The request has not
    /// been sent yet when this runs, so the snapshot shows the card being replaced.
    /// </summary>
    private void SetKeepDummyCardDeck(int index)
    {
        var useCardDeck = GetSelectedUseCardDeck(index);
        if (null != useCardDeck)
        {
            KeepDummyCardDeck.SetUseDeck(useCardDeck.StarCardUID, 0);
            KeepDummyCardDeck.transform.localScale = useCardDeck.transform.localScale;
            KeepDummyCardDeck.transform.position = useCardDeck.transform.position;
            KeepDummyCardDeck.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called when a slot is picked in change mode. The card being placed is read from
    /// UseDummyCardDeck, and the method returns without doing anything if its owned or GameDB data
    /// cannot be found.
    /// </summary>
    public void OnChangeCardDeck_Start(int index)
    {
        var owned_card = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindStarCardFromStarCardUID(UseDummyCardDeck.StarCardUID);
        if (owned_card == null) return;
        var starcard    = singleton<GameDB>.instance.FindStarCard(owned_card.STARCARD_ID);
        if (starcard == null) return;

        if (IsUseCardDeckChangeLocation)
        {
            var useCardDeck = GetSelectedUseCardDeck(index);
            // A card already in the deck cannot be dropped back onto the slot it occupies.
            if (null != useCardDeck && useCardDeck.StarCardUID == ReplaceStarCardUID)
            {
                AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.CAN_NOT_SAME_PLACE_ALLOCATE, LobbyUI.ButtonState.ONE_BTN_CONFIRM);
                return;
            }
        }
        else
        {
            // Only STARSKILL cards coming from the owned list are checked for a clashing skill;
            // the slot being replaced is excluded from that check.
            if (starcard.CardType == GDE_StarCardType.STARSKILL)
            {
                var skill_info = singleton<GameDB>.instance.FindStarCardSkill_UIMain(starcard.SkillID);
                if (skill_info != null && IsUseCardDeckSkillOverlap(index, skill_info.SkillID))
                {
                    //이미 장착중인 스타카드의 스킬과 중복되는 경우
                    AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.CAN_NOT_OVERLAP_SKILL, LobbyUI.ButtonState.ONE_BTN_CONFIRM, null, skill_info.SkillID, owned_card.GRADE);
                    return;
                }
            }
        }

        // The slot index and the keep-dummy snapshot are set before the request, because the
        // success callback relies on both.
        ToUseCardDeckSlotIndex = index;
        SetKeepDummyCardDeck(index);
        OnRequest_ChangeCardDeck();
    }

    /// <summary>
    /// Runs only after the server has accepted the change. It cancels any earlier swap tweens, then
    /// greys out the chosen slot and the place the old card is moving to while the dummies animate.
    /// </summary>
    private void OnChangeCardDeck_Move()
    {
        for(int i = 0; i < TweenMove.Length; i++)
        {
			if (TweenMove[i] != null) 
			{
				TweenMove [i].cancel ();
				TweenMove [i] = null;
			}
        }
        
        var useCardDeck = GetSelectedUseCardDeck(ToUseCardDeckSlotIndex);
        if (null == useCardDeck) return;

        useCardDeck.SetToggleLinkedObject("Disable");

        if (IsUseCardDeckChangeLocation)
        {
            var target = GetSelectedUseCardDeck(KeepDummyCardDeck.StarCardUID);
            if (null != target)
            {
                target.SetToggleLinkedObject("Disable");

                // The dummy is moved onto the source slot first. The next two lines read that new
                // position, so the two dummies swap places: the placed card flies from its old
                // slot to the chosen one, and the old card flies the other way.
                UseDummyCardDeck.transform.position = target.transform.position;
                TweenMove[0] = LeanTween.move(UseDummyCardDeck.gameObject, KeepDummyCardDeck.transform.position, 0.55f).setEase(LeanTweenType.easeOutQuint);
                TweenMove[1] = LeanTween.move(KeepDummyCardDeck.gameObject, UseDummyCardDeck.transform.position, 0.55f).setEase(LeanTweenType.easeOutQuint);
            }
        }
        else
        {
            var target = GetSelectedOwnedCardDeck(KeepDummyCardDeck.StarCardUID);
            if (null != target)
            {
                target.SetToggleLinkedObject("Disable");

                // In the owned-card case, the dummy starts from its holder's origin, and the old
                // card flies to the owned component that shows it.
                TweenMove[0] = LeanTween.move(UseDummyCardDeck.gameObject, KeepDummyCardDeck.transform.position, 0.45f).setEase(LeanTweenType.easeOutQuint);
                TweenMove[1] = LeanTween.move(KeepDummyCardDeck.gameObject, target.transform.position, 0.45f).setEase(LeanTweenType.easeOutQuint);
            }
        }
        
        // TweenMove[1] is only set when a target was found; without it the completion runs at
        // once. The completion handler is attached to the second tween alone; both tweens
        // share one duration.
        if (TweenMove[1] != null)
            TweenMove[1].setOnComplete(OnChangeCardDeckCompletion);
        else
            OnChangeCardDeckCompletion();
        // Hides the TrickPanel that ActiveChangeCardDeck showed.
        TrickPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Undoes the Disable looks from OnChangeCardDeck_Move and leaves change mode. If the slot
    /// index no longer resolves, nothing is restored and change mode stays on.
    /// </summary>
    private void OnChangeCardDeckCompletion()
    {
        var useCardDeck = GetSelectedUseCardDeck(ToUseCardDeckSlotIndex);
        if (null != useCardDeck)
        {
            if (IsUseCardDeckChangeLocation)
            {
                var target = GetSelectedUseCardDeck(KeepDummyCardDeck.StarCardUID);
                if (null != target)
                {
                    target.SetToggleLinkedObject("Normal");
                }
            }
            else
            {
                var target = GetSelectedOwnedCardDeck(KeepDummyCardDeck.StarCardUID);
                if (null != target)
                {
                    target.SetToggleLinkedObject("Normal");
                }
            }
            
            useCardDeck.SetToggleLinkedObject("Normal");
            InactiveChangeCardDeck();
        }
    }

    #endregion

    #region Getter
    /// <summary>
    /// Returns the slot at that index, or null when the index is negative or not less than
    /// USE_DECK_COUNT.
    /// </summary>
    private UIComponent_UseDeck GetSelectedUseCardDeck(int index)
    {
        for (int i = 0; i < UseCardDeckList.Length; i++)
        {
            if (index == i) return UseCardDeckList[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the first slot holding this card UID, or null if no slot holds it.
    /// </summary>
    private UIComponent_UseDeck GetSelectedUseCardDeck(long starCardUID)
    {
        for (int i = 0; i < UseCardDeckList.Length; i++)
        {
            if (UseCardDeckList[i].StarCardUID == starCardUID) return UseCardDeckList[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the first owned component holding this card UID, or null if none does.
    /// </summary>
    private UIComponent_OwnedDeck GetSelectedOwnedCardDeck(long starCardUID)
    {
        for (int i = 0; i < OwnedCardDeckList.Count; i++)
        {
            if (OwnedCardDeckList[i].StarCardUID == starCardUID) return OwnedCardDeckList[i];
        }
        return null;
    }
    #endregion

    #region Getter Check
    /// <summary>
    /// Reports whether any slot other than index holds a STARSKILL card whose UI skill ID equals
    /// skillID.
    /// </summary>
    private bool IsUseCardDeckSkillOverlap(int index, int skillID)
    {
        for (int i = 0; i < UseCardDeckList.Length; i++)
        {
            // The target slot is skipped because its card is about to be replaced.
            if (index == i) continue;
            
            var owned_card = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindStarCardFromStarCardUID(UseCardDeckList[i].StarCardUID);
            // An empty slot is skipped. Stops at the first slot whose card data cannot be
            // resolved and reports no overlap, so later slots are never checked.
            if (owned_card == null) continue;
            var starcard    = singleton<GameDB>.instance.FindStarCard(owned_card.STARCARD_ID);
            if (starcard == null) return false;

            if (starcard.CardType == GDE_StarCardType.STARSKILL)
            {
                var skill_info  =   singleton<GameDB>.instance.FindStarCardSkill_UIMain(starcard.SkillID);
                // A missing skill entry also ends the search with no overlap reported.
                if (skill_info == null) return false;
                if (skill_info.SkillID == skillID) return true;
            }
        }
        return false;
    }
    #endregion

    #region Request

    /// <summary>
    /// The slot is sent one-based, so slot index 2 becomes 3, together with the UID of the card
    /// being placed.
    /// </summary>
    private void OnRequest_ChangeCardDeck()
    {
        var packet = new common.net.msg.web.request.starcard_deck_slot_update(1, (byte)(ToUseCardDeckSlotIndex + 1), UseDummyCardDeck.StarCardUID);
        if (null != packet)
        {
            HttpProtocolManager.GetInstance().Request(packet, OnSuccess_ChangeCardDeck);
        }
    }

    /// <summary>
    /// Only SUCCESS is handled: the returned deck list is stored, the lobby is asked to refresh
    /// this window, and the swap tween is started. Any other result code leaves the window as it
    /// is.
    /// </summary>
    private void OnSuccess_ChangeCardDeck(common.net.msg.web.response.header response)
    {
        var result = response as common.net.msg.web.response.starcard_deck_slot_update;
        if (response.result_code == common.net.msg.web.result.SUCCESS)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetUseCardDeckList(result.deck_list);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CARDDECK);
            OnChangeCardDeck_Move();

            // A set-effect update is requested only when a card was equipped from the owned list
            // and LobbyStatus.IsCheckSetEffect returns false.
            if (!IsUseCardDeckChangeLocation && !AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsCheckSetEffect())
            OnRequest_SetEffectUpdate();
        }
    }

    /// <summary>
    /// Sends the current deck's two buff IDs, with deck_num 1. Nothing is sent if LobbyStatus
    /// returns no deck.
    /// </summary>
    private void OnRequest_SetEffectUpdate()
    {
        var packet = new common.net.msg.web.request.deck_buff_update();
        if (null != packet)
        {
            var deck = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetUseCardDeck();
            if (null != deck)
            {
                packet.deck_num = 1;
                packet.buff_id_1 = deck.BUFF_ID_1;
                packet.buff_id_2 = deck.BUFF_ID_2;
                HttpProtocolManager.GetInstance().Request(packet, OnSuccess_SetEffectUpdate);
            }
        }
    }

    /// <summary>
    /// On success, stores the returned deck info and rewrites the set-effect texts from it.
    /// </summary>
    private void OnSuccess_SetEffectUpdate(common.net.msg.web.response.header response)
    {
        if (response.result_code == common.net.msg.web.result.SUCCESS)
        {
            var result = response as common.net.msg.web.response.deck_buff_update;
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalDeck(result.deck_info);
            SetEffectText();
        }
    }
    #endregion

    #region Recalculate Window Size & Position
    private void RePosition()
    {
        float ownedHeight = OwnedCardDeckHolderGLG.padding.top + OwnedCardDeckHolderGLG.padding.bottom +
                          (OwnedCardDeckHolderGLG.cellSize.y + OwnedCardDeckHolderGLG.spacing.y) * GetOwnedDeckRowCount()
                          + (OwnedCardDeckContainer_TitleBar.rect.height * 0.5f);

        // Keeps x and sets y to the use container's offsetMax.y minus its height, which places the
        // owned container against the use container's bottom edge.
        OwnedCardCardContainer.localPosition = Vector3.right * OwnedCardCardContainer.localPosition.x
                                             + Vector3.up    * (UseCardDeckContainer.offsetMax.y - UseCardDeckContainer.rect.height);
    }

    /// <summary>
    /// The owned grid's height is its top and bottom padding, plus one cell height and spacing per
    /// row, plus the full title bar. For example, padding 10 and 10, cell 200, spacing 20, 3 rows
    /// and a 60 title give 10 + 10 + 660 + 60 = 740. The scroll content's height is then set to the
    /// use container's height plus this height.
    /// </summary>
    private void ReSize()
    {
        float ownedHeight = OwnedCardDeckHolderGLG.padding.top + OwnedCardDeckHolderGLG.padding.bottom +
                          (OwnedCardDeckHolderGLG.cellSize.y + OwnedCardDeckHolderGLG.spacing.y) * GetOwnedDeckRowCount()
                          + OwnedCardDeckContainer_TitleBar.rect.height;

        OwnedCardCardContainer.sizeDelta = new Vector2(OwnedCardCardContainer.rect.width, ownedHeight);
        ScrollRect.content.sizeDelta     = new Vector2(ScrollRect.content.sizeDelta.x, UseCardDeckContainer.rect.height + OwnedCardCardContainer.rect.height);
    }

    private int GetOwnedDeckRowCount()
    {
        var list = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedCardDeckList();
        int count = list.Count;
        // Rounds up to whole rows of four: 9 cards give 2.25 + 1 = 3.25, truncated to 3; 8 cards
        // give 2 + 0 = 2; 0 cards give 0.
        return (int)(count * 0.25f + ((count % 4 == 0) ? 0 : 1));
    }

    private int GetNotOwnedRowCount()
    {
        var list = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetNotOwnedCardDeckList();
        int count = list.Count;
        // Uses the same rounding to rows of four, applied to the list of cards not owned.
        return (int)(count * 0.25f + ((count % 4 == 0) ? 0 : 1));
    }
    #endregion

    #region Event Handler - UI

    /// <summary>
    /// Called when the scroll position changes, to update which card frames are shown.
    /// </summary>
    public void OnValueChanged()
    {
        ActivateCurrentlyVisibleDeck();
    }

    /// <summary>
    /// Switches the linked Btn object to GroupSort, then refills the existing owned components in
    /// grade order.
    /// </summary>
    public void OnBtnClick_GradeSorting()
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Btn", "GroupSort");
        CurrentStarCardSortType = common.logic.game.SortType.GRADE;
        SetOwnedCardDeckList();
    }

    /// <summary>
    /// Switches the linked Btn object to GradeSort, then refills the existing owned components in
    /// group order.
    /// </summary>
    public void OnBtnClick_GroupSorting()
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Btn", "GradeSort");
        CurrentStarCardSortType = common.logic.game.SortType.GROUP;
        SetOwnedCardDeckList();
    }

    public void OnBtnClick_SetEffect()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCardDeckUI_ShowStarCardSetEffect();
    }

    public void OnBtnClick_CardBack()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_STARCARD_BACK, true);
    }

    public void OnBtnClick_Tutorial()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorial(WindowID.SWIPE_WINDOW_CARDDECK, 0);
    }
    #endregion

    #region Dynamic UI
    /// <summary>
    /// Only adds components until there is one for each owned card; it never removes any. Extra
    /// components are hidden by SetOwnedCardDeckList instead.
    /// </summary>
    private void CreateDynamicComponent()
    {
        var starCardList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedCardDeckList();
        int listCount = starCardList.Count;

        if (starCardList.Count != OwnedCardDeckList.Count)
        {
            for (int i = 0; i < listCount; i++)
            {
                if (OwnedCardDeckList.Count < i + 1)
                {
                    OwnedCardDeckList.Add(UIComponent_OwnedDeck.CreateComponent(OwnedCardDeckHolder));
                    OwnedCardDeckList[i].SetCardDeckState(UIComponent_OwnedDeck.CardDeckState.NORMAL);
                }
            }
        }

        // StartCoroutine cannot run on an inactive GameObject, so the visibility pass is skipped
        // while the window is hidden.
        if(gameObject.activeInHierarchy)
        StartCoroutine(StartRutine());
    }

    /// <summary>
    /// Waits for the next fixed update before working out which cards are in view.
    /// </summary>
    IEnumerator StartRutine()
    {
        yield return new WaitForFixedUpdate();
        ActivateCurrentlyVisibleDeck();
    }
    #endregion


    /// <summary>
    /// Creates the slot components one at a time, in slot order. Then it creates the two dummies;
    /// their component types are crossed with their holder names.
    /// </summary>
    IEnumerator AttachComponent()
    {
        for(int i = 0; i < UseCardDeckList.Length; i++)
        {
            yield return UIComponent_UseDeck.CreateComponent_Async(UseCardDeckHolder, (c)=>
                {
                UseCardDeckList[i]    = c;
                });
        }

        yield return UIComponent_OwnedDeck.CreateComponent_Async(UseDummyCardDeckHolder, (c)=>{
            UseDummyCardDeck =   c;
            });
        yield return UIComponent_UseDeck.CreateComponent_Async(KeepDummyCardDeckHolder, (c)=>
            {
            KeepDummyCardDeck =  c;
            });


        yield break;
    }
}
