/*
 * Plays a get-then-hide animation for the star cards a player receives. InitWindow instantiates
 * three hidden card animators and registers three steps: start the get animations and wait until
 * all finish, wait one second, then start the hide animations and wait until all finish. Each card
 * starts 0.25 seconds after the one before it, through a list of delayed commands that Update
 * ticks before advancing the steps. When the step controller's UpdateStep returns false, the
 * window ends the operation and hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

using common.flow;
using common.logic.game;

public class UI_Window_GameOperation_GetStarCard : UI_Window_GameOperation {
    //==============
    // for animation
    private const float ONE_CARD_WIDTH       = 200.0f;

    protected Transform Scaler;
    /// <summary>
    /// Three animators are created, so the parsed card list is indexed up to three entries.
    /// </summary>
    protected UIComponent_GameOperation_GetStarCardWindow_CardAnimator[] CardAnimator
        = new UIComponent_GameOperation_GetStarCardWindow_CardAnimator[3];
    
    //==============
    //		public 
    protected List<long>    GetStarCardInstanceLists = new List<long>();
    
    //=================
    // CreatFunction
    public UI_Window_GameOperation_GetStarCard() : base(RenneRa.Window.WindowID.GAMEOPERATION_GET_STARCARDS, false) { }
    protected override void InitWindow() {
        CacheAllCardAnimator();
        MakeFlowSteps();
        
        base.InitWindow();
    }
    void Update() {  
        UpdateStep();
    }
    
    //==============
    //		Ani & Game Logic
    protected override void ParseParamAndStartAni( List<long> Params ){
        // parse parm
        ParseParam(Params);
        FlowContorl.PlaySteps(null, false);
    }
    protected void ParseParam(List<long> Params) { 
        // get param
        GetStarCardInstanceLists.Clear();
        long WhoID = 0;
        // The list was cleared above and is refilled by ref, so its count sets how many cards are
        // positioned and animated.
        common.logic.game.GameOperationParam.ParseParam_GET_STARTCARD( Params, ref WhoID, ref GetStarCardInstanceLists );
        
        for (int i=0; i<GetStarCardInstanceLists.Count; i++) {            
            // 카드 셀을 세팅
            CardAnimator[i].SetCardInfo( Params[0], GetStarCardInstanceLists[i] );
        }       
    }
    
    //==============
    //		for animation
    private void CacheAllCardAnimator() {
        string prefabname = "UIComponent_GameOperation_GetStarCardWindow_CardAnimator";
        GameObject cardprefab = UIUtility.CreateComponent_Ingame(prefabname);
        // If the prefab is missing, the array keeps null entries.
        if (null == cardprefab) { return; }
        for (int i = 0; i < CardAnimator.Length; i++) {
            GameObject go = Object.Instantiate(cardprefab) as GameObject;
            go.transform.localScale = cardprefab.transform.localScale;
            go.transform.localPosition = Vector3.zero;
            go.transform.SetParent(this.transform, false);
            CardAnimator[i] = go.GetComponent<UIComponent_GameOperation_GetStarCardWindow_CardAnimator>();         
            go.SetActive(false);
        }
    }

    private void Reposition( int GivenCardCount ) {
        for (int i = 0; i < CardAnimator.Length; i++) {
            // Centres the row on zero. For 3 cards, StartPosX = -0.5 * (200 * 2) = -200, giving
            // -200, 0 and 200. For 1 card it is 0.
            float StartPosX = -0.5f * (ONE_CARD_WIDTH * (GivenCardCount - 1));
            if (i < GivenCardCount) {
                CardAnimator[i].gameObject.transform.localPosition = Vector3.right * (StartPosX + ONE_CARD_WIDTH * i);
            }
            // Every card is hidden here. The delayed commands activate them one by one.
            CardAnimator[i].gameObject.SetActive(false);
        }
    }
    
    //==============
    //		for animation
    private class InternalDelayCMD {
        public bool IsGetAni;
        public float RemainTime;
        public int  ActiveCardIdx;
        
        public InternalDelayCMD(bool bGetAni, float rt, int idx) {
            IsGetAni = bGetAni;
            RemainTime = rt;
            ActiveCardIdx = idx;
        }
    }
    private List<InternalDelayCMD> _DelayCommandShowCards = new List<InternalDelayCMD>();
    private void AddNewDelayShowCardCommand(float delaytime, int CardIdx) {
        _DelayCommandShowCards.Add(new InternalDelayCMD(true, delaytime, CardIdx));
    }
    private void AddNewDelayHideCardCommand(float delaytime, int CardIdx) {
        _DelayCommandShowCards.Add(new InternalDelayCMD(false, delaytime, CardIdx));
    }
    void UpdateDelayShowCardCommand() {
        // Walks backwards so that RemoveAt does not skip the next command.
        for (int i = _DelayCommandShowCards.Count - 1; i >= 0; i--) {
            var p = _DelayCommandShowCards[i];
            p.RemainTime -= Time.deltaTime;
            if (p.RemainTime <= 0.0f) {
                // The card is activated before its animation starts, which is what makes the
                // hidden cards appear.
                CardAnimator[p.ActiveCardIdx].gameObject.SetActive(true);
                if (p.IsGetAni) {
                    CardAnimator[p.ActiveCardIdx].StartAni_Get();
                } else {
                    CardAnimator[p.ActiveCardIdx].StartAni_Hide();
                }
                _DelayCommandShowCards.RemoveAt(i);
            }
        }
    }
    
    private FlowController_InternalStep FlowContorl = new FlowController_InternalStep();
    private void MakeFlowSteps() {
        // Registered order is the play order: get, a one-second hold, then hide.
        FlowContorl.AddStep_WaitCondition("PlayGetAni", DoStep_PlayGetAni, CheckCondition_PlayGetAni);
        FlowContorl.AddStep_WaitTime("ShowCard", null, 1.0f);
        FlowContorl.AddStep_WaitCondition("PlayHideAni", DoStep_PlayHideAni, CheckCondition_PlayHideAni);
    }
    
    private void DoStep_PlayGetAni() {
        Reposition(GetStarCardInstanceLists.Count);
        StartCardAnim_Get(GetStarCardInstanceLists.Count); 
    }
    
    /// <summary>
    /// Returns false at the first card still animating. With zero cards, the count 0 equals 0 and
    /// the step passes immediately.
    /// </summary>
    private bool CheckCondition_PlayGetAni() {
        int count = 0;
        for (int i=0; i<GetStarCardInstanceLists.Count; i++) {
            if (CardAnimator[i].IsAniDone_Get()) {
                count++;
            } else {
                return false;
            }
        }
        return (count == GetStarCardInstanceLists.Count);
    }
    
    private void DoStep_PlayHideAni() {
        for (int i = 0; i < GetStarCardInstanceLists.Count; i++) {
            // Hide delays are 0, 0.25 and 0.5 seconds for three cards, matching the get order.
            AddNewDelayHideCardCommand(0.25f * i, i);
        }
    }
    private bool CheckCondition_PlayHideAni() {
        int count = 0;
        for (int i = 0; i < GetStarCardInstanceLists.Count; i++) {
            if (CardAnimator[i].IsAniDone_Hide()) {
                count++;
            } else {
                return false;
            }
        }
        return (count == GetStarCardInstanceLists.Count);
    }
    
    private void StartCardAnim_Get( int givencardcount ) {
        for (int i = 0; i < givencardcount; i++) {
            // Get delays are staggered the same way: card i starts after 0.25 * i seconds.
            AddNewDelayShowCardCommand(0.25f * i, i);
        }
    }
    
    private void UpdateStep() {
        UpdateDelayShowCardCommand();
        // Delayed commands are ticked first, so a card activated this frame is already counted by
        // the step conditions.
        if (!FlowContorl.UpdateStep()) {
            OnEndAnim();
            AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        }
    }
}
