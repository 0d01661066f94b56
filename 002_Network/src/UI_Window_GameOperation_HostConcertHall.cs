/*
 * Plays a star card activation for hosting or taking over a concert hall. Awake builds the star
 * card component under "Holder" and collects the grade-colour components in the children.
 * ParseParamAndStartAni reads the player and star card instance, tints those components, picks the
 * card back sprite and sets the step to START_ANIM. Update then runs a small step machine:
 * START_ANIM plays the black or normal activate clip and sound, DOING_ANIM counts down the clip
 * length, END_ANIM calls OnEndAnim, and COMPLETE hides the window and returns to NONE.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using common.logic.game;

public class UI_Window_GameOperation_HostConcertHall : UI_Window_GameOperation {
    //================
    //context specific
    private const string STARCARD_BACK              = "StarCard_Back_";
    
    protected UIComponent_StarCard CompStarcard;
    public Image    CardBack_Black;
    public Image CardBack_Normal;
    
    //for animation
    protected Animation  _Animation;
    /// <summary>
    /// Set by SetFXCardFrame during parsing and read by UpdateStep_START_ANIM to choose the clip
    /// and sound.
    /// </summary>
    protected GDE_StarCardType  CardType;
    
    /// <summary>
    /// Steps advance one per frame through UpdateStep.
    /// </summary>
    private enum InternalStep : int {
        NONE            = 0,
        
        START_ANIM      = 1,
        DOING_ANIM      = 2,
        END_ANIM        = 3,
        
        COMPLETE        = 4,
    }
    /// <summary>
    /// Starts at NONE, which UpdateStep ignores, so nothing plays until ParseParamAndStartAni sets
    /// START_ANIM.
    /// </summary>
    private InternalStep CurStep;
    /// <summary>
    /// Seconds left of the activate clip, taken from the clip's length.
    /// </summary>
    private float RemainTime;
    private float RemainShowTime;
   
    //        constructor/destructor/monobeh
    //=================================================================
    public UI_Window_GameOperation_HostConcertHall() : base(RenneRa.Window.WindowID.GAMEOPERATION_HOST_CONCERTHALL, false) { }
    void Awake() {
        _Animation          = GetComponent<Animation>();
        CompStarcard        = UIComponent_StarCard.CreateComponent(base.transform.FindChild("Holder"));
        
        // Called without includeInactive, so this only finds colour changers on objects active at
        // Awake.
        UIComponent_ColorChangeByStarcardGrade[] colorchanges = transform.GetComponentsInChildren<UIComponent_ColorChangeByStarcardGrade>();
        for (int i = 0; i < colorchanges.Length; i++) {
            AllColorChanger.Add(colorchanges[i]);
        }
    }    
    void Update() { UpdateStep(); }
    
    
    //        member function
    //=================================================================
    protected List<UIComponent_ColorChangeByStarcardGrade> AllColorChanger = new List<UIComponent_ColorChangeByStarcardGrade>();
    
    protected override void ParseParamAndStartAni( List<long> Params ){
        // get param
        ParseParam(Params);

        // start window,
        CurStep = InternalStep.START_ANIM;
    }
    /// <summary>
    /// For any other operation ID the defaults stay, including a WhoID of 0, and the card lookups
    /// below use them.
    /// </summary>
    protected void ParseParam(List<long> Params) { 
        long WhoID = 0;
        int Index = 0;
        long StarCardInstID = 0;
        GDE_ConcertHallGrade HallGrade = GDE_ConcertHallGrade.NONE;
        
        if (OptID == GameOperationID.HOST_CONCERTHALL) {
            GameOperationParam.ParseParam_HOST_CONCERTHALL(Params, ref WhoID, ref Index, ref StarCardInstID, ref HallGrade);
            
        } else if (OptID == GameOperationID.TAKEOVER_CONCERTHALL) {
            GameOperationParam.ParseParam_TAKEOVER_CONCERTHALL(Params, ref WhoID, ref Index, ref StarCardInstID, ref HallGrade);
            
        }
        
        
        // set starcard info
        CompStarcard.SetOwnedStarCard(WhoID, StarCardInstID);

        // 표시할 스타카드의 종류에 따라 등급별 표시를 다르게한다.
        SetFXCardFrame(WhoID, StarCardInstID);
        SetCardBack(WhoID, StarCardInstID);
        
        // 애니메이팅 하기 전에 표시하지 않는다.
        CompStarcard.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resolves player, then owned card, then DB entry. Each colour changer gets the DB card type
    /// with the owned card's grade.
    /// </summary>
    private void SetFXCardFrame(long Who, long StarcardInstID) {
        GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(Who);
        common.dto.game.star_card card = player.GetStarCard(StarcardInstID);
        GDS_ClientDefine.GDS_StarCard gds_card = common.util.singleton<common.GameDB>.instance.FindStarCard(card.id_db);
        for (int i = 0; i < AllColorChanger.Count; i++) {
            AllColorChanger[i].ChangeColor(gds_card.CardType, card.grade);
        }
        CardType = gds_card.CardType;
    }
    /// <summary>
    /// Only one of the two images is updated: black cards get the black back name, and all others
    /// get the normal back name.
    /// </summary>
    private void SetCardBack(long Who, long StarcardInstID) {
        GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(Who);
        common.dto.game.star_card card = player.GetStarCard(StarcardInstID);
        GDS_ClientDefine.GDS_StarCard GDS_StarCardData = common.util.singleton<common.GameDB>.instance.FindStarCard(card.id_db);
        GDS_ClientDefine.GDS_StarCardBack SelectedBack = common.util.singleton<common.GameDB>.instance.FindStarCardBack( player.GetStarCardBackID() );
        
        if (GDS_StarCardData.CardType == GDE_StarCardType.BLACK) { 
            CardBack_Black.sprite  = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD_BACK, STARCARD_BACK + SelectedBack.BlackCardBack);
        } else {
            CardBack_Normal.sprite  = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD_BACK, STARCARD_BACK + SelectedBack.StarCardBack);
        }
    }
    
    //        Ani & Game Logic
    //=================================================================    
    private void UpdateStep() {
        // NONE is not listed, so the window stays idle between operations.
        switch (CurStep) {
        case InternalStep.START_ANIM:               UpdateStep_START_ANIM();            break;
        case InternalStep.DOING_ANIM:               UpdateStep_DOING_ANIM();            break;
        case InternalStep.END_ANIM:                 UpdateStep_END_ANIM();              break;
        case InternalStep.COMPLETE:                 UpdateStep_COMPLETE();              break;
        }
    }
    
    private void UpdateStep_START_ANIM() {
        string ani_name = "";
        if (CardType == GDE_StarCardType.BLACK) {
            ani_name = "StarCard_Black_Activate";
            PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_OPT_WINDOW_STARCARD_BLACK);
        } else {
            ani_name = "StarCard_Normal_Activate";
            PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_OPT_WINDOW_STARCARD_NORMAL);
        }            
        // The countdown uses the real clip length. For example, a 1.2-second clip keeps DOING_ANIM
        // running for about 1.2 seconds of frames.
        RemainTime = _Animation.GetClip(ani_name).length;
        CompStarcard.gameObject.SetActive(true);
        AnimationUtil.PlayAnimation(_Animation, ani_name, WrapMode.Once);
        // Moving straight to DOING_ANIM ensures the clip and sound are started only once.
        CurStep = InternalStep.DOING_ANIM;
    }
    private void UpdateStep_DOING_ANIM() {
        RemainTime -= Time.deltaTime;
        if (RemainTime <= 0.0f) {
            CurStep = InternalStep.END_ANIM;
        }
    }
    /// <summary>
    /// Signals the end of the operation one frame before COMPLETE hides the window.
    /// </summary>
    private void UpdateStep_END_ANIM() {
        OnEndAnim();
        CurStep = InternalStep.COMPLETE;
    }
    
    private void UpdateStep_WAIT_SHOWTIME() {
        RemainShowTime -= Time.deltaTime;
        if (RemainShowTime <= 0.0f) {
            CurStep = InternalStep.COMPLETE;
        }
    }
    
    /// <summary>
    /// When OnComplete is set, OnEndAnim is called here again after END_ANIM's call.
    /// </summary>
    private void UpdateStep_COMPLETE() {
        if (null != OnComplete) {
            OnEndAnim();
        }
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
        // Returning to NONE stops the machine until the next ParseParamAndStartAni.
        CurStep = InternalStep.NONE;
    }
    
}
