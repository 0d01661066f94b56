/*
 * Lets the player pick a target player for a star card or SM card skill. SetWindowData stores the
 * card and the candidate player IDs, lights a glow at each candidate's board position, shows the
 * card back and face, and plays a voice line. Button presses switch a state machine, ticked in
 * Update, between the skill view and the card view. Toggle states move on to their loop states
 * when their one-shot animation ends. A board-position button leads to END, where the candidate at
 * that position is reported once to the handler. InitWindow must run before SetWindowData, since
 * it builds the Linker, face cards and states.
 */
using RenneRa.Window;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using common;
using common.util;
using common.logic.game;

public class UI_Window_PlayerAction_SelectPlayer : UI_Window_PlayerAction
{
	private const int MAX_PLAYER_COUNT = 4;
	private const string ANI_NAME_TOGGLE_SKILL = "SelectPlayer_Toggle_Skill";
	private const string ANI_NAME_SKILL_LOOP = "SelectPlayer_Skill_Loop";
	private const string ANI_NAME_TOGGLE_CARD = "SelectPlayer_Toggle_Card";
	private const string ANI_NAME_CARD_LOOP = "SelectPlayer_Card_Loop";
	private const string ANI_NAME_End = "SelectPlayer_End";

	public Transform FaceCardHolder;
	/// <summary>
	/// Set through SetUserSelectHandler. Cleared after its first call in StateEnd_OnUpdate, so a
	/// selection is reported only once.
	/// </summary>
	protected CallbackLong OnUserSelect_Handler;

	protected UILinker Linker;
	/// <summary>
	/// These instances are replaced in AttachComponent by components created under FaceCardHolder.
	/// </summary>
	protected UIComponent_StarCard StarCard = new UIComponent_StarCard();
	protected UIComponent_SMCard SMCard = new UIComponent_SMCard();

	private Animation SelectPlayerAnim;
	private long ObjectID;
	private WhySelectPlayer WhySelect;
	private SkillActionType SkillType;
	/// <summary>
	/// Holds a copy of the caller's candidate list, filled in SetWindowData.
	/// </summary>
	private List<long> SelectPlayerList = new List<long>();
	/// <summary>
	/// Starts at SYSTEM and is overwritten by OnBtnClick_UserSelect before END is entered.
	/// </summary>
	private GameDefine.BoardPosition BoardPosition = GameDefine.BoardPosition.SYSTEM;
	private FlowController_State<UI_Window_PlayerAction_SelectPlayer.StateID> FlowControl = new FlowController_State<UI_Window_PlayerAction_SelectPlayer.StateID>();

	private void Update()
	{
		// States that have an update callback check their animation here once per frame.
		this.FlowControl.UpdateState();
	}

	protected override void InitWindow()
	{
		
		this.SelectPlayerAnim = base.GetComponent<Animation>();
		this.Linker = base.GetComponent<UILinker>();
		this.Linker.LinkAllComponent();

		// Face cards are created before the states are registered and before the base init runs.
		this.AttachComponent();
		this.MakeFlowControl();
		base.InitWindow();
	}

	public UI_Window_PlayerAction_SelectPlayer() : base(WindowID.PLAYERACTION_SELECT_PLAYER, false)
	{
	}

	public void SetWindowData(WhySelectPlayer whySelect, SkillActionType skillType, long objectID, List<long> playerList)
	{
		this.ObjectID = objectID;
		this.WhySelect = whySelect;
		this.SkillType = skillType;
		// Clearing before AddRange drops candidates left from an earlier use of the window.
		this.SelectPlayerList.Clear();
		this.SelectPlayerList.AddRange(playerList);

		// Goes straight to the looping skill view, without the toggle animation.
		this.FlowControl.ChangeState(UI_Window_PlayerAction_SelectPlayer.StateID.SKILL_LOOP);
		// All four glows are switched off first, so only this call's candidates end up lit.
		this.InActivePlayerGlow();
		this.ActivePlayerGlow();
		this.SetupComponent();
	}

	private void SetupComponent()
	{
		Sprite backSide_SP = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_INGAME, GetBackSideCard_SP());
		Helper_Linker.SetSprite(this.Linker, "BackSideCard_Img", backSide_SP);

		SetupFaceCardComponent();
		SayChooseTarget();
	}

	private void SetupFaceCardComponent()
	{
		// ObjectID is a star card owned by this client's account for STARCARD, or an SM card ID
		// cast to int for SMCARD. For any other skill type, both face components are left as they
		// were.
		if (this.SkillType == SkillActionType.STARCARD)
		{
			this.StarCard.SetOwnedStarCard(AbstractGlobalInstance<GamePlayerManager>.Get().MyAccountID, this.ObjectID);
			this.StarCard.gameObject.SetActive(true);
			this.SMCard.gameObject.SetActive(false);
		}
		else if (this.SkillType == SkillActionType.SMCARD)
		{
			this.SMCard.SetSMCard((int)this.ObjectID, null);
			this.StarCard.gameObject.SetActive(false);
			this.SMCard.gameObject.SetActive(true);
		}
	}

	private void ActivePlayerGlow()
	{
		// Each candidate's board position becomes a tag, and the tag picks a Player_Glow_ object.
		// GetPlayer's result is used without a null check, so every listed ID must belong to a
		// known player.
		int count = this.SelectPlayerList.Count;
		for (int i = 0; i < count; i++)
		{
			GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(this.SelectPlayerList[i]);
			string boardPosTag = GameDefine.GetBoardPosTag(player.BoardPos);
			Helper_Linker.SetActiveLinkedGO(this.Linker, string.Format("Player_Glow_{0}", boardPosTag), true);
		}
	}

	private void InActivePlayerGlow()
	{
		// Walks the fixed names Player_Glow_1P to Player_Glow_4P. For example, i = 0 gives
		// Player_Glow_1P.
		for (int i = 0; i < MAX_PLAYER_COUNT; i++)
		{
			Helper_Linker.SetActiveLinkedGO(this.Linker, string.Format("Player_Glow_{0}P", i + 1), false);
		}
	}

	private string GetBackSideCard_SP()
	{
		// STARCARD always uses one sprite. SMCARD picks a sprite from the card's type in GameDB. A
		// missing card, a type other than CEO, LUCKY or UNLUCKY, MUSICIAN and any other skill type
		// all return string.Empty.
		switch (this.SkillType)
		{
		case SkillActionType.STARCARD:
			return "Ingame_Img_BlackStarCard01";
		case SkillActionType.SMCARD:
		{
			GDS_ClientDefine.GDS_SMCard gDS_SMCard = singleton<GameDB>.instance.FindSMCard((int)this.ObjectID);
			if (gDS_SMCard != null)
			{
				if (gDS_SMCard.CardType == GDE_SMCardType.CEO)
				{
					return "Ingame_Img_CEOCard01";
				}
				if (gDS_SMCard.CardType == GDE_SMCardType.LUCKY)
				{
					return "Ingame_Img_LuckyCard01";
				}
				if (gDS_SMCard.CardType == GDE_SMCardType.UNLUCKY)
				{
					return "Ingame_Img_UnluckyCard01";
				}
			}
			break;
		}
		case SkillActionType.MUSICIAN:
			break;
		default:
			return string.Empty;
		}
		return string.Empty;
	}

	public void SetUserSelectHandler(CallbackLong handler)
	{
		this.OnUserSelect_Handler = handler;
	}

	public void OnBtnClick_UserSelect(int boardPos)
	{
		// The button passes the board position as an int, and it is cast back to the enum.
		// StateEnd_OnUpdate later matches players against it.
		this.BoardPosition = (GameDefine.BoardPosition)boardPos;
		this.FlowControl.ChangeState(UI_Window_PlayerAction_SelectPlayer.StateID.END);
	}

	public void OnBtnClick_BackSideCard()
	{
		this.FlowControl.ChangeState(UI_Window_PlayerAction_SelectPlayer.StateID.TOGGLE_CARD);
		// Switching to the card view hides the target glows, and closing it lights them again.
		this.InActivePlayerGlow();
	}

	public void OnBtnClick_CloseTouchPanel()
	{
		this.FlowControl.ChangeState(UI_Window_PlayerAction_SelectPlayer.StateID.TOGGLE_SKILL);
		this.ActivePlayerGlow();
	}

	private void MakeFlowControl()
	{
		// The last callback argument is null for every state. The loop states have no update
		// callback, so they stay until a button changes the state.
		this.FlowControl.AddState(UI_Window_PlayerAction_SelectPlayer.StateID.TOGGLE_SKILL, new CallbackEmpty(this.StateToggleSkill_OnEnter), new CallbackEmpty(this.StateToggleSkill_OnUpdate), null);
		this.FlowControl.AddState(UI_Window_PlayerAction_SelectPlayer.StateID.SKILL_LOOP, new CallbackEmpty(this.StateSkillLoop_OnEnter), null, null);
		this.FlowControl.AddState(UI_Window_PlayerAction_SelectPlayer.StateID.TOGGLE_CARD, new CallbackEmpty(this.StateToggleCard_OnEnter), new CallbackEmpty(this.StateToggleCard_OnUpdate), null);
		this.FlowControl.AddState(UI_Window_PlayerAction_SelectPlayer.StateID.CARD_LOOP, new CallbackEmpty(this.StateCardLoop_OnEnter), null, null);
		this.FlowControl.AddState(UI_Window_PlayerAction_SelectPlayer.StateID.END, new CallbackEmpty(this.StateEnd_OnEnter), new CallbackEmpty(this.StateEnd_OnUpdate), null);
	}

	private void StateToggleSkill_OnEnter()
	{
		AnimationUtil.PlayAnimation(this.SelectPlayerAnim, "SelectPlayer_Toggle_Skill", WrapMode.Once, 1f);
		// The glows are lit again on entering the skill view.
		this.ActivePlayerGlow();
	}

	private void StateToggleSkill_OnUpdate()
	{
		// This waits until the one-shot toggle animation has finished, then settles into the loop.
		if (!AnimationUtil.IsPlayingAnimation(this.SelectPlayerAnim, "SelectPlayer_Toggle_Skill"))
		{
			this.FlowControl.ChangeState(UI_Window_PlayerAction_SelectPlayer.StateID.SKILL_LOOP);
		}
	}

	private void StateSkillLoop_OnEnter()
	{
		AnimationUtil.PlayAnimation(this.SelectPlayerAnim, "SelectPlayer_Skill_Loop", WrapMode.Loop, 1f);
	}

	private void StateToggleCard_OnEnter()
	{
		AnimationUtil.PlayAnimation(this.SelectPlayerAnim, "SelectPlayer_Toggle_Card", WrapMode.Once, 1f);
	}

	private void StateToggleCard_OnUpdate()
	{
		if (!AnimationUtil.IsPlayingAnimation(this.SelectPlayerAnim, "SelectPlayer_Toggle_Card"))
		{
			this.FlowControl.ChangeState(UI_Window_PlayerAction_SelectPlayer.StateID.CARD_LOOP);
		}
	}

	private void StateCardLoop_OnEnter()
	{
		AnimationUtil.PlayAnimation(this.SelectPlayerAnim, "SelectPlayer_Card_Loop", WrapMode.Loop, 1f);
	}

	private void StateEnd_OnEnter()
	{
		AnimationUtil.PlayAnimation(this.SelectPlayerAnim, "SelectPlayer_End", WrapMode.Once, 1f);
	}

	private void StateEnd_OnUpdate()
	{
		// This runs only after the end animation has finished. It then calls the handler for the
		// first candidate whose BoardPos equals the chosen position, and nulls the handler so
		// later matches and later frames do nothing.
		if (!AnimationUtil.IsPlayingAnimation(this.SelectPlayerAnim, "SelectPlayer_End"))
		{
			int count = this.SelectPlayerList.Count;
			for (int i = 0; i < count; i++)
			{
				GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(this.SelectPlayerList[i]);
				if (player.BoardPos == this.BoardPosition && this.OnUserSelect_Handler != null)
				{
					this.OnUserSelect_Handler(this.SelectPlayerList[i]);
					this.OnUserSelect_Handler = null;
				}
			}
		}
	}

	private void AttachComponent()
	{
		this.StarCard = UIComponent_StarCard.CreateComponent(this.FaceCardHolder);
		this.SMCard = UIComponent_SMCard.CreateComponenet(this.FaceCardHolder);
	}

	private string GetSelectTitle(WhySelectPlayer whySelect, int SkillID)
	{
		switch (whySelect)
		{
		case WhySelectPlayer.STARCARD_1_TARGET:
		case WhySelectPlayer.STARCARD_2_TARGET:
		case WhySelectPlayer.SMCARD_1_TARGET:
		case WhySelectPlayer.SMCARD_2_TARGET:
			// All four target reasons share one localized title, and SkillID plays no part in it.
			// Any other reason gives "<Undefined>".
			return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTTARGET_PLAYER_DESC", new string[0]);
		}
		return "<Undefined>";
	}

	private string GetSelectDescription(WhySelectPlayer whySelect, int SkillID)
	{
		switch (whySelect)
		{
		case WhySelectPlayer.STARCARD_1_TARGET:
		case WhySelectPlayer.STARCARD_2_TARGET:
		case WhySelectPlayer.SMCARD_1_TARGET:
		case WhySelectPlayer.SMCARD_2_TARGET:
			// Only the four target reasons get a skill-specific text, and any other reason gives
			// "<Undefined>".
			return this.GetSkillTargetSelectDescription(whySelect, SkillID);
		}
		return "<Undefined>";
	}

	private string GetSkillTargetSelectDescription(WhySelectPlayer why, int SkillID)
	{
		// The _2_ reasons ask for the second-target text and the _1_ reasons for the first. Any
		// other reason returns string.Empty.
		switch (why)
		{
		case WhySelectPlayer.SMCARD_1_TARGET:
			return this.GetSkillTargetSelectDescription_SMCARD(SkillID, false);
		case WhySelectPlayer.SMCARD_2_TARGET:
			return this.GetSkillTargetSelectDescription_SMCARD(SkillID, true);
		case WhySelectPlayer.STARCARD_1_TARGET:
			return this.GetSkillTargetSelectDescription_STARCARD(SkillID, false);
		case WhySelectPlayer.STARCARD_2_TARGET:
			return this.GetSkillTargetSelectDescription_STARCARD(SkillID, true);
		}
		return string.Empty;
	}

	private string GetSkillTargetSelectDescription_SMCARD(int SkillID, bool IsSecond)
	{
		GDS_ClientDefine.GDS_SMCardSkill gDS_SMCardSkill = singleton<GameDB>.instance.FindSMCardSkill(SkillID);
		if (gDS_SMCardSkill != null)
		{
			if (IsSecond)
			{
				// The key is built from the upper-cased skill name. For example, a skill named
				// "Swap" with IsSecond true gives ACTION_SELECTTARGET2_SWAP. A skill missing from
				// GameDB returns string.Empty.
				return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTTARGET2_" + gDS_SMCardSkill.Name.ToUpper(), new string[0]);
			}
			return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTTARGET1_" + gDS_SMCardSkill.Name.ToUpper(), new string[0]);
		}
		return string.Empty;
	}

	private string GetSkillTargetSelectDescription_STARCARD(int SkillID, bool IsSecond)
	{
		GDS_ClientDefine.GDS_StarCardSkill gDS_StarCardSkill = singleton<GameDB>.instance.FindStarCardSkill_Main(SkillID);
		if (gDS_StarCardSkill != null)
		{
			if (IsSecond)
			{
				// Same key scheme as the SM card version, but the skill comes from
				// FindStarCardSkill_Main.
				return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTTARGET2_" + gDS_StarCardSkill.Name.ToUpper(), new string[0]);
			}
			return Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("ACTION_SELECTTARGET1_" + gDS_StarCardSkill.Name.ToUpper(), new string[0]);
		}
		return string.Empty;
	}

	private void SayChooseTarget()
	{
		PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_SKILL_CHOOSE_TARGET);
	}

	/// <summary>
	/// MakeFlowControl registers every state except NONE.
	/// </summary>
	private enum StateID
	{
		NONE,
		TOGGLE_SKILL,
		SKILL_LOOP,
		TOGGLE_CARD,
		CARD_LOOP,
		END
	}
}
