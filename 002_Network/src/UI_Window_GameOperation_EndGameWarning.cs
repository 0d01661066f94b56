/*
 * Warns that a player is close to winning by dome, monopoly or resort. ParseParam turns the raw
 * parameters for the current operation ID into the acting player's ID and a list of target block
 * indices. SetTargetBlockWarnings picks the warning type and texts, grows a pool of block-warning
 * HUD components to fit the targets, and starts the state machine. Update advances that machine
 * every frame. The component pool and the list of blocks with running effects live on between uses
 * of the window.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using common.flow;
using common.logic.game;

/// <summary>
/// Plays in three states. SHOW_BIG_WINDOW plays the warning clip. SHOW_BLOCK_WARNING_EFFECT runs
/// only if there are target blocks and holds block effects for 4 seconds. END stops the effects,
/// hides the window and signals the operation's end.
/// </summary>
public class UI_Window_GameOperation_EndGameWarning : UI_Window_GameOperation {
    /// <summary>
    /// States registered with FlowControl. NONE has no callbacks, so the window is idle until
    /// SetTargetBlockWarnings changes the state.
    /// </summary>
    private enum StateID : int {
        NONE = 0,
        
        SHOW_BIG_WINDOW,
        SHOW_BLOCK_WARNING_EFFECT,
        END,
    }
    
    /// <summary>
    /// Looked up by child path in InitWindow. WindowRoot stays hidden except while SHOW_BIG_WINDOW
    /// is active.
    /// </summary>
    protected Transform WindowRoot;
    protected Text Title;
    protected Text Desc;
    protected Animation _Anim;
    
    /// <summary>
    /// The acting player, filled by ParseParam. It is compared with the local player to decide the
    /// win or lose texts and the effect colour.
    /// </summary>
    private long WhoID;
    /// <summary>
    /// Set in SetTargetBlockWarnings and read again when the block effects start, so both choices
    /// agree.
    /// </summary>
    private bool IsSameTeam;
    
    /// <summary>
    /// A pool that only grows. It holds one component per target block of the largest warning shown
    /// so far, and extra entries are left inactive.
    /// </summary>
    private List<UIComponent_HUD_BlockWarning> CompBlockWarnings = new List<UIComponent_HUD_BlockWarning>();
    /// <summary>
    /// Block indices to highlight. It stays empty for the dome warning, which makes the flow skip
    /// the block effect state.
    /// </summary>
    private List<int> TargetBlocks = new List<int>();
    /// <summary>
    /// Blocks on which an effect was created, kept so END can stop the effects and then clear the
    /// list.
    /// </summary>
    private List<BlockBase> AllEffectRunningBlocks = new List<BlockBase>();
    
    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();
    
    public UI_Window_GameOperation_EndGameWarning() : base(RenneRa.Window.WindowID.GAMEOPERATION_ENDGAME_WARNING, false) { }
    protected override void InitWindow() {
        WindowRoot      = transform.FindChild("WindowRoot");
        Title           = transform.FindChild("WindowRoot/Title").GetComponent<Text>();
        Desc            = transform.FindChild("WindowRoot/Desc").GetComponent<Text>();
        _Anim           = GetComponent<Animation>();

        WindowRoot.gameObject.SetActive(false);
        
        // States must be registered before the first ChangeState call in SetTargetBlockWarnings.
        MakeFlowControl();
        
        base.InitWindow();
    }
    
    /// <summary>
    /// Each frame the state controller runs the current state's update callback. State changes
    /// happen inside those callbacks.
    /// </summary>
    void Update() {
        FlowControl.UpdateState();
    }

    protected override void ParseParamAndStartAni(List<long> Params) {
        // get param
        ParseParam(Params);
        
        SetTargetBlockWarnings();
    }
    
    protected void ParseParam(List<long> Params) { 
        // RESORT appends to this list, so without clearing it the previous warning's blocks would
        // remain.
        TargetBlocks.Clear();
        
        // The dome warning reads only the player ID.
        if (OptID == GameOperationID.ENDGAME_WARNING_DOME_6) {
            GameOperationParam.ParseParam_ENDGAME_WARNING_DOME_6(Params, ref WhoID);
        } else if (OptID == GameOperationID.ENDGAME_WARNING_MONOPOLY_3) {
            GameOperationParam.ParseParam_ENDGAME_WARNING_MONOPOLY_3(Params, ref WhoID, ref TargetBlocks);
            
        } else if (OptID == GameOperationID.ENDGAME_WARNING_RESORT) {
            int BlockIdx = 0;
            // Resort names a single block, which becomes the only target.
            GameOperationParam.ParseParam_ENDGAME_WARNING_RESORT(Params, ref WhoID, ref BlockIdx);
            TargetBlocks.Add(BlockIdx);
        }
    }
    
    private void SetTargetBlockWarnings() {
        // Any operation ID other than monopoly or resort falls back to the dome texts.
        WarningType warningtype = WarningType.DOME;
        if (OptID == GameOperationID.ENDGAME_WARNING_MONOPOLY_3) {
            warningtype = WarningType.MONOPOLY;
        } else if (OptID == GameOperationID.ENDGAME_WARNING_RESORT) {
            warningtype = WarningType.RESORT;
        }
        
        // Compares the acting player with the local player's ID. Being on the same team selects
        // the _WIN texts and the my-team effect.
        IsSameTeam = AbstractGlobalInstance<GameManager>.Get().GameStatus.IsSameTeam(WhoID, AbstractGlobalInstance<GameManager>.Get().MyID);

        Title.text = GetText_Title(warningtype);
        Desc.text = GetText_Desc(warningtype, IsSameTeam);
        
        // Creates only the shortfall. For example, with 1 pooled component and 3 targets,
        // missingcount is 2, giving 3 components.
        if (CompBlockWarnings.Count < TargetBlocks.Count) {
            int missingcount = TargetBlocks.Count - CompBlockWarnings.Count;
            for (int i = 0; i < missingcount; i++) {
                UIComponent_HUD_BlockWarning comp = UIComponent_HUD_BlockWarning.CreateComponent(this.transform);
                comp.gameObject.SetActive(false);
                CompBlockWarnings.Add(comp);
            }
        }
        for (int i = 0; i < CompBlockWarnings.Count; i++) {
            if (i < TargetBlocks.Count) {
                CompBlockWarnings[i].SetWarningType(TargetBlocks[i], warningtype);
                CompBlockWarnings[i].gameObject.SetActive(true);
            }
            CompBlockWarnings[i].gameObject.SetActive(false);
        }
        // Starts the flow. From here Update drives everything until STATE_END_OnEnter hides the
        // window.
        FlowControl.ChangeState(StateID.SHOW_BIG_WINDOW);
    }
    
    /// <summary>
    /// Maps the warning type to a localization key. Any other value returns an empty string.
    /// </summary>
    private string GetText_Title(WarningType WT) {
        switch (WT) {
        case WarningType.DOME:
            return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_DOMEFEST");
        case WarningType.MONOPOLY:
            return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_MONOPOLYTRIPLE");
        case WarningType.RESORT:
            return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_RESORTQUADRA");
        default:
            return string.Empty;
        }
    }
    
    /// <summary>
    /// IsWin receives IsSameTeam. A warning type not covered by the switch returns an empty string.
    /// </summary>
    private string GetText_Desc(WarningType WT, bool IsWin) {
        if (IsWin) {
            switch (WT) {
            case WarningType.DOME:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_DOMEFEST_WIN");
            case WarningType.MONOPOLY:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_MONOPOLYTRIPLE_WIN");
            case WarningType.RESORT:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_RESORTQUADRA_WIN");
            }
        } else {
            switch (WT) {
            case WarningType.DOME:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_DOMEFEST_LOSE");
            case WarningType.MONOPOLY:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_MONOPOLYTRIPLE_LOSE");
            case WarningType.RESORT:
                return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_RESORTQUADRA_LOSE");
            }
        }
        return string.Empty;
    }
    
    //=================
    // flow control
    private void MakeFlowControl() {
        // Only SHOW_BIG_WINDOW has an end callback, which hides WindowRoot when the flow leaves
        // that state. END only has an enter callback.
        FlowControl.AddState(StateID.SHOW_BIG_WINDOW,               STATE_SHOW_BIG_WINDOW_OnEnter,              STATE_SHOW_BIG_WINDOW_OnUpdate,             STATE_SHOW_BIG_WINDOW_OnEnd);
        FlowControl.AddState(StateID.SHOW_BLOCK_WARNING_EFFECT,     STATE_SHOW_BLOCK_WARNING_EFFECT_OnEnter,    STATE_SHOW_BLOCK_WARNING_EFFECT_OnUpdate);
        FlowControl.AddState(StateID.END,                           STATE_END_OnEnter);
    }
    
    //===========
    // STATE_SHOW_BIG_WINDOW
    private void STATE_SHOW_BIG_WINDOW_OnEnter() {
        // The clip plays once, and its end is detected by polling in the update callback.
        AnimationUtil.PlayAnimation(_Anim, "EndGameWarning", WrapMode.Once);
        WindowRoot.gameObject.SetActive(true);
    }
    private void STATE_SHOW_BIG_WINDOW_OnUpdate() {
        // Waits until the clip stops. Then it goes to the block effect state if there are targets,
        // otherwise straight to END.
        if (AnimationUtil.IsPlayingAnimation(_Anim, "EndGameWarning") == false) {
            if (TargetBlocks.Count > 0) {
                FlowControl.ChangeState(StateID.SHOW_BLOCK_WARNING_EFFECT);
            } else { 
                FlowControl.ChangeState(StateID.END);
            }
            return;
        }
    }
    /// <summary>
    /// Hides the big panel so only the block warnings stay on screen.
    /// </summary>
    private void STATE_SHOW_BIG_WINDOW_OnEnd() {
        WindowRoot.gameObject.SetActive(false);
    }
    
    //===========
    // STATE_SHOW_BLOCK_WARNING_EFFECT
    private void STATE_SHOW_BLOCK_WARNING_EFFECT_OnEnter() {
        // For each target block, the effect is chosen by team, the block is recorded for later
        // stopping, and its HUD component is shown. Surplus pooled components are hidden.
        for (int i = 0; i < CompBlockWarnings.Count; i++) {
            if (i < TargetBlocks.Count) {
                BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(TargetBlocks[i]);
                if (IsSameTeam) {
                    block.CreateEffect("Fx_Block_Warning_MyTeam");
                } else {
                    block.CreateEffect("Fx_Block_Warning_Enemy");
                }
                AllEffectRunningBlocks.Add(block);
                CompBlockWarnings[i].gameObject.SetActive(true);
            } else
                CompBlockWarnings[i].gameObject.SetActive(false);
        }
        // Starts the 4-second hold that the update callback counts down.
        waittime = 4.0f;
    }
    private float waittime;
    private void STATE_SHOW_BLOCK_WARNING_EFFECT_OnUpdate() {
        // Counts down by frame time. At 60 fps that is about 240 frames before END.
        waittime -= Time.deltaTime;
        if (waittime < 0) {
            FlowControl.ChangeState(StateID.END);
        }
    }
    
    //===========
    // STATE_END
    private void STATE_END_OnEnter() {
        // initialize
        for (int i = 0; i < CompBlockWarnings.Count; i++) {
            // Hides every component, then turns back on the ones that match a current target.
            CompBlockWarnings[i].gameObject.SetActive(false);
            if (i < TargetBlocks.Count) {
                CompBlockWarnings[i].gameObject.SetActive(true);
            }
        }
        // Both effect names are stopped because either could have been created, depending on
        // IsSameTeam.
        for (int i = 0; i < AllEffectRunningBlocks.Count; i++) {
            AllEffectRunningBlocks[i].StopEffect("Fx_Block_Warning_MyTeam");
            AllEffectRunningBlocks[i].StopEffect("Fx_Block_Warning_Enemy");
        }
        // Cleared so the next warning does not stop effects on these blocks again.
        AllEffectRunningBlocks.Clear();
        // The window is hidden before OnEndAnim signals the end of the operation.
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        OnEndAnim();
    }
}
