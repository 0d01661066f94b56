/*
 * Shows the details of one star card, either an owned card found by its unique ID or an unowned
 * card found by its table ID, and lets the player assign it to a deck or upgrade it.
 * SetOwnedStarCard, SetNotOwnedStarCard and ReceiveServerData rebuild the view through
 * SetupComponent, which reads the lobby status and fills the texts, the large card, the stack
 * gauge, the option slots and the buttons. An upgrade click opens the promotion ask window, sends
 * a starcard_upgrade request, or raises the not-enough-gold popup. A successful response updates
 * the lobby status and moves the state machine into UPGRADE. Update drives that state each frame:
 * it waits for the upgrade animation to end, then unlocks the buttons and rebuilds the view.
 */
using Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;
using Network.Web.Client;
using common;
using common.net.msg.web.response;
using common.net.msg.web.request;
using common.dto.web;
using common.util;
using UnityEngine.UI;
using Singleton.Component;
using Singleton.Data;
using common.param;


/// <summary>
/// Close, escape, allocate and upgrade input is ignored while an HTTP response is pending or the
/// current upgrade clip is still playing; Confirm has no such check.
/// </summary>
public class UI_Window_RelatedCardDeck_StarCardInformation : UI_Window_RelatedCardDeck
{
    /// <summary>
    /// Only UPGRADE has enter and update handlers; CLOSED is where the window settles once an
    /// upgrade animation has finished.
    /// </summary>
    enum StateID
    {
        NONE,
        CLOSED,
        UPGRADE
    }

    [SerializeField] Button AllocateButton;
    [SerializeField] Button UpgradeButton;
    [SerializeField] Button CloseButton;

    [SerializeField] Transform StarCardHolder;
    [SerializeField] Transform OptionContainer;
    [SerializeField] UIComponent_ProgressBar StackBar;
    [SerializeField] UIComponent_ProgressBar FullStackBar;

    protected UILinker Linker;
    protected UIComponent_StarCard_L StarCard;
    /// <summary>
    /// Five option slots, filled in order by AttachComponent; slot i shows option value i + 1.
    /// SetOptionList and DoUpgradeAnim_StarCardOption touch every slot without a null check, so
    /// both need AttachComponent to have finished.
    /// </summary>
    protected UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot[] StarCardOptionList = new UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot[5];

    protected Animation _Animation = null;
    /// <summary>
    /// Name of the clip last started in the UPGRADE state. It is empty until the first upgrade, and
    /// the input handlers check it to refuse clicks while that clip plays.
    /// </summary>
    protected string CurrentAniName = string.Empty;

    /// <summary>
    /// The two setters zero whichever of these they do not set, so the pair handed to GetDBStarCard
    /// names either an owned card by UID or a table card by ID.
    /// </summary>
    protected int StarCardID = 0;
    protected long StarCardUID = 0;

    protected List<UIComponent_ColorChangeByStarcardGrade> AllColorChanger = new List<UIComponent_ColorChangeByStarcardGrade>();


    /// <summary>
    /// Advanced once per frame from Update; its states are registered by MakeFlowControl during
    /// InitWindow.
    /// </summary>
    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();
    

    public UI_Window_RelatedCardDeck_StarCardInformation() : base(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION, false)
    { }

    void Update()
    {
        FlowControl.UpdateState();
    }

    /// <summary>
    /// The Linker is linked before MakeFlowControl and the base init run. The grade color changers
    /// are collected only once, here, so SetStarCard recolors only what was found at this point.
    /// </summary>
    protected override void InitWindow()
    {
        this._Animation = this.transform.GetComponent<Animation>();
        this.Linker = GetComponent<UILinker>();
        this.Linker.LinkAllComponent();

        MakeFlowControl();

        UIComponent_ColorChangeByStarcardGrade[] array = this.transform.GetComponentsInChildren<UIComponent_ColorChangeByStarcardGrade>();
        for (int i = 0; i < array.Length; i++)
        {
            AllColorChanger.Add(array[i]);
        }

        base.InitWindow();
    }

    public override IEnumerator Initialize_AfterAwake_Async()
    {
        yield return AttachComponent();
    }

    /// <summary>
    /// Rebuilds this window from the current lobby data before the base class handles the
    /// notification.
    /// </summary>
    public override void ReceiveServerData()
    {
        SetupComponent();
        base.ReceiveServerData();
    }

    public override void ShowWindow(bool isAnimation)
    {
        // The escape handler is added on show and removed on hide, so it only acts on this window
        // while it is shown.
        WindowEscapeMgr.Instance.AddEscapeWindow(OnEscape_Close);
        base.ShowWindow(isAnimation);
    }

    public override void HideWindow(bool isAnimation)
    {
        WindowEscapeMgr.Instance.RemoveEscapeWindow(OnEscape_Close);
        base.HideWindow(isAnimation);
    }

    private void OnEscape_Close()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        if (false == AnimationUtil.IsPlayingAnimation(_Animation, CurrentAniName))
        {
            HideWindow(true);
        }
    }

    /// <summary>
    /// Clears StarCardID so the UID alone identifies the card, then rebuilds the view at once.
    /// </summary>
    public void SetOwnedStarCard(long starCardUID)
    {
        StarCardID = 0;
        StarCardUID = starCardUID;

        SetupComponent();
    }

    /// <summary>
    /// Clears the UID so the table ID alone identifies the card. The owned-only parts (grade label,
    /// stack gauge, Btn01 buttons) follow what the lobby status reports for UID 0.
    /// </summary>
    public void SetNotOwnedStarCard(int starCardID)
    {
        StarCardUID = 0L;
        StarCardID = starCardID;

        SetupComponent();
    }

    /// <summary>
    /// Does nothing without a lobby status. The text, card, gauge, option and button refresh runs
    /// only when a table entry exists for the current UID/ID pair, but the new-mark check runs
    /// either way.
    /// </summary>
    private void SetupComponent()
    {
        ClientLobbyStatus status = LobbyManager.Get().LobbyStatus;
        if (null != status)
        {
            GDS_ClientDefine.GDS_StarCard starCardData = status.GetDBStarCard(StarCardUID, StarCardID);
            if (null != starCardData)
            {
                string name = UIUtility.GetStarCard_Name_LK(starCardData.Name);
                string birthDay = UIUtility.GetStarCard_BirthDay(starCardData.Name);
                string debuutDay = UIUtility.GetStarCard_DebutDay(starCardData.Name);
                string debutTitle = UIUtility.GetStarCard_DebutTitle(starCardData.Name);
                // Only Black cards show a title; any other card type sets Title_Text to an empty
                // string.
                string title = (starCardData.CardType == GDE_StarCardType.Black) ? UIUtility.GetStarCard_Title_LK(starCardData.Title) : string.Empty;
                

                Helper_Linker.SetText(Linker, "Name_Text", name);
                Helper_Linker.SetText(Linker, "Title_Text", title);
                Helper_Linker.SetText(Linker, "BirthDay_Text", birthDay);
                Helper_Linker.SetText(Linker, "DebutDay_Text", debuutDay);
                Helper_Linker.SetText(Linker, "DebutTitle_Text", debutTitle);
                

                // SetStarCard, SetStackBar and SetButtonState ask the lobby status about ownership
                // again instead of relying on which setter was called.
                SetStarCard();
                SetStackBar();
                SetOptionList();
                SetButtonState();
            }

            // When the card still carries a new mark, it is saved through SaveClient_StarCard. The
            // card deck swipe window and the main controller are then asked to refresh.
            if (status.IsStarCardNewMark(StarCardUID))
            {
                status.SaveClient_StarCard(StarCardUID);
                AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.SWIPE_WINDOW_CARDDECK);
                AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.MAIN_WINDOW_CONTROLLER);
            }
        }
    }

    /// <summary>
    /// Skipped until AttachComponent has created the large card. Owned cards are drawn from the UID
    /// and have their grade label toggled; other cards are drawn from the table ID. Both pass
    /// Normal_1 as the grade argument.
    /// </summary>
    private void SetStarCard()
    {
        if (null != StarCard)
        {
            if (LobbyManager.Get().LobbyStatus.IsOwnedStarCard(StarCardUID) == true)
            {
                StarCard.SetOwnedStarCard(StarCardUID, GDE_StarCardGrade.Normal_1);
                string starCardGradeImg = GetStarCardGradeImg();
                Helper_Linker.ToggleLinkedObject(Linker, "Grade", starCardGradeImg);
            }
            else
            {
                StarCard.SetNotOwnedStarCard(StarCardID, GDE_StarCardGrade.Normal_1);
            }
            Helper_UI.SetActive(StarCard, true);

            // Grade colors come from the owned card's stored GRADE and its table card type. When
            // no owned card matches the UID, the color changers keep their previous colors.
            STARCARD starCard = LobbyManager.Get().LobbyStatus.FindStarCardFromStarCardUID(StarCardUID);
            
            if (null != starCard)
            {
                GDS_ClientDefine.GDS_StarCard gds_starCard = GameDB.instance.FindStarCard(starCard.STARCARD_ID);
                if (null != gds_starCard)
                {
                    for (int i = 0; i < AllColorChanger.Count; i++)
                    {
                        AllColorChanger[i].ChangeColor(gds_starCard.CardType, (GDE_StarCardGrade)starCard.GRADE);    
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the stack gauge only for owned cards. The target is the evolution stack count at an
    /// evolvable step and the upgrade stack count otherwise. Example: 3 stacks toward a target of 5
    /// shows StackBar with the LOBBY_COMMON_COUNT text built from 3 and 5, while 5 of 5 shows
    /// FullStackBar instead. At maximum grade the label becomes the max text, but current against
    /// max still decides which bar is shown.
    /// </summary>
    private void SetStackBar()
    {
        if (true == LobbyManager.Get().LobbyStatus.IsOwnedStarCard(StarCardUID))
        {
            Helper_Linker.SetActiveLinkedGO(Linker, "StackGage", true);
            
            // The linked gauge object stays active even if either bar reference is missing; only
            // the bar contents are skipped.
            if (null == StackBar || null == FullStackBar)
            {
                return;
            }

            bool isEvolvableStep = LobbyManager.Get().LobbyStatus.IsStarCardAnEvolvableStep(StarCardUID);
            
            int current = LobbyManager.Get().LobbyStatus.GetStarCardStackCount(StarCardUID);
            int max = (true == isEvolvableStep) ?
                LobbyManager.Get().LobbyStatus.GetStarCardEvolutionStackCount(StarCardUID) :
                LobbyManager.Get().LobbyStatus.GetStarCardUpgradeStackCount(StarCardUID);
            string stacklabel = string.Empty;

            if (LobbyManager.Get().LobbyStatus.IsMaxiumGradeStarCard(StarCardUID))
            {
                stacklabel = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_COMMON_BUTTON_UPGRADE_MAX");
            }
            else
            {
                stacklabel = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_COMMON_COUNT", current.ToString(), max.ToString());
            }

            if (current >= max)
            {
                Helper_UI.SetActive(StackBar, false);
                Helper_UI.SetActive(FullStackBar, true);

                Helper_Linker.SetText(Linker, "FullStack_Text", stacklabel);
                FullStackBar.Init(current, max);
            }
            else
            {
                Helper_UI.SetActive(StackBar, true);
                Helper_UI.SetActive(FullStackBar, false);

                Helper_Linker.SetText(Linker, "Statck_Text", stacklabel);
                StackBar.Init(current, max);
            }
        }
        else
        {
            Helper_Linker.SetActiveLinkedGO(Linker, "StackGage", false);
        }
    }

    /// <summary>
    /// Every slot gets the same grade and ability ID, and the slot index picks the option: slots 0
    /// through 4 map to option values 1 through 5.
    /// </summary>
    private void SetOptionList()
    {
        GDS_ClientDefine.GDS_StarCard starCardData = LobbyManager.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
        if (null != starCardData)
        {
            GDE_StarCardGrade starcardGrade = LobbyManager.Get().LobbyStatus.GetStarCardGrade(StarCardUID);
            for (int i = 0, count = StarCardOptionList.Length; i < count; i++)
            {
                StarCardOptionList[i].SetOptionData(starcardGrade, (GDE_StarCardOption)(i + 1), starCardData.AbilityID);
            }
        }
    }

    /// <summary>
    /// Owned cards get the Btn01 container and one of MaxLevel, Upgrade or NotUpgrade; unowned
    /// cards get only Btn02. The branches are checked in order, so maximum grade wins over
    /// evolution, and evolution wins over a stack upgrade.
    /// </summary>
    private void SetButtonState()
    {
        ClientLobbyStatus status = LobbyManager.Get().LobbyStatus;
        if (null == status)
        {
            return;
        }

        bool isAlreadyOwned = status.IsOwnedStarCard(StarCardUID);
        Helper_Linker.SetActiveLinkedGO(Linker, "Btn01_Container", isAlreadyOwned);
        Helper_Linker.SetActiveLinkedGO(Linker, "Btn02_Container", !isAlreadyOwned);

        if (true == isAlreadyOwned)
        {
            if (true == status.IsMaxiumGradeStarCard(StarCardUID))
            {
                // Max Level.
                Helper_Linker.ToggleLinkedObject(Linker, "Btn", "MaxLevel");
            }
            else if (true == status.IsStarCardAnEvolvableCondition(StarCardUID)) // Evolution Condition.
            {
                int cost = status.GetStarCardEvolutionCost(StarCardUID);
                // The cost is tinted by whether the account gold covers it. For example, 1200 gold
                // against a cost of 1000 picks FBE444, and 800 gold against 1000 picks FF661D.
                string color = (LobbyManager.Get().LobbyStatus.GetAccountGold() >= cost) ? "FBE444" : "FF661D";

                UnityEngine.Color linkColor = common.util.UIUtility.HexToColor(color);

                Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Upgrade");
                Helper_Linker.SetMoney(Linker, "UpgradeCost_Money", cost);
                Helper_Linker.SetMoneyColor(Linker, "UpgradeCost_Money", linkColor);
            }
            else if (false == status.IsStarCardAnEvolvableStep(StarCardUID) &&
                        true == status.IsStarCardAnUpgradebleStack(StarCardUID)) // Upgrade Stack.
            {
                // Reached only when the card is not at an evolvable step and has enough stacks for
                // a normal upgrade; the tint follows the same gold rule as the evolution branch.
                int cost = status.GetStarCardUpgradeCost(StarCardUID);
                string color = (LobbyManager.Get().LobbyStatus.GetAccountGold() >= cost) ? "FBE444" : "FF661D";

                UnityEngine.Color linkColor = common.util.UIUtility.HexToColor(color);

                Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Upgrade");
                Helper_Linker.SetMoney(Linker, "UpgradeCost_Money", cost);
                Helper_Linker.SetMoneyColor(Linker, "UpgradeCost_Money", linkColor);
            }
            else
            {
                // NotUpgrade still shows what the next step would cost: the evolution cost at an
                // evolvable step, otherwise the upgrade cost.
                int cost = (true == status.IsStarCardAnEvolvableStep(StarCardUID)) ?
                            status.GetStarCardEvolutionCost(StarCardUID) : status.GetStarCardUpgradeCost(StarCardUID);

                Helper_Linker.ToggleLinkedObject(Linker, "Btn", "NotUpgrade");
                Helper_Linker.SetMoney(Linker, "NotUpgradeCost_Money", cost);
            }
        }
    }

    /// <summary>
    /// Returns the name of the child to activate under the linked Grade object. Black cards use the
    /// localized GDE_SCG_R string, other types the localized name of their grade, and a missing
    /// table entry gives an empty string.
    /// </summary>
    string GetStarCardGradeImg()
    {
        GDS_ClientDefine.GDS_StarCard gds = LobbyManager.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
        if (null == gds)
        {
            return string.Empty;
        }

        GDE_StarCardGrade starcardGrade = LobbyManager.Get().LobbyStatus.GetStarCardGrade(StarCardUID);
        return (gds.CardType == GDE_StarCardType.Black) ?
            Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("GDE_SCG_R") : common.util.UIUtility.GetStarCard_Grade_LK(starcardGrade);
    }

    /// <summary>
    /// Locks or unlocks the three buttons together and shows or hides the matching NotClickable
    /// overlays. It is switched on when an upgrade animation starts and off when
    /// StateUpgrade_OnUpdate sees it end.
    /// </summary>
    private void ActiveNotClickable(bool isActive)
    {
        AllocateButton.enabled = !isActive;
        UpgradeButton.enabled = !isActive;
        CloseButton.enabled = !isActive;

        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Allocate", isActive);
        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Upgrade", isActive);
        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Close", isActive);
    }

    /// <summary>
    /// Needs the Animation component: without it the sound, the input lock and the switch to
    /// UPGRADE are all skipped.
    /// </summary>
    private void DoUpgradeAnim_StarCard()
    {
        if (null != _Animation)
        {
            PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_CARD_UPGRADE);

            ActiveNotClickable(true);
            FlowControl.ChangeState(StateID.UPGRADE);
        }
    }

    /// <summary>
    /// Only slots active in the hierarchy animate, so hidden slots are skipped.
    /// </summary>
    private void DoUpgradeAnim_StarCardOption()
    {
        for (int i = 0, count = StarCardOptionList.Length; i < count; i++)
        {
            if (true == StarCardOptionList[i].gameObject.activeInHierarchy)
            {
                StarCardOptionList[i].DoUpgradeAnim_StarCardOption();
            }
        }
    }

    /// <summary>
    /// Refreshes only the card art and the stack gauge, leaving texts, options and buttons as they
    /// were.
    /// </summary>
    private void OnAnimEvent_StarCardChange()
    {
        SetStarCard();
        SetStackBar();
    }

    /// <summary>
    /// A pending response makes this return without sending; otherwise one request carrying the
    /// current UID is sent, with OnSuccess_StarCardUpgrade as its callback.
    /// </summary>
    private void OnRequest_StarCardUpgrade()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        common.net.msg.web.request.starcard_upgrade msg = new common.net.msg.web.request.starcard_upgrade();
        if (null != msg)
        {
            msg.starcard_uid = this.StarCardUID;

            HttpProtocolManager.GetInstance().Request(msg, OnSuccess_StarCardUpgrade);
        }
    }

    /// <summary>
    /// Any result code other than NONE leaves the lobby status and the window unchanged here. On
    /// success the account is updated before the star card, then the upgrade animation starts,
    /// missions are rechecked, and the main controller, card deck and store windows are asked to
    /// refresh.
    /// </summary>
    private void OnSuccess_StarCardUpgrade(common.net.msg.web.response.header response)
    {
        common.net.msg.web.response.starcard_upgrade msg = response as common.net.msg.web.response.starcard_upgrade;

        if (msg.result_code == common.net.msg.web.result.NONE)
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(msg.account_info);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalStarCard(msg.starcard_info);

            DoUpgradeAnim_StarCard();
            MissionMgr.Instance.TryMission_Completeion();

            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.MAIN_WINDOW_CONTROLLER);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.SWIPE_WINDOW_CARDDECK);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.SWIPE_WINDOW_STORE);
        }
    }
    
    // Button Event.
    public override void OnBtnClick_Close()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        if (false == AnimationUtil.IsPlayingAnimation(_Animation, CurrentAniName))
        {
            base.OnBtnClick_Close();
        }
    }

    /// <summary>
    /// Hides directly, without the response and animation checks that the close button uses.
    /// </summary>
    public void OnBtnClick_Confirm()
    {
        HideWindow(true);
    }

    /// <summary>
    /// Hands the UID to the lobby UI's card deck swipe, then hides this window.
    /// </summary>
    public void OnBtnClick_Allocate()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        if (false == AnimationUtil.IsPlayingAnimation(_Animation, CurrentAniName))
        {
            AbstractGlobalInstance<LobbyUI>.Get().SwipeUI_ActiveChangeCardDeck(StarCardUID);
            HideWindow(true);
        }
    }

    /// <summary>
    /// The choice is made from the lobby status at click time. Evolution-ready cards open the
    /// promotion ask window, cards at a plain upgrade step with enough gold send the request, and
    /// any other case starts the not-enough-gold flow with the evolution or upgrade cost.
    /// </summary>
    public void OnBtnClick_Upgrade()
    {
        if (HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        if (false == AnimationUtil.IsPlayingAnimation(_Animation, CurrentAniName))
        {
            ClientLobbyStatus status = LobbyManager.Get().LobbyStatus;
            if (null != status)
            {
                if (status.IsEvolutionEnabledStarCard(StarCardUID))
                {
                    AbstractGlobalInstance<LobbyUI>.Get().RelatedCardDeckUI_ShowStarCardPromotionAsk(StarCardUID);
                }
                else if (false == status.IsStarCardAnEvolvableStep(StarCardUID) &&
                            true == status.IsStarCardAnUpgradebleGold(StarCardUID))
                {
                    OnRequest_StarCardUpgrade();
                }
                else
                {
                    int gold = status.IsStarCardAnEvolvableStep(StarCardUID) ?
                                status.GetStarCardEvolutionCost(StarCardUID) : status.GetStarCardUpgradeCost(StarCardUID);
                    LobbyManager.Get().LobbyStatus.TryBuy_NotEnouchGold(gold, PopUpID.NOT_ENOUCH_GOLD_UPGRADE_STARCARD, WndID);
                }
            }
        }
    }

    public void OnBtnClick_NotUpgrade()
    {
        AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.NOT_ENOUCH_CARD_UPGRADE_STARCARD, LobbyUI.ButtonState.ONE_BTN_CONFIRM);
    }

    public void OnBtnClick_MaxLevel()
    {
        AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.NOT_MAX_LEVEL_UPGRADE_STARCARD, LobbyUI.ButtonState.ONE_BTN_CONFIRM);
    }

    /// <summary>
    /// Creates the large card first, then the five option slots one after another, waiting for each
    /// before the next. Each callback captures its own copy of the index, because a lambda
    /// capturing the shared loop variable would see a later value if it ran after the loop had
    /// moved on.
    /// </summary>
    private IEnumerator AttachComponent()
    {
        yield return UIComponent_StarCard_L.CreateComponent_Async(StarCardHolder, (c)=> StarCard = c);
        int _count = StarCardOptionList.Length;
        for (int i = 0; i < _count; i++)
        {
            int _index = i;
            yield return UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot.CreateComponent_Aysnc(OptionContainer, (c) => StarCardOptionList[_index] = c);
        }
    }

    /// <summary>
    /// NONE and CLOSED are registered without handlers; only UPGRADE gets enter and update
    /// callbacks.
    /// </summary>
    private void MakeFlowControl()
    {
        FlowControl.AddState(StateID.NONE);
        FlowControl.AddState(StateID.CLOSED);
        FlowControl.AddState(StateID.UPGRADE, StateUpgrade_OnEnter, StateUpgrade_OnUpdate);
    }

    private void StateClosed_OnEnter()
    {

    }

    /// <summary>
    /// Black cards play the black upgrade clip and other types the normal one. The name is kept in
    /// CurrentAniName so the input guards and StateUpgrade_OnUpdate poll the same clip.
    /// </summary>
    private void StateUpgrade_OnEnter()
    {
        if (null != _Animation)
        {
            GDS_ClientDefine.GDS_StarCard cardData = LobbyManager.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
            if (null != cardData)
            {
                CurrentAniName = (cardData.CardType == GDE_StarCardType.Black) ? "StarCard_Black_Upgrade" : "StarCard_Normal_Upgrade";
                AnimationUtil.PlayAnimation(_Animation, CurrentAniName, WrapMode.Once);
            }
        }
    }
    /// <summary>
    /// Polled each frame until the clip stops. Leaving UPGRADE first keeps this block from running
    /// again on the next frame; then the option slots animate, input unlocks, and the whole view is
    /// rebuilt from the upgraded data.
    /// </summary>
    private void StateUpgrade_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(_Animation, CurrentAniName))
        {
            FlowControl.ChangeState(StateID.CLOSED);

            DoUpgradeAnim_StarCardOption();

            ActiveNotClickable(false);
            SetupComponent();
        }
    }

}
