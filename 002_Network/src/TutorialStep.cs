using System.Collections.Generic;

using common.logic.game;
using common.protocol.c2g;

/// <summary>
/// One step of an offline tutorial chapter. TutorialManager runs the steps one after another:
/// BeginStep once, UpdateStep every frame until it returns false, then EndStep. While a step
/// runs, the player's answers to the requests it made come to OnNetEvent_PlayerAction. A step
/// that changes the board lasts until the board has played what it sent.
/// </summary>
public abstract class TutorialStep
{
	protected TutorialManager Tutorial
	{
		get { return TutorialManager.Get(); }
	}

	protected bool IsBoardIdle
	{
		get { return !AbstractGlobalInstance<GameManager>.Get().HasPendingOperations; }
	}

	public virtual void BeginStep()
	{
	}

	public virtual bool UpdateStep()
	{
		return !IsBoardIdle;
	}

	public virtual void EndStep()
	{
	}

	public virtual void OnNetEvent_PlayerAction(rep_player_action rep)
	{
	}

	/// <summary>
	/// Moves a player on by a throw; passing or landing on the start square completes a world tour,
	/// which pays the tour bonus.
	/// </summary>
	protected void RollAndMove(long who, int dice1, int dice2)
	{
		Tutorial.GOPT_RollDice(who, dice1, dice2, false, false, 1);
		BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(Tutorial.GameStatus.GetPlayerStatus(who).current_block_id);
		bool tour = false;
		for (int i = 0; i < dice1 + dice2; ++i)
		{
			block = block.NextBlock;
			tour |= block is BlockStartPos;
		}
		Tutorial.GOPT_MovePlayer(WhyMove.ROLLING_DICE, who, block.BlockID, new List<MovePassEvent>());
		if (tour)
		{
			Tutorial.GOPT_IncreaseWorldTourCount(who);
			Tutorial.GOPT_GiveMoney(WhatMoney.INCENTIVE, who, Tutorial.GameStatus.GameInfo.StartMoney / 10);
		}
	}
}

/// <summary>
/// The tutor says a line; the step ends when the player has read it.
/// </summary>
public class TutorialStep_Talk : TutorialStep
{
	readonly string LocalKey;

	public TutorialStep_Talk(string LocalKey)
	{
		this.LocalKey = LocalKey;
	}

	public override void BeginStep()
	{
		Tutorial.ActiveCharacterWindow(true);
		Tutorial.ActiveSpeechBubbleWindow(true);
		Tutorial.TutorSpeechBubble.ShowMessage(LocalKey);
		Tutorial.ActiveTouchPanel(true);
	}

	public override bool UpdateStep()
	{
		return !Tutorial.TutorSpeechBubble.IsRead;
	}

	public override void EndStep()
	{
		Tutorial.ActiveCharacterWindow(false);
		Tutorial.ActiveSpeechBubbleWindow(false);
	}
}

/// <summary>
/// The players are shown and the game is made ready; the step ends when the players' window has
/// played.
/// </summary>
public class TutorialStep_ReadyGame : TutorialStep
{
	public override void BeginStep()
	{
		Tutorial.GameStep_ReadyGame();
		Tutorial.GameStep_ShowPlayerList();
	}

	public override bool UpdateStep()
	{
		return AbstractGlobalInstance<WindowInGameManager>.Get().GetWindow(RenneRa.Window.WindowID.GAMESTEP_READYGAME_SHOW_ALL_PLAYER).IsShown;
	}
}

/// <summary>
/// The order cards: the player draws first, the tutor second, and they play in that order.
/// </summary>
public class TutorialStep_SelectOrder : TutorialStep
{
	bool Answered;

	public override void BeginStep()
	{
		Tutorial.RequestPlayerActionSelectOrder();
	}

	public override void OnNetEvent_PlayerAction(rep_player_action rep)
	{
		Answered = true;
		Tutorial.BroadcastWhoSelectCard(Tutorial.User_ID, 1);
		Tutorial.BroadcastWhoSelectCard(Tutorial.AI_ID, 2);
		Tutorial.BroadcastOrderResult();
	}

	public override bool UpdateStep()
	{
		return !Answered;
	}
}

public class TutorialStep_StartGame : TutorialStep
{
	public override void BeginStep()
	{
		Tutorial.GameStep_StartGame();
	}
}

public class TutorialStep_TurnStart : TutorialStep
{
	readonly bool IsUser;
	readonly int TurnNo;

	public TutorialStep_TurnStart(bool IsUser, int TurnNo)
	{
		this.IsUser = IsUser;
		this.TurnNo = TurnNo;
	}

	public override void BeginStep()
	{
		Tutorial.GOPT_PlayerTurnStart(IsUser ? Tutorial.User_ID : Tutorial.AI_ID, TurnNo);
	}
}

/// <summary>
/// The player throws; whatever the gauge stopped on, the tutorial's dice come up, so the chapter
/// lands where it teaches.
/// </summary>
public class TutorialStep_RollDice : TutorialStep
{
	readonly int Dice1, Dice2;
	bool Answered;

	public TutorialStep_RollDice(int Dice1, int Dice2)
	{
		this.Dice1 = Dice1;
		this.Dice2 = Dice2;
	}

	public override void BeginStep()
	{
		Tutorial.GameStep_ReadyRollingDice();
	}

	public override void OnNetEvent_PlayerAction(rep_player_action rep)
	{
		if (Answered || rep.action_id != (int)PlayerActionID.ROLLING_DICE)
			return;
		Answered = true;
		Tutorial.GameStep_FinishRollingDice();
		RollAndMove(Tutorial.User_ID, Dice1, Dice2);
	}

	public override bool UpdateStep()
	{
		return !Answered || !IsBoardIdle;
	}
}

/// <summary>
/// The tutor's throw and move.
/// </summary>
public class TutorialStep_RollDice_AI : TutorialStep
{
	readonly int Dice1, Dice2;

	public TutorialStep_RollDice_AI(int Dice1, int Dice2)
	{
		this.Dice1 = Dice1;
		this.Dice2 = Dice2;
	}

	public override void BeginStep()
	{
		RollAndMove(Tutorial.AI_ID, Dice1, Dice2);
	}
}

/// <summary>
/// The player hosts a concert on the hall he stands on with one of the star cards in his hand.
/// A cancel asks again: the chapter goes on only with the hall hosted.
/// </summary>
public class TutorialStep_HostConcertHall : TutorialStep
{
	bool Answered;

	public override void BeginStep()
	{
		List<ConcertHallHostParam> infos = new List<ConcertHallHostParam>();
		foreach (long card in Tutorial.GameStatus.GetPlayerStatus(Tutorial.User_ID).hold_star_card)
			infos.Add(new ConcertHallHostParam { StarCardInstID = card, CanBuildGrade = GDE_ConcertHallGrade.SMNATION });
		Tutorial.TUT_DoAction(PlayerActionID.HOST_CONCERTHALL, PlayerActionParam.MakeParam_HOST_CONCERTHALL(infos));
	}

	public override void OnNetEvent_PlayerAction(rep_player_action rep)
	{
		UserSelectionID sel = UserSelectionID.NONE;
		long card = 0;
		GDE_ConcertHallGrade grade = GDE_ConcertHallGrade.None;
		UserSelectionParam.ParseParam_HostConcertHall(rep.user_selection_list, ref sel, ref card, ref grade);
		if (sel != UserSelectionID.YES)
		{
			BeginStep();
			return;
		}

		Answered = true;
		long who = Tutorial.User_ID;
		int block = Tutorial.GameStatus.GetPlayerStatus(who).current_block_id;
		BlockNation hall = (BlockNation)AbstractGlobalInstance<GameMapManager>.Get().GetBlock(block);
		Tutorial.GOPT_TakeMoney(WhatMoney.HOST_CONCERTHALL, who, hall.CalMoney_HostPrice(who, card, grade));
		Tutorial.GOPT_HostConcertHall(who, block, card, grade);
		Tutorial.GOPT_RemoveCard(who, new List<long> { card });
		Tutorial.GOPT_GiveCard(who);
	}

	public override bool UpdateStep()
	{
		return !Answered || !IsBoardIdle;
	}
}

/// <summary>
/// The player builds the resort he stands on, or leaves it.
/// </summary>
public class TutorialStep_BuildResort : TutorialStep
{
	bool Answered;

	public override void BeginStep()
	{
		Tutorial.TUT_DoAction(PlayerActionID.BUILD_RESORT, null);
	}

	public override void OnNetEvent_PlayerAction(rep_player_action rep)
	{
		Answered = true;
		if (UserSelectionParam.ParseParam_UserSelection(rep.user_selection_list) != UserSelectionID.YES)
			return;
		long who = Tutorial.User_ID;
		int block = Tutorial.GameStatus.GetPlayerStatus(who).current_block_id;
		Tutorial.GOPT_TakeMoney(WhatMoney.BUILD_RESORT, who, AbstractGlobalInstance<GameManager>.Get().MoneyCalculator.CalMoney_VC_BuildPrice(block));
		Tutorial.GOPT_BuildResort(who, block);
	}

	public override bool UpdateStep()
	{
		return !Answered || !IsBoardIdle;
	}
}

/// <summary>
/// The player holds the award at one of his concert halls; its admission goes up.
/// </summary>
public class TutorialStep_OpenAward : TutorialStep
{
	bool Answered;

	public override void BeginStep()
	{
		List<BlockBase> halls = new List<BlockBase>();
		AbstractGlobalInstance<GameMapManager>.Get().GetAllUserOwnConcertHalls(Tutorial.User_ID, ref halls);
		List<int> ids = halls.ConvertAll(b => b.BlockID);
		Tutorial.GameStep_ReadySelectBlock(PlayerActionParam.MakeParam_SELECT_SKILL_TARGET_BLOCK(WhySelectBlock.SETPOS_AWARD, SkillActionType.NONE, 0, ids), UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);
	}

	public override void OnNetEvent_PlayerAction(rep_player_action rep)
	{
		long who = 0;
		int block = 0;
		UserSelectionParam.ParseParam_SelectBlock(rep.user_selection_list, ref who, ref block);
		if (block <= 0)
		{
			BeginStep();
			return;
		}
		Answered = true;
		Tutorial.GameStep_FinishSelectBlock();
		Tutorial.GOPT_OpenAwardConcertHall(Tutorial.User_ID, block);
	}

	public override bool UpdateStep()
	{
		return !Answered || !IsBoardIdle;
	}
}

/// <summary>
/// Whoever stands on a hall another player hosts pays its admission to the host.
/// </summary>
public class TutorialStep_PayAdmission : TutorialStep
{
	readonly bool IsUser;

	public TutorialStep_PayAdmission(bool IsUser)
	{
		this.IsUser = IsUser;
	}

	public override void BeginStep()
	{
		long who = IsUser ? Tutorial.User_ID : Tutorial.AI_ID;
		BlockNation hall = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(Tutorial.GameStatus.GetPlayerStatus(who).current_block_id) as BlockNation;
		if (hall != null && hall.HasOwner() && hall.OwnerID != who)
			Tutorial.GOPT_TakeGiveMoney(WhatMoney.ADMISSION_CONCERT, who, hall.OwnerID, hall.CalMoney_Admission());
	}
}

/// <summary>
/// Landing on the tax office pays a share of one's money into the tax bank.
/// </summary>
public class TutorialStep_PayTax : TutorialStep
{
	readonly bool IsUser;

	public TutorialStep_PayTax(bool IsUser)
	{
		this.IsUser = IsUser;
	}

	public override void BeginStep()
	{
		long who = IsUser ? Tutorial.User_ID : Tutorial.AI_ID;
		Tutorial.GOPT_TakeMoney_Tax(who, Tutorial.GameStatus.GetPlayerStatus(who).money / 10);
	}
}

/// <summary>
/// The chapter's game ends with the player's win and his reward.
/// </summary>
public class TutorialStep_EndGame : TutorialStep
{
	public override void BeginStep()
	{
		Tutorial.GOPT_EndGameResult(new List<long> { Tutorial.User_ID });
		Tutorial.GameStep_EndGameReward();
	}
}

/// <summary>
/// The chapter's completion mark; the chapter ends when it has played.
/// </summary>
public class TutorialStep_ChapterComplete : TutorialStep
{
	bool Done;

	public override void BeginStep()
	{
		UIComponent_Tutorial_ChapterComplete complete = UIComponent_Tutorial_ChapterComplete.CreateWindow(Tutorial.TutorialRoot.transform);
		complete.gameObject.SetActive(true);
		complete.SetEventHandler(delegate { Done = true; });
		complete.SetWindowData();
	}

	public override bool UpdateStep()
	{
		return !Done;
	}
}
