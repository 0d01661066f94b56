/*
 * Plays the animation for a player receiving one SM card. InitWindow creates the card animator
 * once and keeps it hidden. ParseParamAndStartAni gives it the player and card DB ID, plays a
 * system voice chosen by card type, then shows the animator, starts its animation and plays the
 * get sound. Update polls the animator every frame, and once it reports done, the window ends the
 * operation and hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

using common.flow;

public class UI_Window_GameOperation_GetSMCard : UI_Window_GameOperation {
    //==============
    // for animation
    protected UIComponent_GameOperation_GetSMCardWindow_CardAnimator CardAnimator;
    private bool IsAniStarted;
    
    //==============
    //		public 
    protected List<int> GetStarCardInstanceLists = new List<int>();
    
    //=================
    // CreatFunction
    public UI_Window_GameOperation_GetSMCard() : base(RenneRa.Window.WindowID.GAMEOPERATION_GET_SMCARD, false) { }
    protected override void InitWindow() {
        CacheCardAnimator();
        base.InitWindow();       
    }

    
    /// <summary>
    /// The window closes on the first frame IsAniDone is true, so the animator's done state alone
    /// decides how long the window stays up.
    /// </summary>
    void Update() {  
        if (CheckAnimationDone()) {
            OnEndAnim();
            AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        }
    }
    
    //==============
    //		Ani & Game Logic
    protected override void ParseParamAndStartAni( List<long> Params ){
        // Card info is set while the animator is still hidden, so it is ready before StartCardAnim
        // shows it.
        ParseParam(Params);
        StartCardAnim();
    }
    protected void ParseParam(List<long> Params) { 
        // get param
        long WhoID = 0;
        int ReceivedCardDBID = 0;
        common.logic.game.GameOperationParam.ParseParam_GET_SMCARD( Params, ref WhoID, ref ReceivedCardDBID );
        
        // SMCard타입에 따라 애니메이터 표시를 다르게한다.
        CardAnimator.SetCardInfo( WhoID, ReceivedCardDBID );        
        
        // 애니메이팅 하기 전에 표시하지 않는다.
        CardAnimator.gameObject.SetActive(false);    
        
        // 얻은 카드가 대박인지?
        SayGetCard(ReceivedCardDBID);
    }
    //==============
    //		for animation
    private void StartCardAnim() {
        // 카드 내놓기
        CardAnimator.gameObject.SetActive(true);
        // The animation and the get sound start on the same frame the animator becomes active.
        CardAnimator.StartAni();
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_SMCARD_GET);
    }
    private void CacheCardAnimator() {
        GameObject cardprefab = UIUtility.CreateComponent_Ingame("UIComponent_GameOperation_GetSMCardWindow_CardAnimator");
        GameObject go = Object.Instantiate(cardprefab) as GameObject;
        // The prefab's scale is copied, and SetParent with false keeps these local values under
        // this window.
        go.transform.localScale = cardprefab.transform.localScale;
        go.transform.localPosition = Vector3.zero;
        go.transform.SetParent(this.transform, false);
        CardAnimator = go.GetComponent<UIComponent_GameOperation_GetSMCardWindow_CardAnimator>();     
        CardAnimator.gameObject.SetActive(false);
    }
    
    //==============
    //		for animation
    private bool CheckAnimationDone() {
        if (CardAnimator.IsAniDone()) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The voice is chosen by the card's DB type. Card types other than CEO, unlucky or lucky play
    /// no voice.
    /// </summary>
    private void SayGetCard(int SMCardID) {
        GDS_ClientDefine.GDS_SMCard SMCardData = common.util.singleton<common.GameDB>.instance.FindSMCard(SMCardID);
        if (SMCardData.CardType == GDE_SMCardType.CEO) {
            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SMCARD_GET_CEO);
        } else if (SMCardData.CardType == GDE_SMCardType.UNLUCKEY) {
            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SMCARD_GET_UNLUCKEY);
        } else if (SMCardData.CardType == GDE_SMCardType.LUCKEY) {
            PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SMCARD_GET_LUCKEY);
        }
    }
}
