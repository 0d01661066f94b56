/*
 * Plays the result screen of a star card promotion into a black card. SetWindowData stores the
 * source UID and the black card ID, moves the state machine into PROMOTION, sends a chat message
 * about the new black card and fills the view. Update drives the state machine: PROMOTION plays a
 * one-shot clip with a sound. Once that clip stops, it switches to a looping clip, shows the
 * CloseTouchPanel and settles in LOOP. The large card starts as the owned source card and is
 * switched to the black card by OnAnimEvent_ChangeStarCard.
 */
using common;
using GDS_ClientDefine;
using common.util;
using Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;
using common.define;
using Sound;
using Singleton.Component;
using common.param;


public class UI_Window_RelatedCardDeck_StarCardPromotionCompletion : UI_Window_RelatedCardDeck
{
    enum StateID
    {
        NONE,
        LOOP,
        PROMOTION
    }

    [SerializeField] Transform StarCardHolder;
    [SerializeField] Transform OptionContainer;

    protected UILinker Linker;
    protected Animation PromotionAnim;
    protected UIComponent_StarCard_L StarCard;

    protected UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot[] StarCardOptionList = new UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot[common.logic.game.Const.STARCARD_OPTION_COUNT];

    protected long StarCardUID = 0;
    protected int BlackCardID = 0;

    /// <summary>
    /// States are added in InitWindow before the base init; only PROMOTION has handlers.
    /// </summary>
    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

    public UI_Window_RelatedCardDeck_StarCardPromotionCompletion() : base(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_COMPLETION, true)
    { }

    void Update()
    {
        FlowControl.UpdateState();
    }

    protected override void InitWindow()
    {
        MakeFlowControl();

        base.InitWindow();
    }

    /// <summary>
    /// Getting the Animation, linking the Linker and creating the components are spread over
    /// separate frames; SetWindowData relies on the Linker and the created slots.
    /// </summary>
    public override IEnumerator Initialize_AfterAwake_Async()
    {
        PromotionAnim = this.transform.GetComponent<Animation>();
        yield return null;
        Linker = GetComponent<UILinker>();
        yield return null;
        Linker.LinkAllComponent();
        yield return null;

        yield return AttachComponent();
    }

    public void SetWindowData(long starCardUID, int blackCardID)
    {
        this.StarCardUID = starCardUID;
        this.BlackCardID = blackCardID;

        FlowControl.ChangeState(StateID.PROMOTION);
        ChatSendMessage();

        SetupComponent();
    }

    /// <summary>
    /// Name and grade come from the black card's table entry, looked up with UID 0, and the grade
    /// text is always the localized GDE_SCG_R string. The CloseTouchPanel is hidden here and shown
    /// again only when the one-shot promotion clip ends.
    /// </summary>
    private void SetupComponent()
    {
        if (null != StarCard)
        {
            StarCard.SetOwnedStarCard(StarCardUID, GDE_StarCardGrade.Normal_1);
            Helper_UI.SetActive(StarCard, true);
        }

        ClientLobbyStatus status = LobbyManager.Get().LobbyStatus;
        if (null != status)
        {
            GDS_ClientDefine.GDS_StarCard starcardInfo = status.GetDBStarCard(0L, BlackCardID);
            if (null != starcardInfo)
            {
                string starCardName = UIUtility.GetStarCard_Name_LK(starcardInfo.Name);
                string starCardTitle = UIUtility.GetStarCard_Title_LK(starcardInfo.Title);
                string grade = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("GDE_SCG_R");

                Helper_Linker.SetActiveLinkedGO(Linker, "CloseTouchPanel", false);
                Helper_Linker.SetText(Linker, "Name_Text", (starCardTitle + " " + starCardName));
                Helper_Linker.SetText(Linker, "Grade_Text", grade);
            }

            SetOptionList();
        }
    }

    private void SetOptionList()
    {
        // Slots not yet created are skipped; slot i shows option value i + 1 of the black card.
        for (int i = 0, count = StarCardOptionList.Length; i < count; i++)
        {
            if (null != StarCardOptionList[i])
            {
                StarCardOptionList[i].SetOptionData((GDE_StarCardOption)(i + 1), BlackCardID);
            }            
        }
    }

    private void ChatSendMessage()
    {
        // No chat message is sent when the black card ID has no table entry.
        GDS_ClientDefine.GDS_StarCard gds = GameDB.instance.FindStarCard(BlackCardID);
        if (null != gds)
        {
            ChatDataMgr.Instance.Send_MakeBlackCard(gds.ID);
        }

    }

    private void OnAnimEvent_ChangeStarCard()
    {
        if (null != StarCard)
        {
            // Swaps the displayed card from the owned source card to the black card, drawn from
            // its table ID.
            StarCard.SetNotOwnedStarCard(BlackCardID, GDE_StarCardGrade.Normal_1);
            Helper_UI.SetActive(StarCard, true);
        }
    }

    private IEnumerator AttachComponent()
    {
        yield return UIComponent_StarCard_L.CreateComponent_Async(StarCardHolder, (c) => StarCard = c);

        int _count = StarCardOptionList.Length;
        for (int i = 0; i < _count; i++)
        {
            int _index = i;
            yield return UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot.CreateComponent_Aysnc(OptionContainer, (c) => StarCardOptionList[_index] = c);
        }
    }

    private void MakeFlowControl()
    {
        FlowControl.AddState(StateID.NONE);
        FlowControl.AddState(StateID.LOOP);
        FlowControl.AddState(StateID.PROMOTION, StatePromotion_OnEnter, StatePromotion_OnUpdate);
    }

    private void StateClosed_OnEnter()
    {

    }

    private void StatePromotion_OnEnter()
    {
        if (null != PromotionAnim)
        {
            AnimationUtil.PlayAnimation(PromotionAnim, "StarCard_Promotion", WrapMode.Once);
            PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_CARD_PROMOTION);
        }
    }

    /// <summary>
    /// Moving to LOOP ends this check, so the loop clip is not restarted every frame.
    /// </summary>
    private void StatePromotion_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(PromotionAnim, "StarCard_Promotion"))
        {
            AnimationUtil.PlayAnimation(PromotionAnim, "StarCard_Promotion_Loop", WrapMode.Loop);
            Helper_Linker.SetActiveLinkedGO(Linker, "CloseTouchPanel", true);

            FlowControl.ChangeState(StateID.LOOP);
        }
    }
}
