/*
 * Shows a prompt for the player to pick a map block, styled by the reason for the pick.
 * SetWindowData stores the reason, skill type and card ID, then SetupComponent sets the message,
 * the card art, the cancel button, the start state and a voice line. A state machine stepped from
 * Update plays the window's animations. Button clicks switch between the skill view and the card
 * view, and OnBlockTouched enters END, whose update passes the block ID to the handler. A cancel
 * passes 0 instead, and the handler is cleared after either call. InitWindow has to run before
 * SetWindowData because it sets up Linker, the card components and the states.
 */
using UnityEngine;
using Util.Animation;
using RenneRa;
using Point;
using Singleton.Component;
using RenneRa.Window;
using common.logic.game;

public class UI_Window_PlayerAction_SelectBlock : UI_Window_PlayerAction
{
    /// <summary>
    /// Parent under which AttachComponent creates both face-card components.
    /// </summary>
    public Transform        FaceCardHolder;


    /// <summary>
    /// These initial instances are replaced by the ones AttachComponent creates under
    /// FaceCardHolder.
    /// </summary>
    protected UIComponent_StarCard StarCard = new UIComponent_StarCard();
    protected UIComponent_SMCard SMCard = new UIComponent_SMCard();

    protected UILinker Linker;

    /// <summary>
    /// Set by OnBlockTouched and handed to the handler from the END state's update.
    /// </summary>
    int BlockID;
    /// <summary>
    /// A star card ID or an SM card ID, depending on SkillType; for SM cards it is cast to int
    /// before lookups.
    /// </summary>
    long ObjectID;
    WhySelectBlock WhySelect;
    SkillActionType SkillType;

    /// <summary>
    /// Receives the chosen block ID, or 0 on cancel, and is cleared after that call. Later touches
    /// or cancels do nothing until SetBlockSelectHandler supplies a new handler.
    /// </summary>
    protected CallbackInt OnBlockSelect_Handler;

    /// <summary>
    /// Each toggle state plays a one-shot clip and then moves on to its matching loop state; NONE
    /// is not registered in MakeFlowControl.
    /// </summary>
    enum StateID
    {
        NONE = 0,
        NOT_SKILL,
        TOGGLE_SKILL,
        SKILL_LOOP,
        TOGGLE_CARD,
        CARD_LOOP,
        END,
    };
    FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

    /// <summary>
    /// Clip names played on SelectBlockAnim by the state callbacks.
    /// </summary>
    const string ANI_NAME_TOGGLE_SKILL      = "SelectBlock_Toggle_Skill";
    const string ANI_NAME_SKILL_LOOP        = "SelectBlock_Skill_Loop";
    const string ANI_NAME_TOGGLE_CARD       = "SelectBlock_Toggle_Card";
    const string ANI_NAME_CARD_LOOP         = "SelectBlock_Card_Loop";
    const string ANI_NAME_End               = "SelectBlock_End";

    Animation SelectBlockAnim;

    public UI_Window_PlayerAction_SelectBlock()
        :base(WindowID.PLAYERACTION_SELECT_BLOCK, false)
    {
    }

    
    void Update()
    {
        // Escape cancels only outside the tutorial and only for the airplane reason, which is also
        // the only reason that shows Btn_Cancel.
        if (false == Singleton.Data.SingletonData<SceneSharedData>.Instance.IsTutorial)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (WhySelect == WhySelectBlock.POS_AIRPLANE_FIXED)
                {
                    if (null != OnBlockSelect_Handler)
                    {
                        OnBlockSelect_Handler(0);//cancel
                        OnBlockSelect_Handler = null;
                    }
                }
            }
        }

        // Runs every frame, tutorial included, so the toggle and END states keep polling their
        // clips.
        FlowControl.UpdateState();
    }

    protected override void InitWindow()
    {
        SelectBlockAnim = GetComponent<Animation>();
        // Linker has to be linked before SetupComponent sets text, sprites or buttons through it.
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        AttachComponent();
        // States are registered here, before SetWindowData can call ChangeState.
        MakeFlowControl();

        base.InitWindow();
    }

    public void SetWindowData(WhySelectBlock whySelect, SkillActionType skillType, long objectID)
    {
        this.ObjectID = objectID;
        this.WhySelect = whySelect;
        this.SkillType = skillType;

        // Runs after the three fields are set, because the message, the card choice and the voice
        // all read them.
        SetupComponent();
    }

    private void SetupComponent()
    {
        string messageText = GetSelectBlockMessage_LK();
        Linker.SetText("Message_Text", messageText);
        if( IsSelectBlockBySkill() == true)
        {
            Sprite backSideCardSP = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, GetBackSideCard_SP());
            Linker.SetSprite("BackSideCard_Img", backSideCardSP);

            Linker.SetActiveLinkedGO("Btn_Cancel", false);
            // Skill targets start in the looping skill view, with the face-down card shown and
            // cancel hidden.
            FlowControl.ChangeState(StateID.SKILL_LOOP);
            SetupFaceCardComponent();
        }
        else
        {
            // For non-skill reasons, cancel is shown only for the airplane pick.
            bool isShow = ( WhySelect ==  WhySelectBlock.POS_AIRPLANE_FIXED) ;
            Linker.SetActiveLinkedGO("Btn_Cancel", isShow);
            FlowControl.ChangeState(StateID.NOT_SKILL);
        }

        SayChooseBlock(WhySelect);
        
    }

    /// <summary>
    /// Shows one card component and hides the other. For any other SkillType, neither card's
    /// visibility is changed.
    /// </summary>
    private void SetupFaceCardComponent()
    {
        if( this.SkillType == SkillActionType.STARCARD)
        {
            this.StarCard.SetOwnedStarCard(AbstractGlobalInstance<GamePlayerManager>.Get().MyAccountID, this.ObjectID);
            this.StarCard.gameObject.SetActive(true);

            this.SMCard.gameObject.SetActive(false);
        }
        else if(this.SkillType == SkillActionType.SMCARD)
        {
            // The SM card is looked up by the truncated ObjectID, so a star card ID must not end
            // up on this path.
            this.SMCard.SetSMCard((int)this.ObjectID, null);
            
            this.StarCard.gameObject.SetActive(false);
            this.SMCard.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// All four target reasons share one localization key; any reason not listed gets the literal
    /// "&lt;Undefined&gt;".
    /// </summary>
    private string GetSelectBlockMessage_LK()
    {
        switch(this.WhySelect)
        {
            case WhySelectBlock.SETPOS_AWARD:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_AWARD_SELECTCONCERT");
            case WhySelectBlock.POS_AIRPLANE_FIXED:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_AIRPLANE_SELECTBLOCK");
            case WhySelectBlock.UPGRADE_BUILDING:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTCONCERT_STARTPOS");
            case WhySelectBlock.SEL_TARGET_MYSELF_PLUS:
            case WhySelectBlock.SEL_TARGET_MYSELF_MINUS:
            case WhySelectBlock.SEL_TARGET_OPPONENT_PLUS:
            case WhySelectBlock.SEL_TARGET_OPPONENT_MINUS:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTTARGET_BLOCK");
        }

        return "<Undefined>";
    }

    /// <summary>
    /// For example, SMCARD whose card in GameDB is FORTUNE gives "Ingame_Img_LuckyCard01". A
    /// missing card or any other card type gives an empty name.
    /// </summary>
    private string GetBackSideCard_SP()
    {
        switch(this.SkillType)
        {
            case SkillActionType.STARCARD:
                return "Ingame_Img_BlackStarCard01";
            case SkillActionType.SMCARD:
                {
                    GDS_ClientDefine.GDS_SMCard smCard = common.util.singleton<common.GameDB>.instance.FindSMCard((int)this.ObjectID);
                    if (null != smCard)
                    {
                        if (smCard.CardType == GDE_SMCardType.CEO)
                        {
                            return "Ingame_Img_CEOCard01";
                        }
                        else if (smCard.CardType == GDE_SMCardType.FORTUNE)
                        {
                            return "Ingame_Img_LuckyCard01";
                        }
                        else if (smCard.CardType == GDE_SMCardType.MISFORTUNE)
                        {
                            return "Ingame_Img_UnluckyCard01";
                        }
                    }
                    return string.Empty;
                }
            case SkillActionType.ZZZZ_NONE:
                return string.Empty;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// True only for the four SEL_TARGET reasons. Any reason not listed falls through to false and
    /// takes the non-skill path.
    /// </summary>
    private bool IsSelectBlockBySkill()
    {
        switch (this.WhySelect)
        {
            case WhySelectBlock.SETPOS_AWARD:
            case WhySelectBlock.POS_AIRPLANE_FIXED:
            case WhySelectBlock.UPGRADE_BUILDING:
                return false;
            case WhySelectBlock.SEL_TARGET_MYSELF_PLUS:
            case WhySelectBlock.SEL_TARGET_MYSELF_MINUS:
            case WhySelectBlock.SEL_TARGET_OPPONENT_PLUS:
            case WhySelectBlock.SEL_TARGET_OPPONENT_MINUS:
                return true;
        }

        return false;
    }

    public override void StartAction()
    {
        // Disables input on the block tooltip window while this prompt is active; EndAction turns
        // it back on.
        InteractableBlockTooltipButton(false);
        base.StartAction();
    }

    public override void EndAction()
    {
        InteractableBlockTooltipButton(true);
        // Clears the highlighted choices on the map once the pick is over.
        AbstractGlobalInstance<GameMapManager>.Get().ClearSelectableBlocks();
        base.EndAction();
    }

    public void InteractableBlockTooltipButton(bool interactable)
    {
        // The tooltip window must be open and carry a CanvasGroup, or the next two lines
        // dereference null.
        UI_Window_Main_BlockToolTipButton window = AbstractGlobalInstance<WindowInGameManager>.Get().GetWindow(WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON) as UI_Window_Main_BlockToolTipButton;
        CanvasGroup cg = window.gameObject.GetComponent<CanvasGroup>();
        cg.interactable = interactable;
    }

    public void SetBlockSelectHandler(CallbackInt handler)
    {
        OnBlockSelect_Handler = handler;
    }

    /// <summary>
    /// Only switches state here. The handler is called on a later frame from StateEnd_OnUpdate, by
    /// which time BlockID is already stored.
    /// </summary>
    public void OnBlockTouched(int blockID)
    {
        FlowControl.ChangeState(StateID.END);
        BlockID = blockID;
    }
    

    public void OnBtnClick_BackSideCard()
    {
        // Flips from the skill view to the card view.
        FlowControl.ChangeState(StateID.TOGGLE_CARD);
    }

    public void OnBtnClick_CloseTouchPanel()
    {
        // Flips back from the card view to the skill view.
        FlowControl.ChangeState(StateID.TOGGLE_SKILL);
    }

    public void OnBtnClick_Cancel()
    {
        if (null != OnBlockSelect_Handler)
        {
            OnBlockSelect_Handler(0);//cancel
            OnBlockSelect_Handler = null;
        }
    }

    void MakeFlowControl()
    {
        // NOT_SKILL has no callbacks, so the window stays idle until a block is touched.
        FlowControl.AddState(StateID.NOT_SKILL, null, null, null);
        FlowControl.AddState(StateID.TOGGLE_SKILL, new CallbackEmpty(StateToggleSkill_OnEnter), new CallbackEmpty(StateToggleSkill_OnUpdate), null);
        FlowControl.AddState(StateID.SKILL_LOOP, new CallbackEmpty(StateSkillLoop_OnEnter), null, null);
        FlowControl.AddState(StateID.TOGGLE_CARD, new CallbackEmpty(StateToggleCard_OnEnter), new CallbackEmpty(StateToggleCard_OnUpdate), null);
        FlowControl.AddState(StateID.CARD_LOOP, new CallbackEmpty(StateCardLoop_OnEnter), null, null);
        FlowControl.AddState(StateID.END, new CallbackEmpty(StateEnd_OnEnter), new CallbackEmpty(StateEnd_OnUpdate), null);
    }

    void StateToggleSkill_OnEnter()
    {
        AnimationUtil.PlayAnimation(this.SelectBlockAnim, ANI_NAME_TOGGLE_SKILL, WrapMode.Once);
    }

    /// <summary>
    /// Polled each frame. Once the one-shot clip stops, the state moves to SKILL_LOOP, and
    /// SKILL_LOOP's enter callback starts the looping clip.
    /// </summary>
    void StateToggleSkill_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(this.SelectBlockAnim, ANI_NAME_TOGGLE_SKILL))
        {
            FlowControl.ChangeState(StateID.SKILL_LOOP);
        }
    }

    void StateSkillLoop_OnEnter()
    {
        AnimationUtil.PlayAnimation(this.SelectBlockAnim, ANI_NAME_SKILL_LOOP, WrapMode.Loop);
    }

    void StateToggleCard_OnEnter()
    {
        AnimationUtil.PlayAnimation(this.SelectBlockAnim, ANI_NAME_TOGGLE_CARD, WrapMode.Once);
    }

    /// <summary>
    /// Same pattern as the skill toggle: when the clip stops, the state moves to CARD_LOOP.
    /// </summary>
    void StateToggleCard_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(this.SelectBlockAnim, ANI_NAME_TOGGLE_CARD))
        {
            FlowControl.ChangeState(StateID.CARD_LOOP);
        }
    }

    void StateCardLoop_OnEnter()
    {
        AnimationUtil.PlayAnimation(this.SelectBlockAnim, ANI_NAME_CARD_LOOP, WrapMode.Loop);
    }

    void StateEnd_OnEnter()
    {
        AnimationUtil.PlayAnimation(this.SelectBlockAnim, ANI_NAME_End, WrapMode.Once);
    }

    /// <summary>
    /// Calls the handler once the checked clip is no longer playing. Because the handler is then
    /// nulled, later END updates do nothing.
    /// </summary>
    void StateEnd_OnUpdate()
    {
        if (false == AnimationUtil.IsPlayingAnimation(this.SelectBlockAnim, ANI_NAME_TOGGLE_SKILL))
        {
            if( OnBlockSelect_Handler != null )
            {
                OnBlockSelect_Handler( BlockID );
                OnBlockSelect_Handler = null;
            }
        }
    }

    private void AttachComponent()
    {
        // Requires FaceCardHolder to be assigned before InitWindow runs.
        this.StarCard = UIComponent_StarCard.CreateComponent(this.FaceCardHolder);
        this.SMCard = UIComponent_SMCard.CreateComponenet(this.FaceCardHolder);
    }

    /// <summary>
    /// Picks the voice line from the WhySelect field. Opponent targets with an SM card look up that
    /// card's SkillID for a more specific line.
    /// </summary>
    void SayChooseBlock(WhySelectBlock why)
    {
        switch (WhySelect)
        {
            case WhySelectBlock.SETPOS_AWARD:
                {
                    PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_AWARD_CHOOSE_A_CONCERT_TO_HOLD_THE_AWARDS_CEREMONY_AT);
                }
                break;

            case WhySelectBlock.POS_AIRPLANE_FIXED:
                {
                    PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_AIRPLANE_CHOOSE_A_PLACE_TO_FLY);
                }
                break;
            case WhySelectBlock.UPGRADE_BUILDING:
                {
                    PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_CONCERT_CHOOSE_THE_CONCERT_TO_UPGRADE);
                }
                break;

            case WhySelectBlock.SEL_TARGET_MYSELF_PLUS:
            case WhySelectBlock.SEL_TARGET_MYSELF_MINUS:
                {
                    PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SKILL_CHOOSE_BLOCK);
                }
                break;
            case WhySelectBlock.SEL_TARGET_OPPONENT_PLUS:
            case WhySelectBlock.SEL_TARGET_OPPONENT_MINUS:
                {
                    if (SkillActionType.SMCARD == SkillType) //exchange,transfer
                    {
                        GDS_ClientDefine.GDS_SMCard smcard = common.util.singleton<common.GameDB>.instance.FindSMCard((int)ObjectID);

                        // Skill ID 3001 plays the exchange line and 2002 the transfer line; any
                        // other SM card gets the generic block prompt.
                        if (smcard.SkillID == 3001)
                        {
                            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_EXCHANGE_CHOOSE_A_CONCERT);
                        }
                        else if (smcard.SkillID == 2002)
                        {
                            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_TRANSFER_CHOOSE_A_CONCERT);
                        }
                        else
                        {
                            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SKILL_CHOOSE_BLOCK); //unknown smcard
                        }
                    }
                    else
                    {
                        PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SKILL_CHOOSE_BLOCK);
                    }
                }
                break;
        }
    }
}
