using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using RenneRa.Window;
using Singleton.Data;
using Singleton.Component;
using common.dto.game;
using common.logic.game;
using common.protocol;
using common.protocol.g2c;
using rep_player_action = common.protocol.c2g.rep_player_action;

/// <summary>
/// Runs one game on the client: it takes the game server's messages (or the tutorial's, which
/// stands in for the server), keeps the board's status, plays the game operations one after
/// another, opens the window each request for a player action asks for and sends the player's
/// answer back.
/// </summary>
public class GameManager : AbstractGlobalInstance<GameManager>
{
	// Seconds a piece takes for one square.
	const float MOVE_STEP_TIME = 0.1f;
	// Pongs stop for this long: the connection is counted lost.
	const float PINGPONG_TIMEOUT = 30f;

	public ClientGameStatus GameStatus { get; private set; }
	public ClientMoneyCalculator MoneyCalculator { get; private set; }
	public bool IsGameStarted { get; private set; }
	List<long> WinnerList = new List<long>();

	Queue<game_operation> Operations = new Queue<game_operation>();
	/// <summary>
	/// While this is set, the queue waits. It is set by the move coroutine and by animated
	/// operations, and cleared when they end.
	/// </summary>
	bool IsPlayingOperation;
	float WaitUntil;
	float FastForwardUntil;
	/// <summary>
	/// -1 means no pong has arrived yet.
	/// </summary>
	float LastPongTime = -1f;
	long ServerTimeOffsetTicks;

	ntf_game_reward PendingReward;
	PlayerActionID RequestedAction = PlayerActionID.NONE;
	UI_Window_PlayerAction ActionWindow;

	// Operations whose window reports the end of its animation; the next one waits for it.
	static readonly HashSet<GameOperationID> AnimatedOperations = new HashSet<GameOperationID>
	{
		GameOperationID.GET_STARTCARD, GameOperationID.ROLLING_DICE,
		GameOperationID.GIVE_MONEY, GameOperationID.TAKE_MONEY, GameOperationID.TAKEGIVE_MONEY,
		GameOperationID.HOST_CONCERTHALL, GameOperationID.TAKEOVER_CONCERTHALL, GameOperationID.TRANSFER_CONCERTHALL,
		GameOperationID.TRANSFER_RESORT, GameOperationID.EXCHANGE_CONCERTHALL, GameOperationID.MOVE_CONCERTHALL,
		GameOperationID.GET_SMCARD, GameOperationID.USE_SMCARD,
		GameOperationID.OPEN_TAX_FREE_CHANCE, GameOperationID.CLOSE_TAX_FREE_CHANCE, GameOperationID.USE_ACTIVE_SKILL,
	};

	public static void CreateInstance()
	{
		// A second call does nothing, so only one manager exists.
		if (Get() == null)
		{
			new GameObject("__MANAGER_GAME").AddComponent<GameManager>();
		}
	}

	void Awake()
	{
		MoneyCalculator = new ClientMoneyCalculator();
	}

	bool IsTutorial
	{
		get { return SingletonData<SceneSharedData>.Instance.IsTutorial; }
	}

	public long MyID
	{
		get { return IsTutorial ? TutorialManager.Get().User_ID : SingletonData<SceneSharedData>.Instance.MyID; }
	}

	public DateTime CurrentServerTime
	{
		// Local UTC plus the offset taken at game start. Example: if the start time is 5000 ticks
		// ahead of the local clock, every reading adds 5000 ticks.
		get { return new DateTime(DateTime.UtcNow.Ticks + ServerTimeOffsetTicks, DateTimeKind.Utc); }
	}

	public bool HasPendingOperations
	{
		get { return IsPlayingOperation || Operations.Count > 0; }
	}

	#region Game steps
	public void OnNetEvent_LoadingWait(ntf_loading_wait msg)
	{
		common.log.info("GameManager: waiting for the other players to load");
	}

	public void OnNetEvent_ReadyGame(ntf_ready_game msg)
	{
		MakeGameStatus(msg.map_index, msg.is_team_game, msg.all_users);
		GameController.isReadyAllPlayers = true;
		AbstractGlobalInstance<GameUI>.Get().ShowGameStepWindow_ReadyGame_ShowAllPlayer_SetData(msg);
	}

	void MakeGameStatus(int GameInfoID, bool IsTeamGame, List<user_info> users)
	{
		GameStatus = new ClientGameStatus();
		GameStatus.GameInfo = common.util.singleton<common.GameDB>.instance.FindGameInfo(GameInfoID);
		GameStatus.IsTeamGame = IsTeamGame;
		GameStatus.AllUsers.AddRange(users);
		AbstractGlobalInstance<GamePlayerManager>.Get().CreateAllPlayers(MyID, users);
	}

	public void OnNetEvent_ShowAllPlayer(ntf_show_all_player msg)
	{
		AbstractGlobalInstance<GameUI>.Get().ShowGameStepWindow_ReadyGame_ShowAllPlayer_Show();
	}

	public void OnNetEvent_TurnOrderSelect(ntf_select_player_turn_order msg)
	{
		common.log.info("GameManager: {0} drew order card {1}", msg.user, msg.card_no);
	}

	public void OnNetEvent_TurnOrderResult(ntf_select_player_turn_order_result msg)
	{
		// The seats follow the drawn order, so the first to play sits at 1P.
		AbstractGlobalInstance<GamePlayerManager>.Get().SetTurnOrder(msg.user_order);
		// Ids missing from AllUsers become null. In that case the old order is kept rather than a
		// list with holes.
		List<user_info> ordered = msg.user_order.ConvertAll(id => GameStatus.GetUserInfo(id));
		if (!ordered.Contains(null))
		{
			GameStatus.AllUsers.Clear();
			GameStatus.AllUsers.AddRange(ordered);
		}
	}

	public void OnNetEvent_StartGame(ntf_start_game msg)
	{
		// The offset is taken when the message arrives, so the network delay is counted in it.
		ServerTimeOffsetTicks = msg.game_start_time_utc - DateTime.UtcNow.Ticks;
		GameStatus.In_FromNetData(msg.game_status);
		StartGame(false);
	}

	public void StartGameForReEnter(rep_reenter_stage msg)
	{
		// The full status in the message replaces whatever was queued. The busy flag is cleared so
		// the queue does not wait on an animation from before.
		Operations.Clear();
		IsPlayingOperation = false;
		// The board is built from this message only if no game was set up in this session.
		if (GameStatus == null)
			MakeGameStatus(msg.map_index, msg.is_team_game, msg.all_users);
		GameStatus.In_FromNetData(msg.game_status);
		StartGame(true);
	}

	void StartGame(bool IsReEnter)
	{
		// A second start in the same session, such as a re-enter, restarts the map and UI instead
		// of initialising them.
		bool restart = IsGameStarted;
		IsGameStarted = true;
		WindowInGameManager.Get().HideWindowInGame(WindowID.GAMESTEP_READYGAME_SHOW_ALL_PLAYER, false);

		foreach (GamePlayer player in AbstractGlobalInstance<GamePlayerManager>.Get().GetAllPlayers())
			PlacePlayer(player, player.current_block_id);

		if (restart)
		{
			AbstractGlobalInstance<GameMapManager>.Get().OnReStartGame();
			AbstractGlobalInstance<GameUI>.Get().RestartAllGameUI();
		}
		else
		{
			AbstractGlobalInstance<GameMapManager>.Get().OnStartGame();
			AbstractGlobalInstance<GameUI>.Get().InitializeGameUI();
		}
		AbstractGlobalInstance<GameMapManager>.Get().SetTouchEnable();
	}

	// The reward is shown once the board has played the game's last operations.
	public void OnNetEvent_GameReward(ntf_game_reward msg)
	{
		PendingReward = msg;
	}

	void ShowGameReward(ntf_game_reward msg)
	{
		IsGameStarted = false;
		CloseActionWindow();
		// A reward that names no winners (the tutorial's) takes those of the game's end.
		if (msg.WinnerList.Count == 0)
			msg.WinnerList.AddRange(WinnerList);
		// Whatever the reward leaves out of a winner's line is read off the board.
		for (int i = msg.MoneyList.Count; i < msg.WinnerList.Count; ++i)
			msg.MoneyList.Add(GameStatus.GetPlayerStatus(msg.WinnerList[i]).money_total);
		for (int i = msg.ConcertList.Count; i < msg.WinnerList.Count; ++i)
		{
			long who = msg.WinnerList[i];
			int halls = 0;
			foreach (game_status_block block in GameStatus.AllBlocks.Values)
				if (block.owner_user_id == who && block.current_grade != GDE_ConcertHallGrade.None)
					++halls;
			msg.ConcertList.Add(halls);
		}
		AbstractGlobalInstance<GameUI>.Get().GameStepWindow_EndGameRewardSet(msg);
		AbstractGlobalInstance<GameUI>.Get().GameStepWindow_ShowEndGameResult();
	}

	/// <summary>
	/// Leaves the game for the lobby: the game connection is closed first so no message of this
	/// game reaches the lobby.
	/// </summary>
	public void GoToLobby()
	{
		IsGameStarted = false;
		if (!IsTutorial)
		{
			SingletonComponent<NetProcessorManager>.Instance.EndNetProcess();
			// Left open, the next match's connect would find it and fail once.
			SingletonComponent<Network.Game.GameHandler>.Instance.close();
		}
		// Reset only after the branch above, which reads it.
		SingletonData<SceneSharedData>.Instance.IsTutorial = false;
		SingletonComponent<LoadTaskMgr>.Instance.MakeTask_InitLobby();
	}
	#endregion

	#region Player actions
	public void OnNetEvent_PlayerAction_Request(req_player_action msg)
	{
		// A new request closes whatever window the previous one left open.
		CloseActionWindow();
		RequestedAction = (PlayerActionID)msg.action_id;
		List<long> p = msg.user_choice_list;
		GameMapManager map = AbstractGlobalInstance<GameMapManager>.Get();

		switch (RequestedAction)
		{
			case PlayerActionID.PLAYORDER_CARD_SELECT:
			{
				long tick = 0;
				List<long> users = new List<long>();
				PlayerActionParam.ParseParam_PLAYORDER_CARD_SELECT(p, ref tick, ref users);
				// The order cards are dealt face down; the player takes the one of his seat.
				SendPlayerAction(UserSelectionParam.MakeParam_SelectOrderCard(MyID, users.IndexOf(MyID) + 1));
				break;
			}
			case PlayerActionID.ROLLING_DICE:
			{
				List<int> skillBlocks = new List<int>();
				List<BlockWarningInfo> warnings = new List<BlockWarningInfo>();
				// The tutorial's plain throw comes with no list at all.
				if (p.Count > 0)
					PlayerActionParam.ParseParam_ROLLING_DICE(p, ref skillBlocks, ref warnings);
				if (warnings.Count > 0)
					map.ShowBlockWarningEffects(warnings);
				if (skillBlocks.Count > 0)
					AbstractGlobalInstance<GameUI>.Get().ShowHUD_ActiveSkillInfo(skillBlocks);
				UI_Window_PlayerAction_RollDice win = (UI_Window_PlayerAction_RollDice)OpenAction(WindowID.PLAYERACTION_ROLL_DICE);
				// The warnings and skill HUD are hidden before the throw is sent.
				win.SetWindowData(skillBlocks, delegate(int diceNo, int skillBlockID)
				{
					map.HideBlockWarningEffects();
					AbstractGlobalInstance<GameUI>.Get().HideHUD_ActiveSkillInfo();
					SendPlayerAction(UserSelectionParam.MakeParam_DiceResult(diceNo, skillBlockID));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.ROLLING_DICE_TAX:
			{
				// The tax-free chance is a plain throw; the stage shows the number it needs.
				SendPlayerAction(UserSelectionParam.MakeParam_DiceResult_Tax(UnityEngine.Random.Range(2, 13)));
				break;
			}
			case PlayerActionID.HOST_CONCERTHALL:
			{
				List<ConcertHallHostParam> infos = new List<ConcertHallHostParam>();
				PlayerActionParam.ParseParam_HOST_CONCERTHALL(p, ref infos);
				UI_Window_PlayerAction_Host_ConcertHall win = (UI_Window_PlayerAction_Host_ConcertHall)OpenAction(WindowID.PLAYERACTION_HOST_CONCERTHALL);
				win.SetWindowData(MyBlock() as BlockNation, infos);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel, long card, GDE_ConcertHallGrade grade)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_HostConcertHall(sel, card, grade));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.UPGRADE_CONCERTHALL:
			{
				WhyCantBuild concert = WhyCantBuild.NONE, dome = WhyCantBuild.NONE;
				PlayerActionParam.ParseParam_UPGRADE_CONCERTHALL(p, ref concert, ref dome);
				UI_Window_PlayerAction_Upgrade_ConcertHall win = (UI_Window_PlayerAction_Upgrade_ConcertHall)OpenAction(WindowID.PLAYERACTION_UPGRADE_CONCERTHALL);
				win.SetWindowdata(MyBlock() as BlockNation, concert, dome);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel, GDE_ConcertHallGrade grade)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_UpgradeConcertHall(sel, grade));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.TAKEOVER_CONCERTHALL:
			{
				List<ConcertHallHostParam> infos = new List<ConcertHallHostParam>();
				PlayerActionParam.ParseParam_TAKEOVER_CONCERTHALL(p, ref infos);
				UI_Window_PlayerAction_TakeOver_ConcertHall win = (UI_Window_PlayerAction_TakeOver_ConcertHall)OpenAction(WindowID.PLAYERACTION_TAKEOVER_CONCERTHALL);
				win.SetWindowData(MyBlock() as BlockNation, infos);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel, long card, GDE_ConcertHallGrade grade)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_TakeOverConcertHall(sel, card, grade));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.REVIVE_CONCERTHALL:
			{
				long owner = 0, card = 0;
				GDE_ConcertHallGrade grade = GDE_ConcertHallGrade.None;
				PlayerActionParam.ParseParam_REVIVE_CONCERTHALL(p, ref owner, ref card, ref grade);
				UI_Window_PlayerAction_Revive_ConcertHall win = (UI_Window_PlayerAction_Revive_ConcertHall)OpenAction(WindowID.PLAYERACTION_REVIVE_CONCERTHALL);
				win.SetWindowData(MyBlock() as BlockNation, owner, card, grade);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_ReviveConcertHall(sel));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.BUILD_RESORT:
			{
				UI_Window_PlayerAction_BuildResort win = (UI_Window_PlayerAction_BuildResort)OpenAction(WindowID.PLAYERACTION_BUILD_RESORT);
				win.SetWindowData(MyBlock() as BlockVacationSpot);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_UserSelection(sel));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.AIRPLANE_DESTINATION_SELECT:
			case PlayerActionID.UPGRADE_CONCERT_HALL_SELECT:
			case PlayerActionID.OPEN_AWARD_CONCERTHALL_SELECT:
			case PlayerActionID.SELECT_SKILL_TARGET_BLOCK:
				// These four requests share the block-select window and its parser.
				OpenSelectBlock(p);
				break;
			case PlayerActionID.SELECT_SKILL_TARGET_PLAYER:
			{
				WhySelectPlayer why = WhySelectPlayer.NONE;
				SkillActionType type = SkillActionType.NONE;
				long obj = 0;
				List<long> players = new List<long>();
				PlayerActionParam.ParseParam_SELECT_SKILL_TARGET_PLAYER(p, ref why, ref type, ref obj, ref players);
				UI_Window_PlayerAction_SelectPlayer win = (UI_Window_PlayerAction_SelectPlayer)OpenAction(WindowID.PLAYERACTION_SELECT_PLAYER);
				win.SetWindowData(why, type, obj, players);
				win.SetUserSelectHandler(delegate(long selected)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_SelectPlayer(MyID, selected));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.USE_SMCARD_YESNO:
			{
				int card = 0;
				PlayerActionParam.ParseParam_USE_SMCARD_YESNO(p, ref card);
				UI_Window_PlayerAction_UseSMCard win = (UI_Window_PlayerAction_UseSMCard)OpenAction(WindowID.PLAYERACTION_USE_SMCARD);
				win.SetWindowData(card);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_UserSelection(sel));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.DISCARD_SMCARD_SELECT:
			{
				int hold = 0, card = 0;
				PlayerActionParam.ParseParam_DISCARD_SMCARD_SELECT(p, ref hold, ref card);
				UI_Window_PlayerAction_DiscardSMCard win = (UI_Window_PlayerAction_DiscardSMCard)OpenAction(WindowID.PLAYERACTION_DISCARD_SMCARD);
				win.SetWindowData(hold, card);
				win.SetUserChoiceHandler(delegate(int discard)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_DiscardSMCard(discard));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.ESCAPE_WAY_SELECT:
			{
				UI_Window_PlayerAction_SelectEscapeWay win = (UI_Window_PlayerAction_SelectEscapeWay)OpenAction(WindowID.PLAYERACTION_SELECT_ESCAPE_WAY);
				win.SetUserChoiceHandler(delegate(UserSelectionID sel)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_UserSelection(sel));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.MINIGAME_SELECT:
			{
				UI_Window_PlayerAction_SelectMiniGame win = (UI_Window_PlayerAction_SelectMiniGame)OpenAction(WindowID.PLAYERACTION_SELECT_MINIGAME);
				win.SetUserChoiceHandler(delegate(MiniGame_RockPaperScissor hand)
				{
					SendPlayerAction(UserSelectionParam.MakeParam_MiniGame(MyID, hand));
				});
				win.StartAction();
				break;
			}
			case PlayerActionID.PAYMENT_METHOD_SELECT:
			{
				// Short of money: the squares the server picked are sold when selling is allowed,
				// else the player goes bankrupt.
				SelectPaymentMethodParam pay = new SelectPaymentMethodParam();
				PlayerActionParam.ParseParam_PAYMENT_METHOD_SELECT(p, ref pay);
				// No window opens here; the choice is made from what the server sent.
				if (pay.CanSellBlocks)
					SendPlayerAction(UserSelectionParam.MakeParam_PaymentMethodSelect(UserSelectionID.PAYMENT_METHOD_DISPOSAL, pay.AutoSelectedBlocks));
				else
					SendPlayerAction(UserSelectionParam.MakeParam_PaymentMethodSelect(UserSelectionID.PAYMENT_METHOD_BANKRUPTCY, new List<int>()));
				break;
			}
			default:
				// No window opens and no answer is sent. RequestedAction stays set.
				common.log.error("GameManager: no window for player action {0}", RequestedAction);
				break;
		}
	}

	BlockBase MyBlock()
	{
		return AbstractGlobalInstance<GamePlayerManager>.Get().GetMe().GetCurrentBlock();
	}

	void OpenSelectBlock(List<long> p)
	{
		WhySelectBlock why = WhySelectBlock.NONE;
		SkillActionType type = SkillActionType.NONE;
		long obj = 0;
		List<int> blocks = new List<int>();
		PlayerActionParam.ParseParam_SELECT_SKILL_TARGET_BLOCK(p, ref why, ref type, ref obj, ref blocks);

		GameMapManager map = AbstractGlobalInstance<GameMapManager>.Get();
		UI_Window_PlayerAction_SelectBlock win = (UI_Window_PlayerAction_SelectBlock)OpenAction(WindowID.PLAYERACTION_SELECT_BLOCK);
		win.SetWindowData(why, type, obj);
		map.SetSelectableBlocks(blocks);
		CallbackInt onSelect = delegate(int blockID)
		{
			// Touches are unhooked before sending, so a later touch cannot send a second choice.
			map.ClearBlockTouchedHandler(null);
			SendPlayerAction(UserSelectionParam.MakeParam_SelectBlock(MyID, blockID));
		};
		win.SetBlockSelectHandler(onSelect);
		// A touch on a square the player may not pick is ignored.
		map.SetBlockTochedHandler(delegate(int blockID)
		{
			// Only squares from this request's list reach the window.
			if (blocks.Contains(blockID))
				win.OnBlockTouched(blockID);
		});
		win.StartAction();
	}

	UI_Window_PlayerAction OpenAction(WindowID WndID)
	{
		ActionWindow = (UI_Window_PlayerAction)WindowInGameManager.Get().GetWindow(WndID);
		return ActionWindow;
	}

	void CloseActionWindow()
	{
		if (ActionWindow != null && ActionWindow.IsShown)
			ActionWindow.EndAction();
		ActionWindow = null;
	}

	/// <summary>
	/// The player's answer to the request being shown. A second answer to the same request (a
	/// button pressed twice) is not sent.
	/// </summary>
	public void SendPlayerAction(List<long> Params)
	{
		// RequestedAction is reset before the send. A second press then returns here, and a
		// request the server dropped is not answered.
		if (RequestedAction == PlayerActionID.NONE)
			return;
		rep_player_action rep = new rep_player_action();
		rep.action_id = (int)RequestedAction;
		rep.user_selection_list.AddRange(Params);
		RequestedAction = PlayerActionID.NONE;
		CloseActionWindow();

		// In the tutorial the answer goes to the TutorialManager, not to the network.
		if (IsTutorial)
			TutorialManager.Get().SendToServer(rep.msg_id, rep);
		else
			Network.Game.GameHandler.Instance.try_send(rep.msg_id, rep);
	}

	public void OnNetEvent_PlayerAction_Result(rep_player_action_result msg)
	{
		if (msg.result != (ushort)common.net.msg.game.result_code.succeed)
			common.log.error("GameManager: the player action was refused, result {0}", msg.result);
	}

	public void OnNetEvent_PlayerAction_OtherPlayer(ntf_player_action msg)
	{
		if (msg.user_id != MyID)
			AbstractGlobalInstance<GameUI>.Get().ShowHUD_PlayerBubbleMsg(msg.user_id, (PlayerActionID)msg.action_id);
	}

	public void OnNetEvent_PlayerAction_Result_OtherPlayer(ntf_player_action_result msg)
	{
		AbstractGlobalInstance<GameUI>.Get().HideHUD_PlayerBubbleMsg();
	}

	public void OnNetEvent_AutoPlay(ntf_auto_play msg)
	{
		user_info user = GameStatus.GetUserInfo(msg.user_id);
		if (user != null)
			user.is_auto_play = msg.is_auto_play;
		// The server answers for a player on auto play, so his open request is dropped.
		if (msg.user_id == MyID && msg.is_auto_play)
		{
			// Dropping the request also stops a late button press from sending.
			RequestedAction = PlayerActionID.NONE;
			CloseActionWindow();
		}
	}

	public void OnNetEvent_Emoticon(ntf_emoticon msg)
	{
		AbstractGlobalInstance<GameUI>.Get().ShowHUD_PlayerBubbleMsg(msg.user_id, SingletonData<Localization>.Instance.GetLocalizeStr("EMOTICON_" + msg.emoticon_id));
	}
	#endregion

	#region Game operations
	public void OnNetEvent_GameOperation(ntf_game_operation msg)
	{
		// Operations are only queued here; Update plays them in order.
		Operations.Enqueue(msg.game_operation);
	}

	void Update()
	{
		// Several instant operations can play in one frame. The loop stops when one starts an
		// animation or a FORCE_SYNC sets a wait.
		while (!IsPlayingOperation && Time.time >= WaitUntil && Operations.Count > 0)
			PlayOperation(Operations.Dequeue());
		// The reward waits until the queue is empty and no animation is running.
		if (PendingReward != null && !HasPendingOperations)
		{
			ntf_game_reward reward = PendingReward;
			PendingReward = null;
			ShowGameReward(reward);
		}
	}

	void PlayOperation(game_operation op)
	{
		GameOperationID id = (GameOperationID)op.id;
		List<long> p = op.param_list;
		GameUI ui = AbstractGlobalInstance<GameUI>.Get();
		GameMapManager map = AbstractGlobalInstance<GameMapManager>.Get();
		bool fast = Time.time < FastForwardUntil;

		// Where a piece was before its move, for the move's animation.
		long mover = (id == GameOperationID.MOVEPLAYER && p.Count > 1) ? p[1] : 0;
		int from = (mover != 0 && GetPlayer(mover) != null) ? GetPlayer(mover).current_block_id : 0;
		// Balances are taken before the change so each player's money display can go from the old
		// value to the new one.
		Dictionary<long, long> moneyBefore = MoneyOfAll();

		// The board is updated before any animation, so windows read the new state.
		GameStatus.ApplyGameOperation(id, p);
		NotifyMoneyChanges(moneyBefore);

		long who = 0;
		switch (id)
		{
			case GameOperationID.PLAYER_TURN_START:
			{
				int turnNo = 0;
				GameOperationParam.ParseParam_PLAYER_TURN_START(p, ref who, ref turnNo);
				OnTurnPlayerChanged(who);
				// The turn-start animation plays only for this player's own turn.
				if (who == MyID && !fast)
					ui.PlayGameOperationAni(id, p, null);
				return;
			}
			case GameOperationID.ENDGAME_WARNING_RESORT:
			case GameOperationID.ENDGAME_WARNING_DOME_6:
			case GameOperationID.ENDGAME_WARNING_MONOPOLY_3:
				if (!fast)
					ui.PlayGameOperationAni(id, p, null);
				return;
			case GameOperationID.SYSTEM_MSG:
			{
				SystemMessageID msgID = SystemMessageID.NONE;
				GameOperationParam.ParseParam_SYSTEM_MSG(p, ref who, ref msgID);
				ui.DisplaySystemMessage(msgID);
				return;
			}
			case GameOperationID.ROLLING_DICE:
			{
				int d1 = 0, d2 = 0, count = 0;
				bool control = false, taxFree = false;
				GameOperationParam.ParseParam_ROLLING_DICE(p, ref who, ref d1, ref d2, ref control, ref taxFree, ref count);
				if (GetPlayer(who) != null && GetPlayer(who).Dice != null)
					GetPlayer(who).Dice.Roll_Double(d1, d2);
				// Falls through to the animated-operation wait below, so the next operation waits
				// for the roll.
				break;
			}
			case GameOperationID.MOVEPLAYER:
				// While fast-forwarding, the piece is set down without walking.
				if (GetPlayer(mover) != null && !fast)
				{
					IsPlayingOperation = true;
					StartCoroutine(MovePlayer(GetPlayer(mover), from, GetPlayer(mover).current_block_id));
				}
				else if (GetPlayer(mover) != null)
					PlacePlayer(GetPlayer(mover), GetPlayer(mover).current_block_id);
				return;
			case GameOperationID.MOVEPLAYER_DIRECT:
			case GameOperationID.MOVEPLAYER_IMMEDIATELY:
			case GameOperationID.TELEPORT_PLAYER_SKILL:
			case GameOperationID.TELEPORT_PLAYER_SKILL_KNOCKBACK:
				// MOVEPLAYER_DIRECT has its reason first, so the player is at index 1. The others
				// start with the player.
				who = p[id == GameOperationID.MOVEPLAYER_DIRECT ? 1 : 0];
				if (GetPlayer(who) != null)
					PlacePlayer(GetPlayer(who), GetPlayer(who).current_block_id);
				return;
			case GameOperationID.OPEN_AWARD:
				// Index 1 is the square the award opens on.
				AwardMark.Create(map.GetBlock((int)p[1]));
				break;
			case GameOperationID.OPEN_START_MINIGAME:
				map.OpenCenterStage(id, p);
				// The parameters are attacker, defender and money, in that order.
				ui.MiniGame_OpenStart(p[0], p[1], p[2]);
				return;
			case GameOperationID.GAME_INFO_MINIGAME:
			{
				long attacker = 0;
				List<long> defensers = new List<long>();
				GameOperationParam.ParseParam_GAME_INFO_MINIGAME(p, ref attacker, ref defensers);
				ui.MiniGame_GameInfo(attacker, defensers);
				return;
			}
			case GameOperationID.NEXT_START_MINIGAME:
				ui.MiniGame_NextGame(p[0], p[1], p[2]);
				return;
			case GameOperationID.END_MINIGAME:
				ui.MiniGame_Result((MiniGame_RockPaperScissor)p[0], (MiniGame_RockPaperScissor)p[1]);
				return;
			case GameOperationID.CLOSE_MINGAME:
				ui.MiniGame_Close();
				map.CloseCenterStage();
				return;
			case GameOperationID.OPEN_TAX_FREE_CHANCE:
				map.OpenCenterStage(id, p);
				break;
			case GameOperationID.CLOSE_TAX_FREE_CHANCE:
				map.CloseCenterStage();
				break;
			case GameOperationID.ENDGAME_RESULT:
			{
				List<long> money = new List<long>();
				List<int> halls = new List<int>();
				List<long> winners = new List<long>();
				GameOperationParam.ParseParam_ENDGAME_RESULT(p, ref winners, ref money, ref halls);
				WinnerList = winners;
				return;
			}
			case GameOperationID.NEXT_TURN_START:
				// The turn ends; when the game does too, the winners come first: [count, winners...].
				if (p.Count > 0 && p.Count >= 1 + p[0])
					WinnerList = p.GetRange(1, (int)p[0]);
				return;
			case GameOperationID.FORCE_SYNC:
			{
				float wait = 0f;
				GameOperationParam.ParseParam_FORCE_SYNC(p, ref wait);
				// While fast-forwarding, the server's wait is skipped.
				if (!fast)
					WaitUntil = Time.time + wait;
				return;
			}
		}

		// Only cases that break, not return, reach this point.
		if (AnimatedOperations.Contains(id) && !fast)
		{
			IsPlayingOperation = true;
			// A window that cannot play (its prefab's parts missing) must not hold the game up.
			try
			{
				ui.PlayGameOperationAni(id, p, OnOperationAniDone);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				// Cleared here because the done callback will not come after a throw.
				IsPlayingOperation = false;
			}
		}
	}

	void OnOperationAniDone()
	{
		IsPlayingOperation = false;
	}

	IEnumerator MovePlayer(GamePlayer player, int from, int to)
	{
		GameMapManager map = AbstractGlobalInstance<GameMapManager>.Get();
		BlockBase block = map.GetBlock(from);
		map.OnPlayerLeaveBlock(from, player.UserID);
		player.SetMovingPlayer(true);
		player.ChangeSortingLayerForMoving();
		map.ShowBlockCursor(to);
		// The piece walks NextBlock one square per MOVE_STEP_TIME. Five squares take 0.5 s. A
		// start that names no square skips the walk.
		while (block != null && block.BlockID != to)
		{
			block = block.NextBlock;
			player.ControlDepthForMoving(block.BlockID);
			player.Move(block.GetPlayerPos(player.BoardPos));
			yield return new WaitForSeconds(MOVE_STEP_TIME);
		}
		map.HideBlockCursor();
		player.SetMovingPlayer(false);
		map.OnPlayerArriveBlock(to, player.UserID);
		// The queue moves on only once the piece has arrived.
		IsPlayingOperation = false;
	}

	void PlacePlayer(GamePlayer player, int BlockID)
	{
		BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID);
		if (block != null)
			player.Move(block.GetPlayerPos(player.BoardPos));
	}

	void OnTurnPlayerChanged(long TurnPlayerID)
	{
		List<user_info> users = GameStatus.AllUsers;
		int turn = users.FindIndex(u => u.account_uid == TurnPlayerID);
		for (int i = 0; i < users.Count; ++i)
		{
			GamePlayer player = GetPlayer(users[i].account_uid);
			if (player != null)
				player.OnTurnPlayerChanged((i - turn + users.Count) % users.Count);
		}
		AbstractGlobalInstance<GameUI>.Get().OnTurnPlayerChanged(TurnPlayerID);
	}

	Dictionary<long, long> MoneyOfAll()
	{
		Dictionary<long, long> money = new Dictionary<long, long>();
		foreach (game_status_player player in GameStatus.AllPlayers.Values)
			money[player.user_id] = player.money;
		return money;
	}

	void NotifyMoneyChanges(Dictionary<long, long> before)
	{
		foreach (KeyValuePair<long, long> pair in before)
		{
			// Only players present before the change are compared.
			long after = GameStatus.GetPlayerStatus(pair.Key).money;
			if (after != pair.Value && GetPlayer(pair.Key) != null)
				GetPlayer(pair.Key).OnChangeMoney(pair.Value, after);
		}
	}

	GamePlayer GetPlayer(long UserID)
	{
		return AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(UserID);
	}

	/// <summary>
	/// After the app was away for a while the operations that came in meanwhile are played without
	/// their animations until the board has caught up.
	/// </summary>
	public void SetForceSyncFastTime(float seconds)
	{
		// Measured in Time.time, the same clock PlayOperation checks.
		FastForwardUntil = Time.time + seconds;
	}
	#endregion

	#region Status messages
	public void OnNetEvent_Verify_Gamestatus(ntf_verify_gamestatus msg)
	{
		// The server's state replaces the board. Operations still queued apply on top of it.
		if (GameStatus != null && msg.game_status != null)
			GameStatus.In_FromNetData(msg.game_status);
	}

	public void OnNetEvent_SystemMsg(ntf_system_message msg)
	{
		AbstractGlobalInstance<GameUI>.Get().DisplaySystemMessage((SystemMessageID)msg.system_message_id);
	}

	public void OnNetEvent_GetCheatList(ntf_cheat_list msg)
	{
		common.log.info("GameManager: cheat list");
	}

	public void OnNetEvent_SystemCheatMsg(ntf_system_message_cheat msg)
	{
		common.log.info("GameManager: cheat {0}", msg.msg);
	}

	public void OnNetEvent_Pong(rep_pong msg)
	{
		// realtimeSinceStartup is not scaled by Time.timeScale, so a slowed game does not look
		// like a lost connection.
		LastPongTime = Time.realtimeSinceStartup;
	}

	// Only once pongs have come in can their stop be told from a server that sends none.
	public bool IsPingPongError()
	{
		return LastPongTime >= 0f && Time.realtimeSinceStartup - LastPongTime > PINGPONG_TIMEOUT;
	}
	#endregion
}
