/*
 * Runs a scripted, single-device tutorial match. InitChapter builds a ClientGameStatus for two
 * fixed users, queues that chapter's TutorialStep objects and builds a touch-blocking UI overlay.
 * After that, Unity's Start and Update dequeue and drive the steps one at a time. The GOPT_
 * methods first change the local game status and then, unless their IgnoreBr flag is set, pack a
 * game_operation carrying a rising sequence number. SendToClient hands every outgoing message
 * synchronously to GameManager handlers in the same process. Player replies come back through
 * SendToServer to the running step. InitChapter must queue steps before Start runs, because Start
 * dequeues without checking for an empty queue.
 */
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using GDS_ClientDefine;
using common.logic.game;
using common.dto.game;
using common.protocol;
using common.protocol.g2c;
using common.dto;
using common.util;

/// <summary>
/// Derives from AbstractGlobalInstance, which supplies the static Get(). CreateInstance tests Get()
/// for null to keep a single instance.
/// </summary>
public class TutorialManager : AbstractGlobalInstance<TutorialManager> 
{
    #region Sample Game Setting Value
	/// <summary>
	/// Per-chapter start money, passed as start_poly in MakeGS_CHx. CH3_START_MONEY is also
	/// subtracted in MakeTutorialUser and sent as the end-of-game reward amount.
	/// </summary>
	public const long 		CH1_START_MONEY		= 25000000;
    public const long       CH2_START_MONEY     = 50000000;
    public const long       CH3_START_MONEY     = 100000000;

	/// <summary>
	/// Static, so it is shared by every instance and keeps counting across chapters in the same
	/// process. SendGameOperation pre-increments it, so the first operation sent carries 1. In this
	/// class it is only ever incremented.
	/// </summary>
	private static int	opt_sequence_no	= 0;

    public enum State
    {
        READY,
        RUNNING,
        COMPLETE,
    }

    /// <summary>
    /// READY until StartTutorial, RUNNING while steps remain, and COMPLETE once the last step ends.
    /// UpdateStep returns at once in any state other than RUNNING.
    /// </summary>
    public State RunnigState = State.READY;
    #endregion
    /// <summary>
    /// The step currently being driven. dispatch_c2g forwards player-action replies to it, and it
    /// is set to null when the tutorial completes.
    /// </summary>
    protected TutorialStep RunningStep;

	/// <summary>
	/// Hidden, centred rect whose size and position define the hole left open in the blocking
	/// overlay. It is copied from a TransfromRef in SetPartTouchArea.
	/// </summary>
	protected RectTransform	TouchArea;
	/// <summary>
	/// The four transparent edge panels that together block touches everywhere except the touch
	/// area. ReSizePartTouchArea and ActiveTouchPanel size them.
	/// </summary>
	protected RectTransform	TopUntouchableArea;
	protected RectTransform	LeftUntouchableArea;
	protected RectTransform	RightUntouchableArea;
	protected RectTransform	BottomUntouchableArea;
	/// <summary>
	/// Highlight frames and the pointer arrow, cloned from prefabs in CreatePrefebComponent. They
	/// start inactive and are positioned by SetEdge and SetSelectArrow.
	/// </summary>
	protected RectTransform	BlockEdge;
	protected RectTransform	VerticalEdge;
	protected RectTransform	HorizontalEdge;
    protected RectTransform SelectArrow;

    /// <summary>
    /// Counter for star card instance ids, shared across both tutorial users so ids stay unique
    /// within this manager. It is pre-incremented, so the first card built gets 1.
    /// </summary>
    private int starcard_inst_id = 0;

	/// <summary>
	/// Per-player counter keyed by account uid. An entry is created with 0 on first use by either
	/// GOPT_IncreaseStudioCount or GOPT_ClearStudioCount.
	/// </summary>
	private Dictionary <long, int>		StudioRemainTurnCount		= new Dictionary<long, int>();
	/// <summary>
	/// Per-player lists of star card instance ids that have left the hand through GOPT_RemoveCard.
	/// GetAllReadyStarCards skips these, so a removed card is never dealt again.
	/// </summary>
	private Dictionary<long, List<long>> 	_PlaceStarCardInstIDs = new Dictionary<long, List<long>>();

    // 순서대로 밀어 넣을 것
    protected Queue<TutorialStep> ReadySteps = new Queue<TutorialStep>();

    #region For Make GameOperation
    public enum Chapter
    {
        NONE,
        CH_1,
        CH_2,
        CH_3,
    }
    /// <summary>
    /// Set by InitChapter before it dispatches to the chapter-specific setup.
    /// </summary>
    public Chapter CurrentChapter = Chapter.NONE;

    /// <summary>
    /// Every GOPT_ broadcast goes through here. The params are appended to the message's
    /// param_list, the static sequence number is bumped before use, and the result reaches
    /// GameManager.OnNetEvent_GameOperation through SendToClient and dispatch_g2c.
    /// </summary>
    private void SendGameOperation(GameOperationID opt_id, params long[] array_param)
    {
        ntf_game_operation msg = new ntf_game_operation();
        msg.game_operation = new game_operation();
        msg.game_operation.id = (int)opt_id;
        msg.game_operation.sequence_no = ++opt_sequence_no;
        msg.game_operation.param_list.AddRange(array_param);
        SendToClient(msg.msg_id, msg);
    }

    /// <summary>
    /// Gives the award effect to BlockID and announces it together with the previous award hall id.
    /// The previous hall is whatever block GameMapManager reports as the award hall. Example with
    /// no current award hall (GetAwardBlock is null): block 12's count goes from 0 to 1, and the
    /// message carries previous id 0.
    /// </summary>
    public void GOPT_OpenAwardConcertHall(long who, int BlockID)
    {
        // 이전 블록 카운트 클리어
        game_status_block AwardBlockStatus = GetAwardBlock();
        // When GameMapManager reports no award hall, this whole branch is skipped, and the
        // increment below applies to the requested block.
        if (AwardBlockStatus != null)
        {
            // On the same hall the count is raised and capped at 2 here, and is not raised again
            // below. For example, a stored 2 becomes 3 and is capped back to 2.
            if (AwardBlockStatus.id == BlockID)
            {
                // 본인이 이전에 사용한 블록
                AwardBlockStatus.award_count++;
                if (AwardBlockStatus.award_count > 2)
                {
                    AwardBlockStatus.award_count = 2;
                }
            }
            else
            {
                // The old hall is cancelled only if its recorded owner equals who, the player
                // opening the new hall. Otherwise the old hall keeps its count.
                CheckAndCancleAward(who);
            }
        }

        // 이번 적용
        if (AwardBlockStatus == null || AwardBlockStatus.id != BlockID)
        {
            // Looked up again by BlockID because AwardBlockStatus refers to the previous award
            // hall, not to the block being opened now.
            this.GameStatus.GetBlockStatus(BlockID).award_count++;
        }
        // Read after the increment, so the message carries the updated count: either the capped
        // value on the same hall or the incremented value on a new one.
        int award_count = this.GameStatus.GetBlockStatus(BlockID).award_count;

        // The last argument tells clients which hall held the award before this call, or 0 when
        // there was none.
        long[] result_array = GameOperationParam.MakeParam_OPEN_AWARD(who, BlockID, award_count, (AwardBlockStatus == null) ? 0 : AwardBlockStatus.id).ToArray();
        SendGameOperation(GameOperationID.PLAYER_OPEN_AWARD, result_array);
    }
    /// <summary>
    /// 패시브 버프를 1회 한번 적용하여 사용 처리하였을 경우
    /// 이전에 사용한 블록을 취소한다.
    /// </summary>
    private void CheckAndCancleAward(long who)
    {
        // Non-positive ids mean no previous user, so nothing is cancelled or sent.
        if (who > 0)
        {
            // who는 이전에 사용한 사람
            game_status_block AwardBlockStatus = GetAwardBlock();
            if (AwardBlockStatus != null)
            {
                // Only the owner of the current award hall can have their award cancelled.
                if (AwardBlockStatus.owner_user_id == who)
                {
                    //적용상태 변경
                    game_status_block OldAwardBlockStatus = GameStatus.GetBlockStatus(AwardBlockStatus.id);
                    // This resolves to the same block id as AwardBlockStatus. Its count is reset
                    // to 0 before the cancel message goes out, so the message and the state agree.
                    OldAwardBlockStatus.award_count = 0;

                    long[] result_array = GameOperationParam.MakeParam_CANCLE_AWARD(who, AwardBlockStatus.id).ToArray();
                    SendGameOperation(GameOperationID.PLAYER_CANCLE_AWARD, result_array);
                }
            }
        }
    }
    /// <summary>
    /// Returns null when the map has no award concert hall. Callers treat null as "no previous
    /// award".
    /// </summary>
    private game_status_block GetAwardBlock()
    {
        BlockBase AwardBlock = GameMapManager.Get().GetAwardConcertHall();
        if (AwardBlock != null)
        {
            return this.GameStatus.GetBlockStatus(AwardBlock.BlockID);
        }
        return null;
    }

    /// <summary>
    /// Broadcast only; no local player or block state changes here.
    /// </summary>
    public void GOPT_Bankruptcy(long who)
    {
        long[] result_array = GameOperationParam.MakeParam_PLAYER_BANKRUPTCY(who).ToArray();
        SendGameOperation(GameOperationID.PLAYER_BANKRUPTCY, result_array);
    }

    /// <summary>
    /// Overwrites each listed block's single current_buff slot with the new buff id and remaining
    /// turns, then sends one message covering every block. IgnoreBr updates state silently.
    /// </summary>
    public void GOPT_ApplyBuffToBlock(List<ApplyBlockBuffInfo> BlockBuffInfos, bool IgnoreBr = false)
    {
        for (int i = 0; i < BlockBuffInfos.Count; i++)
        {
            game_status_block BlockStatus = this.GameStatus.GetBlockStatus(BlockBuffInfos[i].BlockID);
            BlockStatus.current_buff.buff_id = BlockBuffInfos[i].BuffID;
            BlockStatus.current_buff.remain_turn = BlockBuffInfos[i].RemainTurn;
        }

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_APPLY_BUFF_TO_BLOCK(BlockBuffInfos).ToArray();
            SendGameOperation(GameOperationID.APPLY_BUFF_TO_BLOCK, result_array);
        }
    }
    /// <summary>
    /// Clears the block's buff slot whatever buff it held. BuffID is used only in the outgoing
    /// message.
    /// </summary>
    public void GOPT_RemoveBuffFromBlock(int blockid, int BuffID, bool IgnoreBr = false)
    {
        game_status_block BlockStatus = this.GameStatus.GetBlockStatus(blockid);
        BlockStatus.current_buff.buff_id = 0;
        BlockStatus.current_buff.remain_turn = 0;

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_REMOVE_BUFF_FROM_BLOCK(blockid, BuffID).ToArray();
            SendGameOperation(GameOperationID.REMOVE_BUFF_FROM_BLOCK, result_array);
        }
    }
    /// <summary>
    /// Sets remain_turn to the given value rather than subtracting from it. This operation is
    /// always broadcast.
    /// </summary>
    public void GOPT_ReduceBuffRemainTurn_Block(int blockid, int BuffID, int RemainTurn)
    {
        game_status_block BlockStatus = this.GameStatus.GetBlockStatus(blockid);
        BlockStatus.current_buff.remain_turn = RemainTurn;

        long[] result_array = GameOperationParam.MakeParam_REDUCE_BUFF_REMAIN_TURN_BLOCK(blockid, BuffID, RemainTurn).ToArray();
        SendGameOperation(GameOperationID.REDUCE_BUFF_REMAIN_TURN_BLOCK, result_array);
    }

    /// <summary>
    /// If the block status or its passive buff slot is null, nothing is written and no message is
    /// sent. When the slot exists, all six passive fields are copied from the info object.
    /// </summary>
    public void GOPT_ApplyPassiveBuffToBlock(ApplyBlockBuffInfo BlockBuffInfo, bool IgnoreBr = false)
    {
        game_status_block BlockStatus = this.GameStatus.GetBlockStatus(BlockBuffInfo.BlockID);
        if (BlockStatus != null && BlockStatus.current_passive_buff != null)
        {            
            BlockStatus.current_passive_buff.caster_id = BlockBuffInfo.CasterID;
            BlockStatus.current_passive_buff.buff_id = BlockBuffInfo.BuffID;
            BlockStatus.current_passive_buff.buff_grade = BlockBuffInfo.BuffGrade;
            BlockStatus.current_passive_buff.parameter = BlockBuffInfo.Parameter;
            BlockStatus.current_passive_buff.remain_turn = BlockBuffInfo.RemainTurn;
            BlockStatus.current_passive_buff.starcard_uid = BlockBuffInfo.StarCardUID;

            if (!IgnoreBr)
            {
                long[] result_array = GameOperationParam.MakeParam_APPLY_PASSIVE_BUFF_TO_BLOCK(BlockBuffInfo).ToArray();
                SendGameOperation(GameOperationID.APPLY_PASSIVE_BUFF_TO_BLOCK, result_array);
            }
        }    
    }
    /// <summary>
    /// Zeroes every passive buff field on the block. As with applying, a missing block or slot
    /// means no change and no message.
    /// </summary>
    public void GOPT_RemovePassiveBuffFromBlock(int blockid, int BuffID, bool IgnoreBr = false)
    {
        game_status_block BlockStatus = this.GameStatus.GetBlockStatus(blockid);
        if (BlockStatus != null && BlockStatus.current_passive_buff != null)
        {
            BlockStatus.current_passive_buff.caster_id = 0;
            BlockStatus.current_passive_buff.buff_id = 0;
            BlockStatus.current_passive_buff.buff_grade = 0;
            BlockStatus.current_passive_buff.parameter = 0;
            BlockStatus.current_passive_buff.remain_turn = 0;
            BlockStatus.current_passive_buff.starcard_uid = 0;

            if (!IgnoreBr)
            {
                long[] result_array = GameOperationParam.MakeParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(blockid, BuffID).ToArray();
                SendGameOperation(GameOperationID.REMOVE_PASSIVE_BUFF_FROM_BLOCK, result_array);
            }
        }
    }

	/// <summary>
	/// Sets owner, grade and star card on the block in one step, then broadcasts those same values.
	/// </summary>
	public void GOPT_HostConcertHall(long who, int block_id, long starcard_instance_id, GDE_ConcertHallGrade build_grade, bool is_ghost_city = false, bool ignoreBr = false)
    {
        game_status_block block = this.GameStatus.GetBlockStatus(block_id);
        block.owner_user_id = who;
        block.current_grade = build_grade;
        block.star_card_instance_id = starcard_instance_id;

        if (!ignoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_HOST_CONCERTHALL(who, block_id, starcard_instance_id, build_grade).ToArray();
            SendGameOperation(GameOperationID.HOST_CONCERT_HALL, result_array);
        }
    }
	/// <summary>
	/// Changes only the grade; ownership and star card stay as they were.
	/// </summary>
	public void GOPT_UpgradeConcertHall(long who, int block_id, GDE_ConcertHallGrade build_grade, bool ignoreBr = false)
    {
        game_status_block block = this.GameStatus.GetBlockStatus(block_id);
        block.current_grade = build_grade;

        if (!ignoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_UGRADE_CONCERTHALL(who, block_id, build_grade).ToArray();
            SendGameOperation(GameOperationID.UPGRADE_CONCERT_HALL, result_array);
        }
    }

    /// <summary>
    /// The winner list is passed through as given, while the team winner and achievement lists are
    /// always empty here.
    /// </summary>
    public void GOPT_EndGameResult(List<long> winner_list)
    {
        List<long> team_winner_list = new List<long>();
        List<int> achievements = new List<int>();

        long[] result_array = GameOperationParam.MakeParam_ENDGAME_RESULT(winner_list, team_winner_list, achievements).ToArray();
        SendGameOperation(GameOperationID.NEXT_TURN_START, result_array);
    }

    /// <summary>
    /// The sync time is forwarded as-is to the param builder. GOPT_NotifyItemSkillExecution calls
    /// this with 1.0f.
    /// </summary>
    public void GOPT_ForceSync(float synctime)
    {
        long[] result_array = GameOperationParam.MakeParam_FORCE_SYNC(synctime).ToArray();
        SendGameOperation(GameOperationID.FORCE_SYNC, result_array);
    }
    /// <summary>
    /// The list of festival block ids goes out unchanged, and no local block state is touched.
    /// </summary>
    public void GOPT_OpenFestival(List<int> _festival_block_list)
    {
        long[] result_array = GameOperationParam.MakeParam_OPEN_FESTIVAL(_festival_block_list).ToArray();
        SendGameOperation(GameOperationID.OPEN_CHARITY, result_array);
    }

    /// <summary>
    /// Does nothing when who already holds the TV station. Otherwise the previous holder (if any)
    /// is cancelled first, so the cancel message precedes the open message in sequence order.
    /// </summary>
    public void GOPT_OpenGlobalTVStation(long who)
    {
        game_status_block globalTVStationStatus = GetBlock_GlobalTVStation();
        if(globalTVStationStatus.owner_user_id != who)
        {
            CheckAndCancleGlobalTVStation(globalTVStationStatus.owner_user_id);

            // 이번 적용
            globalTVStationStatus.owner_user_id = who;
            
            long[] result_array = GameOperationParam.MakeParam_OPEN_GLOBAL_TV(who).ToArray();
            SendGameOperation(GameOperationID.OPEN_GLOBAL_TV, result_array);
        }
    }
    /// <summary>
    /// A non-positive id means the station had no holder, so nothing is cleared or sent.
    /// </summary>
    private void CheckAndCancleGlobalTVStation(long who)
    {
        if (who > 0)
        {
            game_status_block globalTVStationStatus = GetBlock_GlobalTVStation();
            globalTVStationStatus.owner_user_id = 0;

            long[] result_array = GameOperationParam.MakeParam_CANCLE_GLOBAL_TV(who).ToArray();
            SendGameOperation(GameOperationID.CANCLE_GLOBAL_TV, result_array);
        }
    }
    /// <summary>
    /// Looks up the station block without a null check, so the map must contain a global TV station
    /// block.
    /// </summary>
    private game_status_block GetBlock_GlobalTVStation()
    {
        BlockGlobalTVStation TVStationBlock = GameMapManager.Get().GetBlock_GlobalTVStation();
        return this.GameStatus.GetBlockStatus(TVStationBlock.BlockID);
    }

    public void GOPT_GameInfoMiniGame(long attacker, List<long> defenser_list)
    {
        long[] result_array = GameOperationParam.MakeParam_GAME_INFO_MINIGAME(attacker, defenser_list).ToArray();
        SendGameOperation(GameOperationID.GAME_INFO_MINIGAME, result_array);
    }

    /// <summary>
    /// Records the attacker, defender and stake in the global status before broadcasting.
    /// GOPT_NextStartMiniGame writes the same fields under a different operation id.
    /// </summary>
    public void GOPT_OpenStartMiniGame(long attacker, long defenser, long game_money)
    {
        this.GameStatus.Global.minigame_attacker = attacker;
        this.GameStatus.Global.minigame_defenser = defenser;
        this.GameStatus.Global.minigame_money = game_money;

        long[] result_array = GameOperationParam.MakeParam_OPEN_START_MINIGAME(attacker, defenser, game_money).ToArray();
        SendGameOperation(GameOperationID.OPEN_START_MINIGAME, result_array);
    }
    public void GOPT_NextStartMiniGame(long attacker, long defenser, long game_money)
    {
        this.GameStatus.Global.minigame_attacker = attacker;
        this.GameStatus.Global.minigame_defenser = defenser;
        this.GameStatus.Global.minigame_money = game_money;

        long[] result_array = GameOperationParam.MakeParam_NEXT_START_MINIGAME(attacker, defenser, game_money).ToArray();
        SendGameOperation(GameOperationID.NEXT_START_MINIGAME, result_array);
    }  
    /// <summary>
    /// Only the two hand choices are broadcast; no local state changes here.
    /// </summary>
    public void GOPT_ResultMiniGame(MiniGame_RockPaperScissor attacker_rock_paper_scissor, MiniGame_RockPaperScissor defenser_rock_paper_scissor)
    {
        long[] result_array = GameOperationParam.MakeParam_END_MINIGAME(attacker_rock_paper_scissor, defenser_rock_paper_scissor).ToArray();
        SendGameOperation(GameOperationID.OPEN_END_MINIGAME, result_array);
    }
    /// <summary>
    /// Resets all three mini-game globals to 0 so the status shows no mini-game in progress.
    /// </summary>
    public void GOPT_CloseMiniGame()
    {
        this.GameStatus.Global.minigame_attacker = 0;
        this.GameStatus.Global.minigame_defenser = 0;
        this.GameStatus.Global.minigame_money = 0;

        long[] result_array = GameOperationParam.MakeParam_CLOSE_MINGAME().ToArray();
        SendGameOperation(GameOperationID.CLOSE_MINGAME, result_array);
    }

	/// <summary>
	/// Broadcast only. The dice values and flags are chosen by the caller, and the player's
	/// position changes separately through GOPT_MovePlayer.
	/// </summary>
	public void GOPT_RollDice(long who, int Dice1, int Dice2, bool DiceControl, bool TaxFree, int DiceCount)
	{
        long[] result_array = GameOperationParam.MakeParam_ROLLING_DICE(who, Dice1, Dice2, DiceControl, TaxFree, DiceCount).ToArray();
        SendGameOperation(GameOperationID.ROLLING_DICE, result_array);
    }
    /// <summary>
    /// Increments first, so the message carries the new count. Example: a count of 2 becomes 3, and
    /// 3 is sent.
    /// </summary>
    public void GOPT_IncreaseWorldTourCount(long who)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.world_tour_count++;
        
        long[] result_array = GameOperationParam.MakeParam_SET_WORLD_TOUR_COUNT(who, pstate.world_tour_count).ToArray();
        SendGameOperation(GameOperationID.SET_WORLD_TOUR_COUNT, result_array);
    }

	#region Counter Data
	/// <summary>
	/// A player's first call creates the entry at 0 and then raises it to 1. No message is sent for
	/// this counter.
	/// </summary>
	public void GOPT_IncreaseStudioCount(long who)
	{
		if (!StudioRemainTurnCount.ContainsKey(who))
		{
			StudioRemainTurnCount.Add(who, 0);
		}

		StudioRemainTurnCount[who]++;
	}
	/// <summary>
	/// Creates the entry if it is missing, so later increments always find a key.
	/// </summary>
	public void GOPT_ClearStudioCount(long who)
	{
		if (!StudioRemainTurnCount.ContainsKey(who))
		{
			StudioRemainTurnCount.Add(who, 0);
		}

		StudioRemainTurnCount[who] = 0;
	}
	#endregion

	#region money GameOperation
    /// <summary>
    /// Adds howMuch with no upper bound, then recomputes money_total from cash plus owned property.
    /// The message reports the delta along with the new cash and total.
    /// </summary>
    public void GOPT_GiveMoney(WhatMoney reason, long who, long howMuch, bool IgnoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.money     += howMuch;
        UpdatePlayerTotalMoney(who);

        if(!IgnoreBr)
        {
            List<TakeGiveMoneyInfo> money_list = new List<TakeGiveMoneyInfo>();
            money_list.Add(new TakeGiveMoneyInfo(who, howMuch, pstate.money, pstate.money_total));

            long[] result_array = GameOperationParam.MakeParam_GIVE_MONEY(reason, money_list).ToArray();
            SendGameOperation(GameOperationID.GIVE_MONEY, result_array);
        }
    }

    /// <summary>
    /// Cash never goes below 0. Example: with 300 held and howMuch 500, cash becomes 0, but the
    /// message still reports 500 as the amount.
    /// </summary>
    public void GOPT_TakeMoney(WhatMoney reason, long who, long howMuch, bool IgnoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        // Strictly greater: taking exactly the held amount goes through the else branch, which
        // yields the same 0.
        if (pstate.money > howMuch)
        {
            pstate.money -= howMuch;
        }
        else
        {
            pstate.money = 0;
        }
        UpdatePlayerTotalMoney(who);

        if(!IgnoreBr)
        {
            List<TakeGiveMoneyInfo> money_list = new List<TakeGiveMoneyInfo>();
            money_list.Add(new TakeGiveMoneyInfo(who, howMuch, pstate.money, pstate.money_total));

            long[] result_array = GameOperationParam.MakeParam_TAKE_MONEY(reason, money_list).ToArray();
            SendGameOperation(GameOperationID.TAKE_MONEY, result_array);
        }
    }

	/// <summary>
	/// The tax bank is credited with the full howMuch even when the player held less and was
	/// clamped to 0.
	/// </summary>
	public void GOPT_TakeMoney_Tax(long who, long howMuch, bool IgnoreBr = false)
	{
		// 세금 받아가기
		GOPT_TakeMoney(WhatMoney.TAKE_MONEY_TAX, who, howMuch, IgnoreBr);

		int TaxBlockID = GameMapManager.Get().GetBlock_Tax().BlockID;
		
		GOPT_AddTaxBankMoney(howMuch);
	}

	/// <summary>
	/// The bank balance is read before the payout and cleared only afterwards. Clearing first would
	/// pay out 0.
	/// </summary>
	public void GOPT_GiveMoney_TaxBank(long who, bool IgnoreBr = false)
	{
		int TaxBlockID = GameMapManager.Get().GetBlock_Tax().BlockID;
		long TaxBankMoney = this.GameStatus.GetTaxBankMoney();

		GOPT_GiveMoney(WhatMoney.GIVE_MONEY_TAXBANK, who, TaxBankMoney, IgnoreBr);

		GOPT_ClearTaxBankMoney();
	}

    /// <summary>
    /// Moves howMuch from one player to another, capped at what the payer holds. Example: the payer
    /// holds 300 and howMuch is 500, so the payer drops to 0 and the receiver gains 300. Both
    /// message lists still report 500.
    /// </summary>
    public void GOPT_TakeGiveMoney(WhatMoney reason, long whoFrom, long whoTo, long howMuch, bool IgnoreBr = false)
    {
        game_status_player pstateFrom =  this.GameStatus.GetPlayerStatus(whoFrom);
        game_status_player pstateTo = this.GameStatus.GetPlayerStatus(whoTo);

        long GiveMoney = howMuch;
        if (pstateFrom.money > howMuch)
        {
            pstateFrom.money -= howMuch;
        }
        else
        {
            GiveMoney = pstateFrom.money;
            pstateFrom.money = 0;
        }
        pstateTo.money += GiveMoney;

        UpdatePlayerTotalMoney(whoFrom);
        UpdatePlayerTotalMoney(whoTo);

        if(!IgnoreBr)
        {
            List<TakeGiveMoneyInfo> takemon_list = new List<TakeGiveMoneyInfo>();
            List<TakeGiveMoneyInfo> givemon_list = new List<TakeGiveMoneyInfo>();
            takemon_list.Add(new TakeGiveMoneyInfo(whoFrom, howMuch, pstateFrom.money, pstateFrom.money_total));
            givemon_list.Add(new TakeGiveMoneyInfo(whoTo, howMuch, pstateTo.money, pstateTo.money_total));

            long[] result_array = GameOperationParam.MakeParam_TAKEGIVE_MONEY(reason, takemon_list, givemon_list).ToArray();
            SendGameOperation(GameOperationID.TAKE_GIVE_MONEY, result_array);
        }
    }
    /// <summary>
    /// One payer splits a payment between two receivers. When the payer cannot cover howMuch +
    /// howMuch2, what they hold is split by the original ratio. Example: 600 and 400 requested from
    /// a payer holding 500 gives a ratio of 0.6, howMuch becomes FloatMoneyToInt(300), and howMuch2
    /// gets the rest of the 500.
    /// </summary>
    public void GOPT_TakeGiveMoney_F1T2(WhatMoney reason, long whoFrom, long whoTo, long howMuch, long whoTo2, long howMuch2, bool IgnoreBr = false)
    {
        game_status_player pstateFrom = this.GameStatus.GetPlayerStatus(whoFrom);
        game_status_player pstateTo = this.GameStatus.GetPlayerStatus(whoTo);
        game_status_player pstateTo2 = null;
        // A non-positive second receiver means there is only one receiver. pstateTo2 stays null,
        // and every later use is guarded by the same test.
        if(whoTo2 > 0)
        {
            pstateTo2 = this.GameStatus.GetPlayerStatus(whoTo2);
        }
        
        long TotalGiveMoney = howMuch + howMuch2;
        if (pstateFrom.money > TotalGiveMoney)
        {
            pstateFrom.money -= TotalGiveMoney;
        }
        else
        {
            TotalGiveMoney = pstateFrom.money;
            pstateFrom.money = 0;

            float ratio = (float)howMuch / (float)(howMuch + howMuch2);
            howMuch = GameFormula.FloatMoneyToInt(TotalGiveMoney * ratio);
            // The second share is taken as the remainder, so the two shares always add up to the
            // amount actually paid, whatever rounding FloatMoneyToInt applies.
            howMuch2 = TotalGiveMoney - howMuch;
            if(howMuch2 <= 0)
            {
                howMuch2 = 0;
            }
        }

        pstateTo.money += howMuch;
        if(whoTo2 > 0)
        {
            pstateTo2.money += howMuch2;
        }
        
        UpdatePlayerTotalMoney(whoFrom);
        UpdatePlayerTotalMoney(whoTo);
        if(whoTo2 > 0)
        {
            UpdatePlayerTotalMoney(whoTo2);
        }
        
        
        if(!IgnoreBr)
        {
            List<TakeGiveMoneyInfo> takemon_list = new List<TakeGiveMoneyInfo>();
            List<TakeGiveMoneyInfo> givemon_list = new List<TakeGiveMoneyInfo>();
            // The take entry reports TotalGiveMoney, which after clamping is the amount actually
            // paid.
            takemon_list.Add(new TakeGiveMoneyInfo(whoFrom, TotalGiveMoney, pstateFrom.money, pstateFrom.money_total));
            givemon_list.Add(new TakeGiveMoneyInfo(whoTo, howMuch, pstateTo.money, pstateTo.money_total));
            if(whoTo2 > 0)
            {
                givemon_list.Add(new TakeGiveMoneyInfo(whoTo2, howMuch2, pstateTo2.money, pstateTo2.money_total));
            }
            else
            {
                // The give list always holds two entries, so the message layout is the same with
                // or without a second receiver.
                givemon_list.Add(new TakeGiveMoneyInfo(0, howMuch2, 0, 0)); // 0원으로 채운다.
            }

            long[] result_array = GameOperationParam.MakeParam_TAKEGIVE_MONEY(reason, takemon_list, givemon_list).ToArray();
            SendGameOperation(GameOperationID.TAKE_GIVE_MONEY, result_array);
        }
    }

    /// <summary>
    /// Two payers fund one receiver. Each payer is capped at their own cash separately, and the
    /// receiver gains the sum actually collected. Example: payers holding 100 and 1000, each asked
    /// for 300, pay 100 and 300, and the receiver gains 400.
    /// </summary>
    public void GOPT_TakeGiveMoney_F2T1(WhatMoney reason, long whoFrom, long howMuch, long whoFrom2, long howMuch2, long whoTo, bool IgnoreBr = false)
    {
        game_status_player pstateFrom = this.GameStatus.GetPlayerStatus(whoFrom);
        game_status_player pstateFrom2 = null;
        if(whoFrom2 > 0)
        {
            pstateFrom2 = this.GameStatus.GetPlayerStatus(whoFrom2);
        }
        game_status_player pstateTo = this.GameStatus.GetPlayerStatus(whoTo);

        long GiveMoney = howMuch;
        if (pstateFrom.money > GiveMoney)
        {
            pstateFrom.money -= GiveMoney;
        }
        else
        {
            GiveMoney = pstateFrom.money;
            pstateFrom.money = 0;
        }

        long GiveMoney2 = howMuch2;
        // A non-positive whoFrom2 means there is no second payer. GiveMoney2 then keeps howMuch2
        // and is still added to the receiver.
        if(whoFrom2 > 0)
        {
            if (pstateFrom2.money > GiveMoney2)
            {
                pstateFrom2.money -= GiveMoney2;
            }
            else
            {
                GiveMoney2 = pstateFrom2.money;
                pstateFrom2.money = 0;
            }
        } 

        pstateTo.money += GiveMoney + GiveMoney2;

        UpdatePlayerTotalMoney(whoFrom);
        // Safe to call with a non-positive id, because UpdatePlayerTotalMoney ignores those.
        UpdatePlayerTotalMoney(whoFrom2);
        UpdatePlayerTotalMoney(whoTo);

  
        if (!IgnoreBr)
        {
            List<TakeGiveMoneyInfo> takemon_list = new List<TakeGiveMoneyInfo>();
            List<TakeGiveMoneyInfo> givemon_list = new List<TakeGiveMoneyInfo>();
            takemon_list.Add(new TakeGiveMoneyInfo(whoFrom, GiveMoney, pstateFrom.money, pstateFrom.money_total));
            if (whoFrom2 > 0)
            {
                takemon_list.Add(new TakeGiveMoneyInfo(whoFrom2, GiveMoney2, pstateFrom2.money, pstateFrom2.money_total));
            }
            else
            {
                // Keeps two take entries in every message, filling the missing payer slot with
                // zeros.
                takemon_list.Add(new TakeGiveMoneyInfo(0, GiveMoney2, 0, 0)); // 0원으로 채운다.
            }
            givemon_list.Add(new TakeGiveMoneyInfo(whoTo, GiveMoney + GiveMoney2, pstateTo.money, pstateTo.money_total));

            long[] result_array = GameOperationParam.MakeParam_TAKEGIVE_MONEY(reason, takemon_list, givemon_list).ToArray();
            SendGameOperation(GameOperationID.TAKE_GIVE_MONEY, result_array);
        }

    }

    /// <summary>
    /// money_total is cash plus the asset value of every concert hall and resort the player owns.
    /// Non-positive ids are skipped, which lets callers pass an absent second party.
    /// </summary>
    private void UpdatePlayerTotalMoney(long who)
    {
        if (who > 0)
        {
            game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
            pstate.money_total = pstate.money + CalculateAllAssetMoney(who);
        }
    }

    /// <summary>
    /// Sums MoneyCalculator asset prices over the player's concert halls and then over their
    /// resorts, reusing one list that is cleared in between.
    /// </summary>
    private long CalculateAllAssetMoney(long who)
    {
        List<int> AllBlocks = new List<int>();
        long AllAssetMoney = 0;

        // 모든 콘서트홀 자산가격 합산
        GetAllMyConcertHalls(who, ref AllBlocks);
        for(int i = 0; i < AllBlocks.Count; i++)
        {
            AllAssetMoney += GameManager.Get().MoneyCalculator.CalMoney_CH_AssetPrice(AllBlocks[i]);
        }

        // 모든 리조트 자산가격 합산
        AllBlocks.Clear();
        GetAllMyResort(who, ref AllBlocks);
        for (int i = 0; i < AllBlocks.Count; i++)
        {
            AllAssetMoney += GameManager.Get().MoneyCalculator.CalMoney_VC_AssetPrice(AllBlocks[i]);
        }

        return AllAssetMoney;
    }

	/// <summary>
	/// Scans every CONCERTHALL block and collects the ids whose status owner equals who. The output
	/// list is cleared first, so any earlier contents are dropped.
	/// </summary>
	private void GetAllMyConcertHalls(long who, ref List<int> AllConcertHalls)
	{
		AllConcertHalls.Clear();

		List<BlockBase> ConcertHallBlocks = GameMapManager.Get().GetAllBlocksByType(GDE_BlockType.CONCERTHALL);
		for (int i = 0; i < ConcertHallBlocks.Count; i++)
		{
			if (this.GameStatus.GetBlockStatus(ConcertHallBlocks[i].BlockID).owner_user_id == who)
			{
				AllConcertHalls.Add(ConcertHallBlocks[i].BlockID);
			}
		}
	}
    /// <summary>
    /// Same owner scan as GetAllMyConcertHalls, but over VOCATIONALCAMP blocks, which
    /// CalculateAllAssetMoney prices as resorts.
    /// </summary>
    private void GetAllMyResort(long who, ref List<int> AllConcertHalls)
    {
        AllConcertHalls.Clear();

        List<BlockBase> ConcertHallBlocks = GameMapManager.Get().GetAllBlocksByType(GDE_BlockType.VOCATIONALCAMP);
        for (int i = 0; i < ConcertHallBlocks.Count; i++)
        {
            if (this.GameStatus.GetBlockStatus(ConcertHallBlocks[i].BlockID).owner_user_id == who)
            {
                AllConcertHalls.Add(ConcertHallBlocks[i].BlockID);
            }
        }
    }
    #endregion

    /// <summary>
    /// Flags every listed block as a monopoly and then sends one message with the whole list.
    /// </summary>
    public void GOPT_SetMonopoly(List<int> Blocks)
    {
        for (int i = 0; i < Blocks.Count; i++ )
        {
            game_status_block BlockStatus = this.GameStatus.GetBlockStatus(Blocks[i]);
            BlockStatus.is_monopoly = true;
        }

        long[] result_array = GameOperationParam.MakeParam_SET_MONOPOLY(Blocks).ToArray();
        SendGameOperation(GameOperationID.SET_MONOPOLY, result_array);
    }
    /// <summary>
    /// Clears the monopoly flag on every listed block; blocks not in the list are left as they are.
    /// </summary>
    public void GOPT_ClearMonopoly(List<int> Blocks)
    {
        for (int i = 0; i < Blocks.Count; i++)
        {
            game_status_block BlockStatus = this.GameStatus.GetBlockStatus(Blocks[i]);
            BlockStatus.is_monopoly = false;
        }

        long[] result_array = GameOperationParam.MakeParam_CLEAR_MONOPOLY(Blocks).ToArray();
        SendGameOperation(GameOperationID.CLEAR_MONOPOLY, result_array);
    }

    /// <summary>
    /// Moves the player straight to the arrival block in local state. Blocks passed along the way
    /// appear only in the message's pass-event list. The operation id is MOVE_PLAYER_BY_DICE
    /// whatever the why value.
    /// </summary>
    public void GOPT_MovePlayer(WhyMove why, long who, int arrive_block_id, List<MovePassEvent> list_pass_event, bool ignoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.current_block_id = arrive_block_id;

        if (!ignoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_MOVEPLAYER(why, who, arrive_block_id, list_pass_event).ToArray();
            GameOperationID opt_id = GameOperationID.MOVE_PLAYER_BY_DICE;
            SendGameOperation(opt_id, result_array);
        }
    }

    public void GOPT_MovePlayerDirect(WhyMove why, long who, int arrive_block_id, bool ignoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.current_block_id = arrive_block_id;

        // ignore는 BR 일때임(클라는 Ignore == false)
        if (!ignoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_MOVEPLAYER_DIRECT(why, who, arrive_block_id).ToArray();
            SendGameOperation(GameOperationID.MOVE_PLAYER_DIRECT, result_array);
        }
    }

    /// <summary>
    /// Overwrites the player's single buff slot. Only who, caster, buff, grade, parameter and turns
    /// go into the message.
    /// </summary>
    public void GOPT_ApplyBuffToPlayer(long who, long caster_id, int buff_id, int buff_grade, int parameter, int remain_turn, long object_id, SkillActionType skill_action_type, bool IgnoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.current_buff.caster_id = caster_id;
        pstate.current_buff.buff_id = buff_id;
        pstate.current_buff.buff_grade = buff_grade;
        pstate.current_buff.parameter = parameter;
        pstate.current_buff.buff_grade = buff_grade;
        pstate.current_buff.remain_turn = remain_turn;

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_APPLY_BUFF_TO_PLAYER(who, caster_id, buff_id, buff_grade, parameter, remain_turn).ToArray();
            SendGameOperation(GameOperationID.APPLY_BUFF_TO_PLAYER, result_array);
        }
    }
    /// <summary>
    /// Clears buff id, remaining turns and caster. Grade and parameter keep their old values until
    /// the next apply overwrites them.
    /// </summary>
    public void GOPT_RemoveBuffFromPlayer(long who, int BuffID, bool IgnoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.current_buff.buff_id = 0;
        pstate.current_buff.remain_turn = 0;
        pstate.current_buff.caster_id = 0;

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_REMOVE_BUFF_FROM_PLAYER(who, BuffID).ToArray();
            SendGameOperation(GameOperationID.REMOVE_BUFF_FROM_PLAYER, result_array);
        }
    }

    /// <summary>
    /// Like the block version, this sets remain_turn to the given value and always broadcasts.
    /// </summary>
    public void GOPT_ReduceBuffReaminTurn_Player(long who, int BuffID, int RemainTurn)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        pstate.current_buff.remain_turn = RemainTurn;

        long[] result_array = GameOperationParam.MakeParam_REDUCE_BUFF_REMAIN_TURN_PLAYER(who, BuffID, RemainTurn).ToArray();
        SendGameOperation(GameOperationID.REDUCE_BUFF_REMAIN_TURN_PLAYER, result_array);
    }

    /// <summary>
    /// Appends a new entry each time, so applying the same buff from the same host block twice
    /// leaves two entries.
    /// </summary>
    public void GOPT_ApplyPassiveBuffToPlayer(long who, int BuffID, int HostBlockID, bool IgnoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);
        player_passive_buff passive_status = new player_passive_buff();
        passive_status.buff_id = BuffID;
        passive_status.host_block_id = HostBlockID;
        pstate.current_passive_buff.Add(passive_status);

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_APPLY_PASSIVE_BUFF_TO_PLAYER(who, BuffID, HostBlockID).ToArray();
            SendGameOperation(GameOperationID.APPLY_PASSIVE_BUFF_TO_PLAYER, result_array);
        }
    }
    /// <summary>
    /// Drops every entry that matches both the buff id and the host block.
    /// </summary>
    public void GOPT_RemovePassiveBuffToPlayer(long who, int BuffID, int HostBlockID, bool IgnoreBr = false)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(who);

        int RemoveCount = 0;
        // 역순으로 할 것, 2개 이상의 버프를 썼을 경우 그 수만큼 카운트해서 꺼야 한다.
        for (int i = pstate.current_passive_buff.Count - 1; i >= 0; i--)
        {
            if (BuffID == pstate.current_passive_buff[i].buff_id && HostBlockID == pstate.current_passive_buff[i].host_block_id)
            {
                pstate.current_passive_buff.RemoveAt(i);
                RemoveCount++;
            }
        }
        // Nothing matched. An error is logged, but the removal message is still broadcast when
        // IgnoreBr is false.
        if (RemoveCount == 0)
        {
            common.log.error("<<Check Logic>> RemovePassiveBuffToPlayer() ==> Why ??????");
        }

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_REMOVE_PASSIVE_BUFF_FROM_PLAYER(who, BuffID, HostBlockID).ToArray();
            SendGameOperation(GameOperationID.REMOVE_PASSIVE_BUFF_FROM_PLAYER, result_array);
        }
    }

    /// <summary>
    /// Broadcast only; no turn counter is kept locally.
    /// </summary>
    public void GOPT_PlayerTurnStart(long who, int TurnNo)
    {
        long[] result_array = GameOperationParam.MakeParam_PLAYER_TURN_START(who, TurnNo).ToArray();
        SendGameOperation(GameOperationID.PLAYER_TURN_START, result_array);
    }

    #region Resort
    /// <summary>
    /// Only the owner is set; the visit and power-up counts keep their current values.
    /// </summary>
    public void GOPT_BuildResort(long who, int BlockID, bool IgnoreBr = false)
    {
        game_status_block block = this.GameStatus.GetBlockStatus(BlockID);
        block.owner_user_id = who;

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_BUILD_RESORT(who, BlockID).ToArray();
            SendGameOperation(GameOperationID.BUILD_RESORT, result_array);
        }
    }
    /// <summary>
    /// The source block passes from who to WhoTo, here as in the message.
    /// </summary>
    public void GOPT_TransferResort(long who, int SrcBlockID, long WhoTo, bool IgnoreBr = false)
    {
        game_status_block block = this.GameStatus.GetBlockStatus(SrcBlockID);
        block.owner_user_id = WhoTo;

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_TRANSFER_RESORT(who, WhoTo, SrcBlockID).ToArray();
            SendGameOperation(GameOperationID.TRANSFER_RESORT, result_array);
        }
    }
    /// <summary>
    /// Sells every listed resort and credits the disposal prices to the owner of the last block in
    /// the list, so all blocks are expected to share one owner. Example: disposal prices 100 and
    /// 150 pay 250 to that owner.
    /// </summary>
    public void GOPT_DisposalResort(List<int> BlockIDs, bool IgnoreBr = false)
    {
        long ResortProfit   = 0;
        long unique_who_id  = 0;

        for (int i = 0; i < BlockIDs.Count; i++)
        {
            int BlockID = BlockIDs[i];

            game_status_block block = this.GameStatus.GetBlockStatus(BlockID);
            // Each price is read before the block's fields are reset below.
            ResortProfit += GameManager.Get().MoneyCalculator.CalMoney_VC_DisposalPrice(BlockID);
            unique_who_id = block.owner_user_id;

            // initialize that house status.
            block.owner_user_id = 0;
            block.resort_visit_count = 0;
            block.resort_power_up_count = 0;
        }

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_DISPOSAL_RESORT(BlockIDs).ToArray();
            SendGameOperation(GameOperationID.DISPOSAL_RESORT, result_array);
        }

        // The payout is a separate GIVE_MONEY broadcast sent after the disposal message. It
        // ignores IgnoreBr, so it goes out even when the disposal itself was silent.
        if (unique_who_id > 0 && ResortProfit > 0)
        {
            GOPT_GiveMoney(WhatMoney.GIVE_MONEY_RESORT_DISPOSAL, unique_who_id, ResortProfit);
        }
    }

    /// <summary>
    /// The message carries both counts, so clients receive the full resort counter state after each
    /// visit.
    /// </summary>
    public void GOPT_IncreaseResortVisitCount(int BlockID, bool IgnoreBr = false)
    {
        game_status_block block = this.GameStatus.GetBlockStatus(BlockID);
        block.resort_visit_count++;

        if (!IgnoreBr)
        {
            long[] result_array = GameOperationParam.MakeParam_UPDATE_RESORT_VISIT_COUNT(BlockID, block.resort_visit_count, block.resort_power_up_count).ToArray();
            SendGameOperation(GameOperationID.UPDATE_RESORT_VISIT_COUNT, result_array);
        }
    }
    /// <summary>
    /// Uses the same UPDATE_RESORT_VISIT_COUNT operation as visits, with the raised power-up count,
    /// and is always broadcast.
    /// </summary>
    public void GOPT_IncreaseResortPowerUpCount(int BlockID)
    {
        game_status_block block = this.GameStatus.GetBlockStatus(BlockID);
        block.resort_power_up_count++;
        
        long[] result_array = GameOperationParam.MakeParam_UPDATE_RESORT_VISIT_COUNT(BlockID, block.resort_visit_count, block.resort_power_up_count).ToArray();
        SendGameOperation(GameOperationID.UPDATE_RESORT_VISIT_COUNT, result_array);
    }

    #endregion
 
    /// <summary>
    /// Broadcast only; holding a card is recorded separately by GOPT_StoreSMCard.
    /// </summary>
    public void GOPT_GetSMCard(long Who, int SMCardID)
    {     
        long[] result_array = GameOperationParam.MakeParam_GET_SMCARD(Who, SMCardID).ToArray();
        SendGameOperation(GameOperationID.GET_SM_CARD, result_array);
    }
    public void GOPT_UseSMCard(long Who, int SMCardID)
	{
		long[] result_array = GameOperationParam.MakeParam_USE_SMCARD(Who, SMCardID).ToArray();
		SendGameOperation(GameOperationID.USE_SM_CARD, result_array);
	}
    /// <summary>
    /// A player holds at most one SM card: storing replaces hold_sm_card, and GOPT_RemoveSMCard
    /// sets it to 0.
    /// </summary>
    public void GOPT_StoreSMCard(long Who, int SMCardID)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(Who);
        pstate.hold_sm_card = SMCardID;

        long[] result_array = GameOperationParam.MakeParam_STORE_SMCARD(Who, SMCardID).ToArray();
        SendGameOperation(GameOperationID.STORE_SM_CARD, result_array);
    }
    public void GOPT_RemoveSMCard(long Who, int SMCardID)
    {
        game_status_player pstate = this.GameStatus.GetPlayerStatus(Who);
        pstate.hold_sm_card = 0;

        long[] result_array = GameOperationParam.MakeParam_REMOVE_SMCARD(Who, SMCardID).ToArray();
        SendGameOperation(GameOperationID.REMOVE_SM_CARD, result_array);
    }

    /// <summary>
    /// Moves a player by skill. When the player is unknown, an error is logged and neither state
    /// nor message changes. Knockback teleports use their own operation id; every other reason
    /// shares TELEPORT_PLAYER_SKILL.
    /// </summary>
    public void GOPT_TeleportPlayers(long TargetPlayer, int BlockID, WhyTeleport Why, bool IgnoreBr = false)
    {
        game_status_player TargetPlayerStatus = this.GameStatus.GetPlayerStatus(TargetPlayer);

        if (TargetPlayerStatus == null)
        {
            common.log.error("ServerGameOperation.playerstatus ==> not found player");
            return;
        }

        TargetPlayerStatus.current_block_id = BlockID;
        if (!IgnoreBr)
        {
            if(Why == WhyTeleport.SKILL_KNOCKBACK)
            {
                long[] result_array = GameOperationParam.MakeParam_TELEPORT_PLAYER_SKILL_KNOCKBACK(TargetPlayer, BlockID, Why).ToArray();
                SendGameOperation(GameOperationID.TELEPORT_PLAYER_SKILL_KNOCKBACK, result_array);
            }else
            {
                long[] result_array = GameOperationParam.MakeParam_TELEPORT_PLAYER_SKILL(TargetPlayer, BlockID, Why).ToArray();
                SendGameOperation(GameOperationID.TELEPORT_PLAYER_SKILL, result_array);
            }
        }
    }

    /// <summary>
    /// The execution info list is passed through unchanged for the param builder to pack.
    /// </summary>
    public void GOPT_NotifySkillExecution(int skill_id, SkillActionType skill_type, GDE_SkillActionType skill_action_type, List<long> skill_execution_infos)
    {
        long[] result_array = GameOperationParam.MakeParam_NOTIFY_SKILL_EXECUTION(skill_id, skill_type, skill_action_type, skill_execution_infos).ToArray();
        SendGameOperation(GameOperationID.NOTIFY_SKILL_EXECUTION, result_array);
    }
    /// <summary>
    /// The sync is issued first, so it takes the lower sequence number and reaches GameManager
    /// before the item skill notice.
    /// </summary>
    public void GOPT_NotifyItemSkillExecution(long UserID, int GroupID, GDE_ItemGrade ItemGrade)
    {
        // 이펙트가 끝난면 바로 SYNC 하지 않을 경우 이벤트 턴 동기화에 문제가 생김.
        GOPT_ForceSync(1.0f);

        long[] result_array = GameOperationParam.MakeParam_NOTIFY_ITEM_SKILL_EXECUTION(UserID, GroupID, ItemGrade).ToArray();
        SendGameOperation(GameOperationID.NOTIFY_ITEM_SKILL_EXECUTION, result_array);
    }

    /// <summary>
    /// Puts the first card whose instance id matches on a 1000-turn active-skill cooldown. If no
    /// card matches, nothing changes, but the message is still sent.
    /// </summary>
    public void GOPT_UseActiveSkill(long Who, int AcitveSkillBlockID, long StarCardInstID)
    {
        user_info UserInfo = this.GameStatus.GetUserInfo(Who);
        for(int i = 0; i < UserInfo.all_star_cards.Count; i++)
        {
            if(UserInfo.all_star_cards[i].id_instance == StarCardInstID)
            {
                UserInfo.all_star_cards[i].remain_cool_turn_active_skill = 1000;
                break;
            }
        }

        long[] result_array = GameOperationParam.MakeParam_USE_ACTIVE_SKILL(Who, AcitveSkillBlockID, StarCardInstID).ToArray();
        SendGameOperation(GameOperationID.USE_ACTIVE_SKILL, result_array);
    }

    public void GOPT_NotifyBuffEffect_Player(long who, int buffID, int buffGrade)
    {
        long[] result_array = GameOperationParam.MakeParam_NOTIFY_PLAYER_BUFF_EFFECT(who, buffID, buffGrade).ToArray();
        SendGameOperation(GameOperationID.NOTIFY_BUFF_EFFECT_PLAYER, result_array);
    }
    public void GOPT_NotifyBuffEffect_Block(int blockID, int buffID, int buffGrade)
    {
        long[] result_array = GameOperationParam.MakeParam_NOTIFY_BLOCK_BUFF_EFFECT(blockID, buffID, buffGrade).ToArray();
        SendGameOperation(GameOperationID.NOTIFY_BUFF_EFFECT_BLOCK, result_array);
    }

	/// <summary>
	/// Deals the first three ready cards into the hand, in all_star_cards order. Fewer are dealt if
	/// fewer are ready, and nothing is broadcast because this runs during setup.
	/// </summary>
	public void GOPT_GiveCard_StartGame(long who_to)
	{
		user_info InUserInfo = this.GameStatus.GetUserInfo(who_to);
		game_status_player OutPlayerStatus = this.GameStatus.GetPlayerStatus(who_to);

		List<long> AllReadyStarCardInstIds = new List<long>();
		GetAllReadyStarCards(who_to, ref AllReadyStarCardInstIds);

		for (int SerialMake = 3; SerialMake > 0 && AllReadyStarCardInstIds.Count > 0; SerialMake--)
		{
			OutPlayerStatus.hold_star_card.Add(AllReadyStarCardInstIds[0]);
			AllReadyStarCardInstIds.RemoveAt(0);
		}
	}

	/// <summary>
	/// 카드를 준다. (상태도 클라에서 갱신한다.)
	/// </summary>
	public void GOPT_GiveCard(long who_to)
	{
		// 받는 사람이 클라이언트 거이긴한데 좀 그렇다. 그래도 확인용이니까... 
		game_status_player OutPlayerStatus = this.GameStatus.GetPlayerStatus(who_to);
		// When the player is unknown, no card is dealt and no message is sent.
		if (OutPlayerStatus != null)
		{
			List<long> AllReadyStarCardInstIds = new List<long>();
			GetAllReadyStarCards(who_to, ref AllReadyStarCardInstIds);

			List<long> result_card_list = new List<long>();
			// Runs at most once, so a single card is dealt, or none when no cards are ready.
			for (int SerialMake = 1; SerialMake > 0 && AllReadyStarCardInstIds.Count > 0; SerialMake--)
			{
				OutPlayerStatus.hold_star_card.Add(AllReadyStarCardInstIds[0]);
				
				result_card_list.Add(AllReadyStarCardInstIds[0]);
				AllReadyStarCardInstIds.RemoveAt(0);
			}

			// The dealt list may be empty, and the GET_STARTCARD message is sent either way.
			long[] result_array = GameOperationParam.MakeParam_GET_STARTCARD(who_to, result_card_list).ToArray();
			SendGameOperation(GameOperationID.GET_STARTCARD, result_array);
		}
	}

	/// <summary>
	/// 카드를 지운다. (상태도 클라에서 갱신한다.)
	/// </summary>
	public void GOPT_RemoveCard(long who, List<long> starcard_uid_list)
	{
		// An empty list returns before any lookup or message.
		if(starcard_uid_list.Count == 0)
		{
			return;
		}

		// 받는 사람이 클라이언트 거이긴한데 좀 그렇다. 그래도 확인용이니까... 
		game_status_player OutPlayerStatus = this.GameStatus.GetPlayerStatus(who);
		if (OutPlayerStatus != null)
		{
			// Walks backwards so that RemoveAt does not shift entries the loop has yet to visit.
			for(int i = OutPlayerStatus.hold_star_card.Count - 1; i >= 0; i--)
			{
				if(starcard_uid_list.Contains(OutPlayerStatus.hold_star_card[i]))
				{
					OutPlayerStatus.hold_star_card.RemoveAt(i);
				}
			}

			long[] result_array = GameOperationParam.MakeParam_REMOVE_STARCARD(who, starcard_uid_list).ToArray();
			SendGameOperation(GameOperationID.REMOVE_STARCARD, result_array);

			// Every uid in the list is recorded as placed, including ids that were not in the
			// hand. All of them are then excluded from future deals.
			for (int i = 0; i < starcard_uid_list.Count; i++)
			{
				PlaceStarCard(who, starcard_uid_list[i]);
			}
		}
	}
    
    /// <summary>
    /// The ready set is all of the user's star cards minus those in hand and those already placed,
    /// kept in all_star_cards order. The order matters because dealing always takes from the front.
    /// </summary>
    private void GetAllReadyStarCards(long who, ref List<long> AllReadyStarCardInstIds)
	{
		AllReadyStarCardInstIds.Clear();

		user_info UserInfo 	= this.GameStatus.GetUserInfo(who);
		game_status_player GamePlayer = this.GameStatus.GetPlayerStatus(who);

		for(int i = 0; i < UserInfo.all_star_cards.Count; i++)
		{
			long star_card_id = UserInfo.all_star_cards[i].id_instance;
			if (GamePlayer.hold_star_card.Contains(star_card_id))
			{
				continue;
			}
			if (IsPlaceStarCard(who, star_card_id))
			{
				continue;
			}
			AllReadyStarCardInstIds.Add(star_card_id);
			
		}
	} 
	/// <summary>
	/// Appends without checking for duplicates, so one id can be recorded more than once.
	/// </summary>
	public void PlaceStarCard(long who, long starcard_inst_id)
	{
		if (!_PlaceStarCardInstIDs.ContainsKey(who))
		{
			_PlaceStarCardInstIDs.Add(who, new List<long> { starcard_inst_id });
		}
		else
		{
			_PlaceStarCardInstIDs[who].Add(starcard_inst_id);
		}
	}
	/// <summary>
	/// List.Remove drops only the first matching occurrence. A player with no recorded list is
	/// ignored.
	/// </summary>
	private void RemovePlaceStarCard(long who, long starcard_inst_id)
	{
		if (_PlaceStarCardInstIDs.ContainsKey(who))
		{
			_PlaceStarCardInstIDs[who].Remove(starcard_inst_id);
		}
	}
	/// <summary>
	/// A player with no recorded list has no placed cards.
	/// </summary>
	private bool IsPlaceStarCard(long who, long starcard_inst_id)
	{
		if (_PlaceStarCardInstIDs.ContainsKey(who))
		{
			return _PlaceStarCardInstIDs[who].Contains(starcard_inst_id);
		}
		return false;
	}

	/// <summary>
	/// Stores the dice number in the global status; GOPT_CloseTaxFreeChance resets it to 0.
	/// </summary>
	public void GOPT_OpenTaxFreeChance(int ServerTaxFreeDiceNo, long TaxMoney)
	{
		this.GameStatus.Global.tax_free_chance_stage_dice_no = ServerTaxFreeDiceNo;

		long[] result_array = GameOperationParam.MakeParam_OPEN_TAX_FREE_CHANCE(ServerTaxFreeDiceNo, TaxMoney).ToArray();
		SendGameOperation(GameOperationID.OPEN_TAXFREE_CHANCE, result_array);
	}

	public void GOPT_CloseTaxFreeChance(long who, bool IsSuccess)
	{
		this.GameStatus.Global.tax_free_chance_stage_dice_no = 0;

		long[] result_array = GameOperationParam.MakeParam_CLOSE_TAX_FREE_CHANCE(who, IsSuccess).ToArray();
		SendGameOperation(GameOperationID.CLOSE_TAXFREE_CHANCE, result_array);
	}

	/// <summary>
	/// Each call adds the amount and counts one more payer. Example: a bank of 0 with 0 payers,
	/// after tax of 500, becomes 500 with 1 payer.
	/// </summary>
	public void GOPT_AddTaxBankMoney(long AddMoney)
	{
		SetTaxBankData(this.GameStatus.Global.tax_bank_money + AddMoney, this.GameStatus.Global.tax_bank_pay_count + 1);
	}

	public void GOPT_ClearTaxBankMoney()
	{
		SetTaxBankData(0, 0);
	}

	/// <summary>
	/// All tax bank changes pass through here, so the global status and the SET_TAXBANK_DATA
	/// message always carry the same pair of values.
	/// </summary>
	private void SetTaxBankData(long TaxBankMoney, int TaxPayerCount)
	{
		this.GameStatus.Global.tax_bank_money = TaxBankMoney;
		this.GameStatus.Global.tax_bank_pay_count = TaxPayerCount;

		long[] result_array = GameOperationParam.MakeParam_SET_TAXBANK_DATA(TaxBankMoney, TaxPayerCount).ToArray();
		SendGameOperation(GameOperationID.SET_TAXBANK_DATA, result_array);
	}

    #endregion


    #region MakePlayerActionParam
    /// <summary>
    /// Sends a player-action request to the local GameManager. The expiry is one day ahead of the
    /// current UTC time in ticks. A null Params list leaves the choice list empty.
    /// </summary>
    public void TUT_DoAction(PlayerActionID act_id, List<long> Params)
    {
        req_player_action req = new req_player_action();

        req.action_expired_time_utc = DateTime.UtcNow.AddDays(1).Ticks;
        req.action_id = (int)act_id;

        if (Params != null)
        {
            req.user_choice_list.AddRange(Params);
        }

        SendToClient(req.msg_id, req);
    }
    #endregion

    /// <summary>
    /// Unity calls this once before the first Update, so InitChapter must already have filled
    /// ReadySteps.
    /// </summary>
    void Start () 
    {
        StartTutorial();
	}

    /// <summary>
    /// Advances the step machine once per frame.
    /// </summary>
    void Update () 
    {
        UpdateStep();
	}

    /// <summary>
    /// Queue.Dequeue throws InvalidOperationException when the queue is empty, which happens when
    /// no chapter steps were added.
    /// </summary>
    private void StartTutorial()
    {
        RunningStep = ReadySteps.Dequeue();
        RunningStep.BeginStep();
        RunnigState = State.RUNNING;
    }

    /// <summary>
    /// A step signals it is finished by returning false from its UpdateStep. EndStep is called on
    /// it, and the next step's BeginStep runs in the same frame, so there is no idle frame between
    /// steps.
    /// </summary>
    public void UpdateStep()
    {
        if (RunnigState != State.RUNNING)
        {
            return;
        }

        // The null check covers the time after completion. RunningStep is then null, though the
        // state test above already returns in that case.
        if (RunningStep != null && !RunningStep.UpdateStep())
        {
            RunningStep.EndStep();

            // 맨 마지막 스텝이었다!
            if (ReadySteps.Count == 0)
            {
                RunnigState = State.COMPLETE;
                RunningStep = null;
                // The web server marks the chapter played; with the local mark gone, the next login shows the chapters and its reward.
                Network.Web.Client.HttpProtocolManager.GetInstance().Request(new common.net.msg.web.request.tutorial_update(), null, null, false);
                ClientLobbyStatus.ClearPlayerPrefs_Tutorial();
                return;
            }

            RunningStep = ReadySteps.Dequeue();
            RunningStep.BeginStep();
        }
    }

    /// <summary>
    /// StepID is not stored; only the order of the calls matters.
    /// </summary>
    private void AddStep(TutorialStepID StepID, TutorialStep StepObj)
    {
        ReadySteps.Enqueue(StepObj);
    }

	#region Member Field
    /// <summary>
    /// Creates the manager on a new GameObject only when Get() finds none, so repeated calls are
    /// harmless.
    /// </summary>
    public static void CreateInstance()
    {
        if (TutorialManager.Get() == null)
        {
            GameObject go = new GameObject("__TUTORIAL_MGR");
            go.transform.position = Vector3.zero;
            TutorialManager result = go.AddComponent<TutorialManager>();

            UTILS.CheckEventSystem();
        }
    }

    /// <summary>
    /// Assigned by MakeRoot. All overlay parts and tutorial windows are parented under it.
    /// </summary>
    public GameObject TutorialRoot { get; protected set; }

    public UI_Window_Tutorial_ImageBox TutorImageBox { get; protected set; }
    public UI_Window_Tutorial_Character TutorCharacter { get; protected set; }
    public UI_Window_Tutorial_SpeechBubble TutorSpeechBubble { get; protected set; }

    /// <summary>
    /// These three toggles show or hide the tutorial windows that CreatePrefebComponent creates.
    /// </summary>
    public void ActiveImageBoxWindow(bool is_active)
    {
        Helper_UI.SetActive(TutorImageBox, is_active);
    }
    public void ActiveCharacterWindow(bool is_active)
    {
        Helper_UI.SetActive(TutorCharacter, is_active);
    }
    public void ActiveSpeechBubbleWindow(bool is_active)
    {
        Helper_UI.SetActive(TutorSpeechBubble, is_active); 
    }

    /// <summary>
    /// The flag's meaning is inverted. true shrinks all four panels to zero, so the whole screen
    /// accepts touches, while false makes each panel screen-sized, so every touch is blocked. The
    /// GameStep_Finish methods use false to block input after an action.
    /// </summary>
    public void ActiveTouchPanel(bool is_active)
    {
        float w = (is_active) ? 0f : Screen.width;
        float h = (is_active) ? 0f : Screen.height;
        
        TopUntouchableArea.sizeDelta = new Vector2(w, h);
        LeftUntouchableArea.sizeDelta = new Vector2(w, h);
        RightUntouchableArea.sizeDelta = new Vector2(w, h);
        BottomUntouchableArea.sizeDelta = new Vector2(w, h);
    }

    /// <summary>
    /// Copies scale, world position and size from the named reference onto TouchArea, then reshapes
    /// the panels around it. A null reference leaves the overlay unchanged.
    /// </summary>
    public void SetPartTouchArea(TransfromRef tr_ref)
    {
        if (null != tr_ref)
        {
            RectTransform RectTr = tr_ref.GetComponent<RectTransform>();
            TouchArea.localScale = tr_ref.transform.localScale;
            TouchArea.position = tr_ref.transform.position;
            TouchArea.sizeDelta = RectTr.sizeDelta;
            ReSizePartTouchArea(TouchArea);
        }
    }

    /// <summary>
    /// Uses the given rect directly as the hole, without copying it into TouchArea.
    /// </summary>
    public void SetPartTouchArea(RectTransform rt)
    {
        ReSizePartTouchArea(rt);
    }

    /// <summary>
    /// Sizes each edge panel so it reaches from its screen edge to the hole, treating the rect's
    /// localPosition as an offset from the root's centre. Example: root 1280x720 and a 200x100 hole
    /// at (100,50) give top height 360-(50+50)=260, left width 640-(100-100)=640, right width
    /// 640-(100+100)=440 and bottom height 360-(50-50)=360.
    /// </summary>
    private void ReSizePartTouchArea(RectTransform touch_rt)
    {
        RectTransform root_rt = TutorialRoot.GetComponent<RectTransform>();
        float w = touch_rt.rect.width;
        float h = touch_rt.rect.height;
        float x = touch_rt.localPosition.x;
        float y = touch_rt.localPosition.y;

        TopUntouchableArea.sizeDelta = new Vector2(root_rt.rect.width, root_rt.rect.height * 0.5f - (h * 0.5f + y));
        LeftUntouchableArea.sizeDelta = new Vector2(root_rt.rect.width * 0.5f - (w * 0.5f - x), root_rt.rect.height);
        RightUntouchableArea.sizeDelta = new Vector2(root_rt.rect.width * 0.5f - (w * 0.5f + x), root_rt.rect.height);
        BottomUntouchableArea.sizeDelta = new Vector2(root_rt.rect.width, root_rt.rect.height * 0.5f - (h * 0.5f - y));
    }

    /// <summary>
    /// NONE selects no edge: GetEdge returns null for it and ActiveEdge ignores it.
    /// </summary>
    public enum EdgeType
    {
        NONE,
        BLOCK,
        VERTICAL,
        HORIZONTAL,
    }

    public RectTransform GetEdge(EdgeType edge_type)
    {
        switch (edge_type)
        {
            case EdgeType.BLOCK: return BlockEdge;
            case EdgeType.VERTICAL: return VerticalEdge;
            case EdgeType.HORIZONTAL: return HorizontalEdge;
        }
        return null;
    }

    /// <summary>
    /// Values outside the three edge kinds fall through the switch and change nothing.
    /// </summary>
    public void ActiveEdge(EdgeType edge_type, bool is_active)
    {
        switch (edge_type)
        {
            case EdgeType.BLOCK: Helper_UI.SetActive(BlockEdge.gameObject, is_active); break;
            case EdgeType.VERTICAL: Helper_UI.SetActive(VerticalEdge.gameObject, is_active); break;
            case EdgeType.HORIZONTAL: Helper_UI.SetActive(HorizontalEdge.gameObject, is_active); break;
        }
    }

    /// <summary>
    /// Callers must not pass NONE, because the null edge from GetEdge would be dereferenced. A null
    /// reference object is ignored.
    /// </summary>
    public void SetEdge(EdgeType edge_type, TransfromRef tr_ref) 
    {
        if (null != tr_ref)
        {
            RectTransform EdgeRtTr = GetEdge(edge_type);

            RectTransform RectTr = tr_ref.GetComponent<RectTransform>();
            EdgeRtTr.transform.localScale = tr_ref.transform.localScale;
            EdgeRtTr.transform.position = tr_ref.transform.position;
            EdgeRtTr.sizeDelta = RectTr.sizeDelta;
        }
    }
    /// <summary>
    /// Places the edge in its parent's local space with unit scale. The other overload copies a
    /// world position from a reference object instead.
    /// </summary>
    public void SetEdge(EdgeType edge_type, Vector2 pos, Vector2 size)
    {
        RectTransform EdgeRtTr = GetEdge(edge_type);

        EdgeRtTr.transform.localScale = Vector2.one;
        EdgeRtTr.transform.localPosition = pos;
        EdgeRtTr.sizeDelta = size;
    }

    public void ActiveSelectArrow(bool is_active)
    {
        Helper_UI.SetActive(SelectArrow.gameObject, is_active);
    }

    /// <summary>
    /// Copies the reference's scale, world position and size onto the arrow. A null reference
    /// leaves the arrow where it is.
    /// </summary>
    public void SetSelectArrow(TransfromRef tr_ref) 
    {
        if (null != tr_ref)
        {
            RectTransform RectTr = tr_ref.GetComponent<RectTransform>();
            SelectArrow.transform.localScale = tr_ref.transform.localScale;
            SelectArrow.transform.position = tr_ref.transform.position;
            SelectArrow.sizeDelta = RectTr.sizeDelta;
        }
    }

    /// <summary>
    /// Creates the overlay root under the top-most window canvas. Passing false to SetParent keeps
    /// the local values, and zero offsets with 0..1 anchors make the root fill that canvas.
    /// </summary>
    private void MakeRoot()
    {
        Transform MostTopRoot = MostTopWindowRoot.CheckAndCreateMostTopWindowCanvas();

        TutorialRoot = new GameObject("__TutorialRoot");
        TutorialRoot.transform.position = Vector3.zero;
        TutorialRoot.transform.localScale = Vector3.one;
        TutorialRoot.transform.localRotation = Quaternion.identity;
        TutorialRoot.transform.SetParent(MostTopRoot, false);

        RectTransform RootRt = TutorialRoot.AddComponent<RectTransform>();
        RootRt.localScale = Vector3.one;
        RootRt.anchorMin = Vector2.zero;
        RootRt.anchorMax = Vector2.one;
        RootRt.offsetMin = Vector2.zero;
        RootRt.offsetMax = Vector2.zero;
    }

    /// <summary>
    /// Must run after MakeRoot, because each panel is parented to TutorialRoot. Each anchor sits on
    /// the middle of one screen edge.
    /// </summary>
    private void MakeUntouchableArea()
    {
        TopUntouchableArea = MakeUntouchablePart("UntouchableArea_Top", new Vector2(0.5f, 1f));
        LeftUntouchableArea = MakeUntouchablePart("UntouchableArea_Left", new Vector2(0f, 0.5f));
        RightUntouchableArea = MakeUntouchablePart("UntouchableArea_Right", new Vector2(1f, 0.5f));
        BottomUntouchableArea = MakeUntouchablePart("UntouchableArea_Bottom", new Vector2(0.5f, 0f));
    }

    /// <summary>
    /// Pivot equals anchor, so a larger sizeDelta grows the panel inward from its edge. The panel
    /// starts screen-sized, which blocks everything until a touch area is set. Its Image has alpha
    /// 0, so it is invisible but, with Unity's default raycastTarget, still catches pointer events.
    /// </summary>
    private RectTransform MakeUntouchablePart(string part_name, Vector2 anchor)
    {
        GameObject go = new GameObject(part_name);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        go.transform.SetParent(TutorialRoot.transform, false);

        RectTransform rt = go.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(Screen.width, Screen.height);
        rt.anchorMin = anchor;
        rt.anchorMax = anchor;
        rt.pivot = anchor;
        rt.localScale = Vector3.one;

        Image img = go.AddComponent<Image>();
        img.color = UIUtility.HexToColor("FFFFFF", 0f);

        return rt;
    }

    /// <summary>
    /// Builds the touch area, the three edge frames, the arrow and the three tutorial windows under
    /// TutorialRoot, so it must follow MakeRoot. The frames, the arrow and the touch area all start
    /// inactive.
    /// </summary>
    private void CreatePrefebComponent()
    {
        GameObject touch_go = new GameObject("TouchArea");
        touch_go.transform.SetParent(TutorialRoot.transform);
        touch_go.transform.localPosition = Vector3.one;
        touch_go.transform.localScale = Vector3.one;
        touch_go.SetActive(false);
        TouchArea = touch_go.AddComponent<RectTransform>();
        SetupCenteredRect(TouchArea);

        BlockEdge = InstantiateIngameComponent("UIComponent_Tutorial_EdgeBlock");
        VerticalEdge = InstantiateIngameComponent("UIComponent_Tutorial_EdgeVertical");
        HorizontalEdge = InstantiateIngameComponent("UIComponent_Tutorial_EdgeHorizontal");
        SelectArrow = InstantiateIngameComponent("UIComponent_Tutorial_SelectArrow");

        TutorImageBox = UI_Window_Tutorial_ImageBox.CreateWindow(TutorialRoot.transform);
        TutorCharacter = UI_Window_Tutorial_Character.CreateWindow(TutorialRoot.transform);
        TutorSpeechBubble = UI_Window_Tutorial_SpeechBubble.CreateWindow(TutorialRoot.transform);
    }

    /// <summary>
    /// Clones the object returned by UIUtility.CreateComponent_Ingame, parents the clone under the
    /// root, and returns its RectTransform, which is centred and inactive.
    /// </summary>
    private RectTransform InstantiateIngameComponent(string component_name)
    {
        GameObject prefab = UIUtility.CreateComponent_Ingame(component_name);
        GameObject go = Instantiate<GameObject>(prefab);
        go.transform.SetParent(TutorialRoot.transform);
        go.transform.localScale = Vector3.one;
        go.transform.position = Vector3.zero;
        go.SetActive(false);

        RectTransform rt = go.GetComponent<RectTransform>();
        SetupCenteredRect(rt);
        return rt;
    }

    /// <summary>
    /// Deactivates the rect and centres its anchors and pivot, so a later localPosition is an
    /// offset from the parent's centre.
    /// </summary>
    private static void SetupCenteredRect(RectTransform rt)
    {
        rt.gameObject.SetActive(false);

        Vector2 center = new Vector2(0.5f, 0.5f);
        rt.anchorMin = center;
        rt.anchorMax = center;
        rt.pivot = center;
        rt.localScale = Vector3.one;
    }

    /// <summary>
    /// Built by MakeGameStatus during InitChapter; null before that.
    /// </summary>
    public ClientGameStatus GameStatus { get; protected set; }

    /// <summary>
    /// AllUsers is filled in the order MakeGS_CHx builds it, so index 0 is the first user added and
    /// AI_ID, below, is the second.
    /// </summary>
    public long User_ID
    {
        get { return this.GameStatus.AllUsers[0].account_uid; }
    }
    public long AI_ID
    {
        get { return this.GameStatus.AllUsers[1].account_uid; }
    }

    /// <summary>
    /// Returns the instance id of the first card of that user whose database id matches, or 0 when
    /// none does.
    /// </summary>
    public long GetHoldStarCardUID(long who, int starcard_id)
    {
        user_info UserInfo 	= TutorialManager.Get().GameStatus.GetUserInfo(who);
        for (int i = 0; i < UserInfo.all_star_cards.Count; i++)
        {
            if (UserInfo.all_star_cards[i].id_db == starcard_id)
            {
                return UserInfo.all_star_cards[i].id_instance;
            }
        }
        return 0;
    }

    #endregion

    /// <summary>
    /// Order matters. Players must exist before cards and money are given, and blocks must exist
    /// before money, because GOPT_GiveMoney recomputes totals by reading block ownership. Every
    /// chapter uses game info 1.
    /// </summary>
    private void MakeGameStatus(int GameInfoID, List<user_info> all_user_info)
    {
        this.GameStatus = new ClientGameStatus();
        this.GameStatus.GameInfo = singleton<common.GameDB>.instance.FindGameInfo(GameInfoID); 

        MakeAllUserStatus(all_user_info);
        MakeAllPlayerStatus();
        MakeAllBlockStatus();
        GiveStarCardToAllPlayers();
        GiveStartMoneyToAllPlayers();
    }

    private void MakeAllUserStatus(List<user_info> all_user_info)
    {
        this.GameStatus.AllUsers.AddRange(all_user_info);
    }

    /// <summary>
    /// Each player starts on the map's start block, with cash taken from the user's poly and keyed
    /// by account uid.
    /// </summary>
    private void MakeAllPlayerStatus()
    {
        int StartBlockID = GameMapManager.Get().GetBlock_StartPos().BlockID;
        
        
        for(int i = 0; i < this.GameStatus.UserCount; i++)
        {
            user_info user = this.GameStatus.GetUserInfoByIndex(i);

            game_status_player state = new game_status_player();
            state.money = user.poly;
            state.user_id = user.account_uid;
            state.current_block_id = StartBlockID;
            state.team_color = user.team_color;

            this.GameStatus.AllPlayers.Add(user.account_uid, state);
        }
    }

    /// <summary>
    /// Creates a default status for every block id the map reports, with no owner, buff or grade
    /// set.
    /// </summary>
    private void MakeAllBlockStatus()
    {
        List<int> BlockIDs = new List<int>();
        GameMapManager.Get().GetAllBlockID(ref BlockIDs);
        
        for(int i = 0; i < BlockIDs.Count; i++)
        {
            game_status_block state = new game_status_block();
            state.id = BlockIDs[i];
            
            this.GameStatus.AllBlocks.Add(state.id, state);
        }
    }

    void GiveStarCardToAllPlayers()
    {
        for (int i = 0; i < this.GameStatus.PlayerCount; i++)
        {
            GOPT_GiveCard_StartGame(this.GameStatus.GetUserInfoByIndex(i).account_uid);
        }
    }

    /// <summary>
    /// Adds the game info's start money on top of each player's poly. IgnoreBr is true, so no money
    /// messages go out before the game starts.
    /// </summary>
    void GiveStartMoneyToAllPlayers()
    {
        long StartMoney = this.GameStatus.GameInfo.StartMoney;

		for (int i = 0; i < this.GameStatus.PlayerCount; i++)
		{
			GOPT_GiveMoney(WhatMoney.GIVE_MONEY_START, this.GameStatus.GetUserInfoByIndex(i).account_uid, StartMoney, true);
		}
    }

	/// <summary>
	/// Fills a user_info for a tutorial player. poly is start_poly minus CH3_START_MONEY. Character
	/// options are built at level 1, and star cards take instance ids from the shared counter.
	/// </summary>
	private void MakeTutorialUser(string name, int mcc_code, int player_uid, int chracter_id, GDE_TeamColor team_color, int dice_id, long start_poly, List<int> starcard_ids, bool is_real_user, out user_info info)
	{
		info = new user_info();
		info.name = name;
		info.mcc_code = mcc_code;
		info.account_uid = player_uid;
		info.bankruptcy = false;
		info.account_exp = 0;

		info.character_id = chracter_id;
		info.dice_id = 1;
		info.dice_lvl = 1;
		info.starcard_back_id = 1;
		info.is_auto_play = false;
		info.is_real_user = is_real_user;

		info.poly = start_poly - CH3_START_MONEY;
		info.team_color = team_color;
		info.star_point = 0;
		info.win_count = 0;

		BuildUpOption_Chracter(out info.character_options, info.character_id, 1);
		BuildUpOption_Dice(out info.dice_options, info.dice_id, info.dice_lvl);
		BuildUpStarcard(out info.all_star_cards, starcard_ids);
	}

    #region make user Info
    /// <summary>
    /// The options map is always created. It stays empty when the character or its ability is
    /// missing from GameDB.
    /// </summary>
    private void BuildUpOption_Chracter(out Dictionary<GDE_Option, int> options, int character_id, int character_lv)
    {
        options = new Dictionary<GDE_Option, int>();
        GDS_ClientDefine.GDS_Character character = singleton<common.GameDB>.instance.FindCharacter(character_id);
        if (null != character)
        { 
            GDS_ClientDefine.GDS_CharacterAbility character_ability = singleton<common.GameDB>.instance.FindCharacterAbility(character.AbilityID);
            if (null != character_ability)
            {
                common.dto.game.option_extension.SetFromCharacter(options, character_ability, character_lv);
            }  
        }
    }

    /// <summary>
    /// Always creates the options map; it stays empty if GameDB has no such dice.
    /// </summary>
    private void BuildUpOption_Dice(out Dictionary<GDE_Option, int> options, int dice_id, int dice_lv)
    {
        options = new Dictionary<GDE_Option, int>();
        GDS_ClientDefine.GDS_Dice dice = singleton<common.GameDB>.instance.FindDice(dice_id);
        if (null != dice)
        {
            common.dto.game.option_extension.SetFromTourDice(options, dice, dice_lv); 
        }
    }

    /// <summary>
    /// Builds NORMAL-grade cards in list order. An id missing from GameDB, or lacking an ability
    /// entry, is skipped and uses no instance id.
    /// </summary>
    private void BuildUpStarcard(out List<star_card> out_starcard_list, List<int> in_starcard_list)
    {
        out_starcard_list = new List<star_card>();
        foreach (int starcard_id in in_starcard_list)
        {
            GDS_ClientDefine.GDS_StarCard starcard = singleton<common.GameDB>.instance.FindStarCard(starcard_id);
            if (null == starcard) continue;
            GDS_ClientDefine.GDS_StarCardAbility starcard_ability = singleton<common.GameDB>.instance.FindStarCardAbility(starcard.AbilityID);
            if (null == starcard_ability) continue; 

            Dictionary<GDE_StarCardOption, int> options = new Dictionary<GDE_StarCardOption, int>();

            common.dto.game.option_extension.SetFromStarCard(options, starcard_ability, GDE_StarCardGrade.NORMAL); 

            star_card output = new star_card();
            output.id_instance   = ++starcard_inst_id;  // inst id는 자동으로 증가시킨다.
            output.id_db         = starcard_id;
            output.grade         = GDE_StarCardGrade.NORMAL;
            output.options       = options;

            out_starcard_list.Add(output);
        }
    }
    #endregion

    #region MakeSampleMsg
    /// <summary>
    /// Announces the map, the team-play flag and every user to GameManager. This is the first
    /// message of the scripted game flow.
    /// </summary>
    public void GameStep_ReadyGame()
    {
		ntf_ready_game msg = new ntf_ready_game();
        msg.map_index = GameStatus.GameInfo.ID;
        msg.is_team_game = GameStatus.GameInfo.Is_TeamPlay;
        msg.all_users.AddRange(TutorialManager.Get().GameStatus.AllUsers.export_to_protocol());

        SendToClient(msg.msg_id, msg);
    }

    public void GameStep_ShowPlayerList()
    {
        ntf_show_all_player msg = new ntf_show_all_player();
        TutorialManager.Get().SendToClient(msg.msg_id, msg);
    }

    /// <summary>
    /// Sends a snapshot of the whole local status. The global section is allocated before the
    /// status is copied into it.
    /// </summary>
    public void GameStep_StartGame()
    {
        ntf_start_game msg = new ntf_start_game();
        msg.game_start_time_utc = DateTime.UtcNow.Ticks;

        game_status InitGameStatus = new game_status();
		InitGameStatus.@global = new game_status_global();
        this.GameStatus.Out_ToNetData(ref InitGameStatus);
        msg.game_status = InitGameStatus.export_to_protocol();

        SendToClient(msg.msg_id, msg);
    }

    /// <summary>
    /// The reward is always CH3_START_MONEY, whatever the chapter. Nothing is sent if the tutorial
    /// user cannot be found.
    /// </summary>
    public void GameStep_EndGameReward()
    {
        user_info user = this.GameStatus.GetUserInfo(this.User_ID);
        if (null != user)
        {
            ntf_game_reward msg = new ntf_game_reward();

            msg.account_uid = user.account_uid;
            msg.reward_poly = CH3_START_MONEY;

            SendToClient(msg.msg_id, msg);
        }
    }

    /// <summary>
    /// Every user takes part in choosing the turn order, listed in AllUsers order.
    /// </summary>
    public void RequestPlayerActionSelectOrder()
    {
        List<long> who_list = new List<long>();

        for (int i = 0; i < this.GameStatus.AllUsers.Count; i++)
        {
            who_list.Add(this.GameStatus.AllUsers[i].account_uid);
        }

        TUT_DoAction(PlayerActionID.PLAYORDER_CARD_SELECT, PlayerActionParam.MakeParam_PLAYORDER_CARD_SELECT(DateTime.UtcNow.Ticks, who_list));
    }

    public void BroadcastWhoSelectCard(long who, int select_card_no)
    {
        ntf_select_player_turn_order msg = new ntf_select_player_turn_order();
        msg.user    = who;
        msg.card_no = select_card_no;
        SendToClient(msg.msg_id, msg);
    }

    /// <summary>
    /// The result is simply AllUsers order, so the first tutorial user always moves first.
    /// </summary>
    public void BroadcastOrderResult()
    {
        ntf_select_player_turn_order_result msg = new ntf_select_player_turn_order_result();
        for (int i = 0; i < this.GameStatus.UserCount; i++)
        {
            msg.user_order.Add(this.GameStatus.AllUsers[i].account_uid);
        }
        SendToClient(msg.msg_id, msg);
    }

    /// <summary>
    /// Opens the overlay hole over the named dice button, then requests the roll. If the name is
    /// not found, the overlay is left as it was.
    /// </summary>
    public void GameStep_ReadyRollingDice()
    {
        string TouchAreaName = "TG_TouchArea_RollDice_DiceRoll";
        TransfromRef TouchAreaTr = TransfromRef.Find(TouchAreaName);
        SetPartTouchArea(TouchAreaTr);

        TUT_DoAction(PlayerActionID.ROLLING_DICE, null);
    }

    public void GameStep_FinishRollingDice()
    {
        ActiveTouchPanel(false);
    }

    /// <summary>
    /// Params layout: skill-block count, the skill block ids, warning count, then one (Who,
    /// Warning, Block) triple per warning. Example: skills [5,9] and one warning (8770, w, 12) give
    /// [2,5,9,1,8770,(int)w,12].
    /// </summary>
    public void GameStep_ReadyActiveSkill(List<int> active_skill_block_list, List<BlockWarningInfo> warning_block_list)
    {
        List<long> Params = new List<long>();
        Params.Add(active_skill_block_list.Count);
        for (int i = 0; i < active_skill_block_list.Count; i++)
        {
            Params.Add(active_skill_block_list[i]);
        }
        Params.Add(warning_block_list.Count);
        for (int i = 0; i < warning_block_list.Count; i++)
        {
            Params.Add(warning_block_list[i].Who);
            Params.Add((int)warning_block_list[i].Warning);
            Params.Add(warning_block_list[i].Block);
        }

        string TouchAreaName = "TG_TouchArea_RollDice_ActiveSkill";
        TransfromRef TouchAreaTr = TransfromRef.Find(TouchAreaName);
        SetPartTouchArea(TouchAreaTr);

        TUT_DoAction(PlayerActionID.ROLLING_DICE, Params);
    }

    public void GameStep_FinishActiveSkill()
    {
        ActiveTouchPanel(false);
    }

    /// <summary>
    /// Forwards Params as the SELECT_BLOCK choices; the overlay is not reshaped here.
    /// </summary>
    public void GameStep_ReadySelectBlock(List<long> Params, Vector3 touch_area_position, Vector3 touch_area_size)
    {
        TutorialManager.Get().TUT_DoAction(PlayerActionID.SELECT_BLOCK, Params);
    }

    public void GameStep_FinishSelectBlock()
    {
        ActiveTouchPanel(false);
    }
    #endregion

    #region About Tutorial Chapter Flow
    /// <summary>
    /// Builds the game status and step queue first, then the UI overlay. A chapter of NONE builds
    /// only the overlay, and the empty step queue then makes Start throw.
    /// </summary>
    public void InitChapter(Chapter ch)
    {
        this.CurrentChapter = ch;

        switch (this.CurrentChapter)
        {
            case Chapter.CH_1: InitChapter_CH1(); break;
            case Chapter.CH_2: InitChapter_CH2(); break;
            case Chapter.CH_3: InitChapter_CH3(); break;
        }

        MakeRoot();
        MakeUntouchableArea();
        CreatePrefebComponent();
    }

    /// <summary>
    /// Builds two users from fixed data, both flagged as real users, and creates the status with
    /// game info 1. Card order matters: the start deal takes the first three cards in list order,
    /// assuming each id exists in GameDB.
    /// </summary>
    private void MakeGS_CH1()
    {
        List<user_info> all_users = new List<user_info>();

        #region User Info
        user_info user_data = null;

        // base info
        string user_name        = "CEO";
        int user_mcc_code       = 450;
        int user_uid            = 8770;
        int user_character_id   = 1002;
        GDE_TeamColor user_team_color = GDE_TeamColor.BLUE;
        int user_dice_id        = 1;
        long user_start_poly    = CH1_START_MONEY;
        List<int> user_starcard_ids = new List<int>();
        user_starcard_ids.Add(603);
        user_starcard_ids.Add(601);
        user_starcard_ids.Add(602);
        user_starcard_ids.Add(604);
        user_starcard_ids.Add(605);
        user_starcard_ids.Add(606);
        user_starcard_ids.Add(607);
        user_starcard_ids.Add(608);

        MakeTutorialUser(user_name, user_mcc_code, user_uid, user_character_id, user_team_color, user_dice_id, user_start_poly, user_starcard_ids, true, out user_data);
        all_users.Add(user_data);

        user_data = null;

        // base info
        user_name = "John";
        user_mcc_code = 450;
        user_uid = 8989;
        user_character_id = 1001;
        user_team_color = GDE_TeamColor.RED;
        user_dice_id = 6;
        user_start_poly = CH1_START_MONEY;
        user_starcard_ids = new List<int>();
        user_starcard_ids.Add(608);
        user_starcard_ids.Add(607);
        user_starcard_ids.Add(606);
        user_starcard_ids.Add(605);
        user_starcard_ids.Add(604);
        user_starcard_ids.Add(603);
        user_starcard_ids.Add(602);
        user_starcard_ids.Add(601);

        MakeTutorialUser(user_name, user_mcc_code, user_uid, user_character_id, user_team_color, user_dice_id, user_start_poly, user_starcard_ids, true, out user_data);
        all_users.Add(user_data);
        #endregion

        MakeGameStatus(1, all_users);
       
    }

    /// <summary>
    /// Eighteen steps, run in the order they are added.
    /// </summary>
    private void InitChapter_CH1()
    {
        MakeGS_CH1();

        AddStep(TutorialStepID.CH1_STEP_01, new TutorialStep_Ch1_Step01());
        AddStep(TutorialStepID.CH1_STEP_02, new TutorialStep_Ch1_Step02());
        AddStep(TutorialStepID.CH1_STEP_03, new TutorialStep_Ch1_Step03());
        AddStep(TutorialStepID.CH1_STEP_04, new TutorialStep_Ch1_Step04());
        AddStep(TutorialStepID.CH1_STEP_05, new TutorialStep_Ch1_Step05());
        AddStep(TutorialStepID.CH1_STEP_06, new TutorialStep_Ch1_Step06());
        AddStep(TutorialStepID.CH1_STEP_07, new TutorialStep_Ch1_Step07());
        AddStep(TutorialStepID.CH1_STEP_08, new TutorialStep_Ch1_Step08());
        AddStep(TutorialStepID.CH1_STEP_09, new TutorialStep_Ch1_Step09());
        AddStep(TutorialStepID.CH1_STEP_10, new TutorialStep_Ch1_Step10());
        AddStep(TutorialStepID.CH1_STEP_11, new TutorialStep_Ch1_Step11());
        AddStep(TutorialStepID.CH1_STEP_12, new TutorialStep_Ch1_Step12());
        AddStep(TutorialStepID.CH1_STEP_13, new TutorialStep_Ch1_Step13());
        AddStep(TutorialStepID.CH1_STEP_14, new TutorialStep_Ch1_Step14());
        AddStep(TutorialStepID.CH1_STEP_15, new TutorialStep_Ch1_Step15());
        AddStep(TutorialStepID.CH1_STEP_16, new TutorialStep_Ch1_Step16());
        AddStep(TutorialStepID.CH1_STEP_17, new TutorialStep_Ch1_Step17());
        AddStep(TutorialStepID.CH1_STEP_18, new TutorialStep_Ch1_Step18());
    }

    /// <summary>
    /// Same user layout as chapter one, with chapter-two money and a different card order, which
    /// changes the three cards dealt at the start.
    /// </summary>
    private void MakeGS_CH2()
    {
        List<user_info> all_users = new List<user_info>();

        #region User Info

        user_info user_data = null;

        string user_name =  "CEO";
        int user_mcc_code = 450;
        int user_uid = 8770;
        int user_character_id = 1002;
        GDE_TeamColor user_team_color = GDE_TeamColor.BLUE;
        int user_dice_id = 1;
        long user_start_poly = CH2_START_MONEY;
        List<int> user_starcard_ids = new List<int>();
        user_starcard_ids.Add(602);
        user_starcard_ids.Add(603);
        user_starcard_ids.Add(604);
        user_starcard_ids.Add(605);
        user_starcard_ids.Add(606);
        user_starcard_ids.Add(607);
        user_starcard_ids.Add(608);
        user_starcard_ids.Add(601);
        
        MakeTutorialUser(user_name, user_mcc_code, user_uid, user_character_id, user_team_color, user_dice_id, user_start_poly, user_starcard_ids, true, out user_data);
        all_users.Add(user_data);

        user_data = null;

        user_name = "John";
        user_mcc_code = 450;
        user_uid = 8989;
        user_character_id = 1001;
        user_team_color = GDE_TeamColor.RED;
        user_dice_id = 6;
        user_start_poly = CH2_START_MONEY;
        user_starcard_ids = new List<int>();
        user_starcard_ids.Add(606);
        user_starcard_ids.Add(605);
        user_starcard_ids.Add(604);
        user_starcard_ids.Add(603);
        user_starcard_ids.Add(602);
        user_starcard_ids.Add(601);
        user_starcard_ids.Add(608);
        user_starcard_ids.Add(607);

        MakeTutorialUser(user_name, user_mcc_code, user_uid, user_character_id, user_team_color, user_dice_id, user_start_poly, user_starcard_ids, true, out user_data);
        all_users.Add(user_data);

        #endregion
        
        MakeGameStatus(1, all_users);
    }

    /// <summary>
    /// Twelve steps, run in the order they are added.
    /// </summary>
    private void InitChapter_CH2()
    {
        MakeGS_CH2();

        AddStep(TutorialStepID.CH2_STEP_01, new TutorialStep_Ch2_Step01());
        AddStep(TutorialStepID.CH2_STEP_02, new TutorialStep_Ch2_Step02());
        AddStep(TutorialStepID.CH2_STEP_03, new TutorialStep_Ch2_Step03());
        AddStep(TutorialStepID.CH2_STEP_04, new TutorialStep_Ch2_Step04());
        AddStep(TutorialStepID.CH2_STEP_05, new TutorialStep_Ch2_Step05());
        AddStep(TutorialStepID.CH2_STEP_06, new TutorialStep_Ch2_Step06());
        AddStep(TutorialStepID.CH2_STEP_07, new TutorialStep_Ch2_Step07());
        AddStep(TutorialStepID.CH2_STEP_08, new TutorialStep_Ch2_Step08());
        AddStep(TutorialStepID.CH2_STEP_09, new TutorialStep_Ch2_Step09());
        AddStep(TutorialStepID.CH2_STEP_10, new TutorialStep_Ch2_Step10());
        AddStep(TutorialStepID.CH2_STEP_11, new TutorialStep_Ch2_Step11());
        AddStep(TutorialStepID.CH2_STEP_12, new TutorialStep_Ch2_Step12());
    }

    /// <summary>
    /// Same user layout as the other chapters, with chapter-three money and a different set of star
    /// card ids for each user.
    /// </summary>
    private void MakeGS_CH3()
    {
        List<user_info> all_users = new List<user_info>();

        #region User Info
        user_info user_data = null;

        // base info
        string user_name = "CEO";
        int user_mcc_code = 450;
        int user_uid = 8770;
        int user_character_id = 1002;
        GDE_TeamColor user_team_color = GDE_TeamColor.BLUE;
        int user_dice_id = 1;
        long user_start_poly = CH3_START_MONEY;
        List<int> user_starcard_ids = new List<int>();
        user_starcard_ids.Add(30107);
        user_starcard_ids.Add(40105);
        user_starcard_ids.Add(40101);
        user_starcard_ids.Add(40102);
        user_starcard_ids.Add(40103);
        user_starcard_ids.Add(40104);
        user_starcard_ids.Add(30303);
        user_starcard_ids.Add(30102);

        MakeTutorialUser(user_name, user_mcc_code, user_uid, user_character_id, user_team_color, user_dice_id, user_start_poly, user_starcard_ids, true, out user_data);
        all_users.Add(user_data);

        user_data = null;

        // base info
        user_name = "John";
        user_mcc_code = 450;
        user_uid = 8989;
        user_character_id = 1001;
        user_team_color = GDE_TeamColor.RED;
        user_dice_id = 6;
        user_start_poly = CH3_START_MONEY;
        user_starcard_ids = new List<int>();
        user_starcard_ids.Add(206);
        user_starcard_ids.Add(207);
        user_starcard_ids.Add(10101);
        user_starcard_ids.Add(10102);
        user_starcard_ids.Add(20101);
        user_starcard_ids.Add(20102);
        user_starcard_ids.Add(20104);
        user_starcard_ids.Add(20105);

        MakeTutorialUser(user_name, user_mcc_code, user_uid, user_character_id, user_team_color, user_dice_id, user_start_poly, user_starcard_ids, true, out user_data);
        all_users.Add(user_data);

        #endregion

        MakeGameStatus(1, all_users);
    }

    /// <summary>
    /// Sixteen steps, run in the order they are added.
    /// </summary>
    private void InitChapter_CH3()
    {
        MakeGS_CH3();

        AddStep(TutorialStepID.CH3_STEP_01, new TutorialStep_Ch3_Step01());
        AddStep(TutorialStepID.CH3_STEP_02, new TutorialStep_Ch3_Step02());
        AddStep(TutorialStepID.CH3_STEP_03, new TutorialStep_Ch3_Step03());
        AddStep(TutorialStepID.CH3_STEP_04, new TutorialStep_Ch3_Step04());
        AddStep(TutorialStepID.CH3_STEP_05, new TutorialStep_Ch3_Step05());
        AddStep(TutorialStepID.CH3_STEP_06, new TutorialStep_Ch3_Step06());
        AddStep(TutorialStepID.CH3_STEP_07, new TutorialStep_Ch3_Step07());
        AddStep(TutorialStepID.CH3_STEP_08, new TutorialStep_Ch3_Step08());
        AddStep(TutorialStepID.CH3_STEP_09, new TutorialStep_Ch3_Step09());
        AddStep(TutorialStepID.CH3_STEP_10, new TutorialStep_Ch3_Step10());
        AddStep(TutorialStepID.CH3_STEP_11, new TutorialStep_Ch3_Step11());
        AddStep(TutorialStepID.CH3_STEP_12, new TutorialStep_Ch3_Step12());
        AddStep(TutorialStepID.CH3_STEP_13, new TutorialStep_Ch3_Step13());
        AddStep(TutorialStepID.CH3_STEP_14, new TutorialStep_Ch3_Step14());
        AddStep(TutorialStepID.CH3_STEP_15, new TutorialStep_Ch3_Step15());
        AddStep(TutorialStepID.CH3_STEP_16, new TutorialStep_Ch3_Step16());
    }
    #endregion

    /// <summary>
    /// Delivers the message at once, on the caller's thread, through dispatch_g2c. Its success
    /// result is discarded.
    /// </summary>
    public void SendToClient(message_id id, object msg)
    {
        dispatch_g2c(id, msg);
    }

    /// <summary>
    /// The entry point for player replies. Only rep_player_action is handled; other ids fall
    /// through silently.
    /// </summary>
    public void SendToServer(message_id id, object msg)
    {
        dispatch_c2g(id, msg);
    }

    /// <summary>
    /// The reply goes to whichever step is running; with no running step it is dropped. The method
    /// returns true in every case.
    /// </summary>
    private bool dispatch_c2g(message_id id, object msg)
    {
        switch (id) 
        {
            case message_id.rep_player_action : 
                if (null != RunningStep)
                {
                    RunningStep.OnNetEvent_PlayerAction(msg as common.protocol.c2g.rep_player_action);
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Maps each message id to its GameManager handler. Unlisted ids are logged and return false.
    /// </summary>
    private bool dispatch_g2c(message_id id, object msg)
    {
        switch (id) 
        {
			case message_id.ntf_cheat_list : GameManager.Get().OnNetEvent_GetCheatList(msg as ntf_cheat_list); break;    
			case message_id.ntf_ready_game : GameManager.Get().OnNetEvent_ReadyGame(msg as ntf_ready_game); break;                  
			case message_id.ntf_show_all_player : GameManager.Get().OnNetEvent_ShowAllPlayer(msg as ntf_show_all_player); break;     
			case message_id.ntf_select_player_turn_order : GameManager.Get().OnNetEvent_TurnOrderSelect(msg as ntf_select_player_turn_order); break;
			case message_id.ntf_select_player_turn_order_result : GameManager.Get().OnNetEvent_TurnOrderResult(msg as ntf_select_player_turn_order_result); break;
			case message_id.ntf_start_game : GameManager.Get().OnNetEvent_StartGame(msg as ntf_start_game); break;  
			case message_id.req_player_action : GameManager.Get().OnNetEvent_PlayerAction_Request(msg as req_player_action); break; 
			case message_id.rep_player_action_result : GameManager.Get().OnNetEvent_PlayerAction_Result(msg as rep_player_action_result); break;
			case message_id.ntf_player_action : GameManager.Get().OnNetEvent_PlayerAction_OtherPlayer(msg as ntf_player_action); break;  
			case message_id.ntf_player_action_result : GameManager.Get().OnNetEvent_PlayerAction_Result_OtherPlayer(msg as ntf_player_action_result); break;
			case message_id.ntf_auto_play : GameManager.Get().OnNetEvent_AutoPlay(msg as ntf_auto_play); break;
			case message_id.ntf_emoticon : GameManager.Get().OnNetEvent_Emoticon(msg as ntf_emoticon); break;    
			case message_id.ntf_exit_game :
	            {
	                ntf_exit_game exit_msg = msg as ntf_exit_game;
	                // An exit notice for another user is ignored; only the local player is sent
	                // back to the lobby.
	                if (exit_msg.user_id == GameManager.Get().MyID)
	                {
	                    GameManager.Get().GoToLobby();
	                }
	                break;
	            } 
			case message_id.ntf_game_operation : GameManager.Get().OnNetEvent_GameOperation(msg as ntf_game_operation); break;      
			case message_id.ntf_verify_gamestatus : GameManager.Get().OnNetEvent_Verify_Gamestatus(msg as ntf_verify_gamestatus); break;
			case message_id.ntf_system_message : GameManager.Get().OnNetEvent_SystemMsg(msg as ntf_system_message); break;
			case message_id.ntf_game_reward : GameManager.Get().OnNetEvent_GameReward(msg as ntf_game_reward); break;
            case message_id.ntf_system_message_cheat : GameManager.Get().OnNetEvent_SystemCheatMsg(msg as ntf_system_message_cheat); break;
            case message_id.ntf_system_message_error :
                {
                    ntf_system_message_error error_msg = msg as ntf_system_message_error;
                    // Shows the error text in a popup with a single OK button and the title
                    // "Server Error".
                    UICommon_Popup.Show(null, "Server Error", error_msg.msg, EMessageButtonType.OK, string.Empty, string.Empty);
                    break;
                }
            default:
                {
                    common.log.error("NetProcessor_Game.dispatch_game_running_msg() ==> Ignored Msg id ={0}", id);
                    return false;
                }
        }
        return true;
    }
}
