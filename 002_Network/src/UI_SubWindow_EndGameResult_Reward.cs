/*
 * Builds the end-of-game reward screen for the local player: a win or lose title, a player card
 * with level, an animated experience gauge, earned money and at most one extra reward. Awake binds
 * each nested setter to its child object and builds a two-step animation flow. Update advances
 * that flow every frame, and only the first OpenSubWindow starts it. SetWindowData must be given
 * the winner list and the server reward message. It sets IsWin, which the start sound and
 * SayWinLose read later. Each of the three button callbacks runs once and is then cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using protocol;
using common;
using common.logic.game;
using common.protocol.g2c;
using g2c = common.protocol.g2c;
using common.dto.game;
using common.progress;
using common.progressuifx;
using common.util;
using Singleton.Component;
using Singleton.Data;
using Singleton.Sound;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Tools;

public class UI_SubWindow_EndGameResult_Reward : SubWindowBase{

	#region Variables
	public UIComponent_TooltipData_Desc rewardTooltipData;
	private UIComponent_TooltipTarget _tooltipTarget;
    private Transform ExtraReward_Root;
    private Animation _Anim;

	#endregion

	#region Member Variables
	/// <summary>
	/// Each setter is bound to one child object in Awake and filled later from SetWindowData.
	/// </summary>
	private UIDataSetter_WinLose		Setter_WinLose = new UIDataSetter_WinLose();
	private UIDataSetter_PlayerInfo		Setter_PlayerInfo = new UIDataSetter_PlayerInfo();
	private UIDataSetter_PlayerExp		Setter_PlayerExp = new UIDataSetter_PlayerExp();
	private UIDataSetter_ExtraReward		Setter_ExtraReward = new UIDataSetter_ExtraReward();
	private UIDataSetter_Poly		Setter_Poly = new UIDataSetter_Poly();

    /// <summary>
    /// Defaults to false, so the start sound and SayWinLose use the lose variants if they run
    /// before SetWindowData.
    /// </summary>
    private bool IsWin;

    /// <summary>
    /// Kept so SetRewardTooltipData can read the reward fields after SetWindowData stores them.
    /// </summary>
    private g2c.ntf_game_reward reward_info;

	protected CallbackEmpty		OnClickHandler_Confirm;
	protected CallbackEmpty		OnClickHandler_ShowResult;
	protected CallbackEmpty		OnClickHandler_ShowRewardMoney;

	/// <summary>
	/// Holds the animation steps added in MakeFlowControl. They advance only through the per-frame
	/// UpdateStep call.
	/// </summary>
	private FlowController_InternalStep FlowControl = new FlowController_InternalStep();
	#endregion

	#region Initialize
	void Awake()
	{
		Setter_WinLose.LinkToGameObject( base.transform.gameObject );
		Setter_PlayerInfo.LinkToGameObject( base.transform.FindChild("PlayerList_Slot01").gameObject );
		Setter_PlayerExp.LinkToGameObject( base.transform.FindChild("PlayerList_Slot01/@BG/Exp_ProgressBar").gameObject );
		Setter_ExtraReward.LinkToGameObject( base.transform.FindChild("Reward_Item").gameObject );
		Setter_Poly.LinkToGameObject( base.transform.FindChild("Gain_Money").gameObject );

        this.ExtraReward_Root = base.transform.FindChild("Reward_Item");

        _Anim = this.GetComponent<Animation>();

		
		// MakeFlowControl passes _Anim into its steps, so it must run after _Anim is fetched
		// above.
		MakeFlowControl();
	}
	#endregion
	
	/// <summary>
	/// Makes sure the intro flow starts only on the first open. Later reopenings leave the current
	/// animation running.
	/// </summary>
	private bool IsFirstOpen = true;

	#region Update
	void Update()
	{
		FlowControl.UpdateStep();
	}
	#endregion
	public override void OpenSubWindow()
	{
		base.OpenSubWindow();

		if (IsFirstOpen == true)
		{
			// Starts the intro step. With no callback, nothing is notified when the loop step
			// begins.
			FlowControl.PlaySteps(null, false);
			IsFirstOpen = false;
		}

		// Registers the confirm handler as the escape action, so back input acts like the confirm
		// button, including its run-once behaviour.
		AddEscapeWindow(OnBtnClick_Confirm);
	}
	
	#region SetWindowData
    public void SetWindowData(List<long> winner_list, g2c.ntf_game_reward reward_info)
	{
        this.reward_info = reward_info;
		// The user record is looked up by the local account ID. The win test and all setters below
		// read from it.
		user_info userInfo = AbstractGlobalInstance<GameManager>.Get().GameStatus.GetUserInfo(AbstractGlobalInstance<GamePlayerManager>.Get().MyAccountID);
        
        bool isWin = false;

        // In a team game, the player wins if their account is either of the first two entries, so
        // winner_list needs at least two elements. Otherwise only the first entry counts. Example:
        // winner_list {7, 9} with account 9 is a win in a team game and a loss in a solo game.
        if (AbstractGlobalInstance<GameManager>.Get().GameStatus.IsTeamGame)
        {
            if (winner_list[0] == userInfo.account_uid || winner_list[1] == userInfo.account_uid)
            {
                isWin = true;
            }
        }
        else
        {
            if (winner_list[0] == userInfo.account_uid)
            {
                isWin = true;
            }
        }

        this.IsWin = isWin;

		Setter_WinLose.SetData( isWin );
		Setter_PlayerInfo.SetData( userInfo, reward_info );
		// The gauge runs from the current exp to current plus reward, with 3 as its animation
		// delay. OnLevelChanged rewrites the level text as the gauge reports new levels.
		Setter_PlayerExp.SetData( userInfo.account_exp, reward_info.reward_character_exp, 3f, userInfo.character_id, Setter_PlayerInfo.OnLevelChanged );
		Setter_Poly.SetData( reward_info.reward_poly );

        // The extra reward area is shown only when some extra reward is positive. Otherwise it is
        // hidden and the tooltip is left untouched.
        if (HaveExtraReward(reward_info) == true)
        {
            this.ExtraReward_Root.gameObject.SetActive(true);

            Setter_ExtraReward.SetData( reward_info.reward_dia, reward_info.reward_starcard_db_id , reward_info.reward_starcard_stack_count, 
                                        reward_info.reward_item_id, (GDE_ItemGrade)reward_info.reward_item_grade, reward_info.reward_item_count, 
                                        reward_info.reward_gold, OnTouch_ExtraItem);

            SetRewardTooltipData();
        }
        else
        {
            this.ExtraReward_Root.gameObject.SetActive(false);
        }
	}
    /// <summary>
    /// Picks the reward type in the same order the extra reward setter uses: diamonds, then star
    /// card, then item, then gold. Star card and item turn the tooltip off and hide its object.
    /// Diamonds and gold set the text from the type's key. Example: dia 0, star card 0, item 0,
    /// gold 500 gives GOLD with the tooltip shown.
    /// </summary>
    private void SetRewardTooltipData()
    {
        if (null != rewardTooltipData)
        {
            // The tooltip target is fetched on the first call and reused afterwards.
            if (null == _tooltipTarget) _tooltipTarget = rewardTooltipData.GetComponent<UIComponent_TooltipTarget>();
            _tooltipTarget.isUseTooltip = true;

            // Stays NONE only if no field is positive, which SetWindowData rules out before
            // calling here.
            GDE_RewardType _type = GDE_RewardType.NONE;
            if (0 < reward_info.reward_dia) _type = GDE_RewardType.DIA;
            else if (0 < reward_info.reward_starcard_db_id)
            {
                _type = GDE_RewardType.STARCARD;
                _tooltipTarget.isUseTooltip = false;
            }
            else if (0 < reward_info.reward_item_id)
            {
                _type = GDE_RewardType.ITEM;
                _tooltipTarget.isUseTooltip = false;
            }
            else if (0 < reward_info.reward_gold) _type = GDE_RewardType.GOLD;
            
            if(_tooltipTarget.isUseTooltip) rewardTooltipData.SetData(UIUtility.GetTooltip_RewardType_Key(_type));
            Helper_UI.SetActive(rewardTooltipData, _tooltipTarget.isUseTooltip);
        }
    }
    /// <summary>
    /// True when any of the four reward fields is positive. Zero or negative values count as no
    /// reward.
    /// </summary>
    private bool HaveExtraReward(g2c.ntf_game_reward reward_info)
    {
        if (reward_info.reward_dia > 0 ||
            reward_info.reward_gold > 0 ||
            reward_info.reward_starcard_db_id > 0 ||
            reward_info.reward_item_id > 0 )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plays the chosen character's win or lose voice when the player has bought voices and the
    /// character has a non-empty artist prefix. Otherwise it falls back to the generic game-end
    /// voice. It reads IsWin, so it belongs after SetWindowData.
    /// </summary>
    public void SayWinLose()
    {
        string artistPrefix = GetArtistPrefix();

        if( IsPurchasedArtistVoice() == true &&
            string.IsNullOrEmpty(artistPrefix) == false )
        {
            Singleton.Sound.PlaySound_Character.SystemVoiceType type = this.IsWin ==
                true ? Singleton.Sound.PlaySound_Character.SystemVoiceType.WIN_CHARACTER_VOICE : Singleton.Sound.PlaySound_Character.SystemVoiceType.LOSE_CHARACTER_VOICE;

            PlaySound_Character.Play_SystemVoice(type, artistPrefix);
        }
        else
        {
            Singleton.Sound.PlaySound_Voice.VoiceType type = this.IsWin == true ? Singleton.Sound.PlaySound_Voice.VoiceType.GAME_END_WIN : Singleton.Sound.PlaySound_Voice.VoiceType.GAME_END_LOSE;

            PlaySound_Voice.Play_SystemVoice(type);
        }
    }

    /// <summary>
    /// Returns false when the local player or its user info cannot be found.
    /// </summary>
    private bool IsPurchasedArtistVoice()
    {
        GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();

        if( null != player )
        {
            user_info userInfo = AbstractGlobalInstance<GameManager>.Get().GameStatus.GetUserInfo(player.UserID);

            if (null != userInfo)
                return userInfo.buying_voice;
        }

        return false;
    }

    /// <summary>
    /// Returns an empty string when the player, user info or character data is missing. An empty
    /// prefix sends SayWinLose to the generic voice.
    /// </summary>
    private string GetArtistPrefix() 
    {
        GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();
    
        if( null != player )
        {
            user_info userInfo = AbstractGlobalInstance<GameManager>.Get().GameStatus.GetUserInfo(player.UserID);

            if (null != userInfo)
            {
                GDS_ClientDefine.GDS_Character _character = GameDB.instance.FindCharacter(userInfo.character_id);

                if( null != _character )
                {
                    return _character.ArtistPrefix;
                }
            }
        }

        return string.Empty;
    }
	#endregion

	#region SetWindowButtonsHandler
	public void SetWindowButtonHandler( CallbackEmpty OnClick_Confirm_Handler,
		CallbackEmpty OnClick_ShowResult_Handler,
		CallbackEmpty OnClick_ShowRewardMoney_Handler) {
		OnClickHandler_Confirm = OnClick_Confirm_Handler;
		OnClickHandler_ShowResult = OnClick_ShowResult_Handler;
		OnClickHandler_ShowRewardMoney = OnClick_ShowRewardMoney_Handler;
	}
	#endregion

	#region UI Event Methods
	public void OnBtnClick_Confirm()
	{
		// Runs the handler once and clears it, so repeated clicks or escape presses do nothing
		// until a new handler is set.
		if( OnClickHandler_Confirm != null ) {
			OnClickHandler_Confirm();
			OnClickHandler_Confirm = null;
		}
	}
	
	public void OnBtnClick_ShowResult()
	{
		if( OnClickHandler_ShowResult != null ) {
			OnClickHandler_ShowResult();
			OnClickHandler_ShowResult = null;
		}
	}

	public void OnBtnClick_ShowRewardMoney()
	{
		if( OnClickHandler_ShowRewardMoney != null ) {
			OnClickHandler_ShowRewardMoney();
			OnClickHandler_ShowRewardMoney = null;
		}
	}

    public void OnTouch_ExtraItem()
    {
        
    }
	

    #endregion

    #region Create
    /// <summary>
    /// Instantiates the prefab, keeps the prefab's scale, and parents it with its local values kept
    /// as they are.
    /// </summary>
    public static UI_SubWindow_EndGameResult_Reward CreateSubWindow(Transform parent)
	{
		GameObject goSubWindowPrefab = UIUtility.CreateWindow_Ingame("UISubWindow_EndGameResult_Reward");		
		GameObject goSubWindow = (GameObject)GameObject.Instantiate(goSubWindowPrefab);

		UI_SubWindow_EndGameResult_Reward	subWindow = goSubWindow.GetComponent<UI_SubWindow_EndGameResult_Reward>();

		goSubWindow.transform.localScale = goSubWindowPrefab.transform.localScale;
		goSubWindow.transform.localPosition = Vector3.zero;
		goSubWindow.transform.SetParent(parent, false);
		goSubWindow.SetActive(true);

		return subWindow;
	}
	#endregion
	
	/// <summary>
	/// Step one plays Result_Start and waits until that clip is done. Step two then starts the
	/// looping clip. Both steps are registered under the name StartAni.
	/// </summary>
	private void MakeFlowControl()
	{
        FlowControl.AddStep_WaitAnimDone("StartAni", DoStep_StartAni,_Anim, "Result_Start");
        FlowControl.AddStep_OneShot("StartAni", DoStep_LoopAni);
	}
    #region FlowControl
    private void DoStep_StartAni()
    {
        // The clip is played with Once so it ends, which lets the waiting step finish. The appear
        // sound follows IsWin.
        AnimationUtil.PlayAnimation(_Anim, "Result_Start", WrapMode.Once);

        Singleton.Sound.PlaySound_UI.UISoundType type = this.IsWin == true ? Singleton.Sound.PlaySound_UI.UISoundType.LM_APPEAR_WIN : Singleton.Sound.PlaySound_UI.UISoundType.LM_APPEAR_LOSE;
        Singleton.Sound.PlaySound_UI.Play(type);
    }
    private void DoStep_LoopAni()
    {
        AnimationUtil.PlayAnimation(_Anim, "Result_Loop", WrapMode.Loop);
    }

    #endregion
	#region Setter Classes
	/// <summary>
	/// Both titles are hidden when linked. SetData then shows exactly one of them.
	/// </summary>
	protected class UIDataSetter_WinLose: UIDataSetter
	{
		private GameObject goWin;
		private GameObject goLose;
		
		public override void LinkToGameObject( GameObject goTarget )
		{
			goWin = goTarget.transform.FindChild("Title_State_Win").gameObject;
			goLose = goTarget.transform.FindChild("Title_State_Lose").gameObject;
			goWin.SetActive(false);
			goLose.SetActive(false);
		}
		
		public void SetData( bool IsWin )
		{
			goWin.SetActive( IsWin );
			goLose.SetActive( !IsWin );
		}
	}

	protected class UIDataSetter_PlayerInfo: UIDataSetter
	{
		public void SetData( user_info userInfo, g2c.ntf_game_reward rewardInfo )
		{
			// Returns early, leaving earlier text and sprites in place, if the user, character or
			// country data is missing.
			if ( userInfo == null ) {
				return;
			}

			GDS_ClientDefine.GDS_Character characterData = GameDB.instance.FindCharacter(userInfo.character_id);
			if ( characterData == null ) {
				return;
			}

			GDS_ClientDefine.GDS_Country GDS_country = GameDB.instance.FindCountry(userInfo.mcc_code);
			if ( GDS_country == null ) {
				return;
			}

            // The level comes from exp after the reward, so the text shows the final level at
            // once, before the gauge animation reaches it.
            int lv = GameDB.instance.CalculateAccountLv(userInfo.account_exp + rewardInfo.reward_character_exp);
			string LvStr = string.Format("Lv.{0}",lv);
            Sprite BGImage_Select = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, GetTeamColorSpriteName(userInfo.team_color));
            Sprite TokenFlag_Select = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_FLAGS, GDS_country.FlagImage);
            Sprite HaveCharacterTokenName = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER, characterData.FullbodyImgName);

			Helper_Linker.SetText(CompLinker,"Name_Text",userInfo.name);
			Helper_Linker.SetText(CompLinker,"Lv_Text",LvStr);
			Helper_Linker.SetSprite(CompLinker,"BG",BGImage_Select);
			Helper_Linker.SetSprite(CompLinker,"Flag",TokenFlag_Select);
			Helper_Linker.SetSprite(CompLinker,"Token_Chr",HaveCharacterTokenName);
			
		}

        private string GetTeamColorSpriteName(GDE_TeamColor TC)
        {
            // The team color value is shifted down by one to index the suffix table, so team color
            // 1 takes entry 0.
            string Suffix = GameDefine.SPRITE_NAMES_TAG_TEAMCOLOR.GetByIndex((int)TC - 1);
            return "Ingame_Bg_PlayerList02" + Suffix;
        }
		
		public void OnLevelChanged(int Lv)
		{
			Helper_Linker.SetText(CompLinker,"Lv_Text",string.Format("Lv.{0}",Lv));
		}
	}
	
	protected class UIDataSetter_PlayerExp: UIDataSetter
	{
		private UIComponent_ExpGauge ExpGauge;
		public override void LinkToGameObject( GameObject goTarget )
		{
			ExpGauge = goTarget.GetComponent<UIComponent_ExpGauge>();
		}
		public void SetData( int cur_exp, int add_exp ,float anidelay,int characterid, CallbackInt OnLevelUp)
		{
			List<int> ExpTable = new List<int>();
            GDS_ClientDefine.GDS_Character characterData = GameDB.instance.FindCharacter(characterid);
            GameDB.instance.GetAccountExpTable(ref ExpTable);
			// With no gained exp, the gauge is set without animation and the level-up callback is
			// not passed on.
			if(add_exp > 0)
			{
				ExpGauge.SetExpWithAni(cur_exp,cur_exp+add_exp,ExpTable, OnLevelUp,anidelay);
			}
			else
			{
				ExpGauge.SetExp(cur_exp,ExpTable);
			}
		}
	}
	
	protected class UIDataSetter_ExtraReward: UIDataSetter
	{
		private Transform Holder;
		public override void LinkToGameObject( GameObject goTarget )
		{
            Holder = goTarget.transform.FindChild("Holder");
		}
        /// <summary>
        /// Creates a component for only one reward, taking the first positive value in the order
        /// diamonds, star card, item, gold. The others are ignored. The star card view is not given
        /// the touch handler.
        /// </summary>
        public void SetData(int dia, int starcardID, int starcardStack, int itemID, GDE_ItemGrade itemGrade, int itemCount, long gold, CallbackEmpty TouchHandler)
        {
            if (0 < dia)
            {
                UIComponent_GameStep_ExtraReward_Dia goUI = UIComponent_GameStep_ExtraReward_Dia.CreateComponent(Holder);
                goUI.SetupInfo(dia, TouchHandler);
            }
            else if (0 < starcardID)
            {
                UIComponent_GameStep_ExtraReward_StarCard goUI = UIComponent_GameStep_ExtraReward_StarCard.CreateComponent(Holder);
                goUI.SetData(starcardID, starcardStack);
            }
            else if (0 < itemID)
            {

                UIComponent_GameStep_ExtraReward_Item goUI = UIComponent_GameStep_ExtraReward_Item.CreateComponent(Holder);
                goUI.SetupInfo(itemID, itemGrade, itemCount, TouchHandler);
            }
            else if (0 < gold)
            {

                UIComponent_GameStep_ExtraReward_Gold goUI = UIComponent_GameStep_ExtraReward_Gold.CreateComponent(Holder);
                goUI.SetupInfo(gold, TouchHandler);
            }
        }
	}

	protected class UIDataSetter_Poly: UIDataSetter
	{
		public void SetData( long GainPoly )
		{
            // Zero and positive amounts show with no symbol. Negative amounts show their absolute
            // value with the subtraction symbol. Example: -1200 displays as 1200 with that prefix.
            if (0 <= GainPoly)
            {
                ((UIComponent_MoneyText)Helper_Linker.GetMoneyText(CompLinker, "Gain_Money_Text")).CurrentMoneyFrontSpecialSymbols = UIComponent_MoneyText.MoneyFrontSpecialSymbols.NONE;
                Helper_Linker.SetMoney(CompLinker, "Gain_Money_Text", GainPoly);
            }
            else
            {
                ((UIComponent_MoneyText)Helper_Linker.GetMoneyText(CompLinker, "Gain_Money_Text")).CurrentMoneyFrontSpecialSymbols = UIComponent_MoneyText.MoneyFrontSpecialSymbols.SUBTRACTION;
                Helper_Linker.SetMoney(CompLinker, "Gain_Money_Text", -GainPoly);
            }
		}
	}
	#endregion

}
