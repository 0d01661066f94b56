using System.Collections.Generic;

using common.dto.game;
using common.logic.game;

/// <summary>
/// The client's copy of the board: taken whole from the game server's game_status (start, verify,
/// re-enter) and kept up to date by applying each game operation's state change as it is played.
/// </summary>
public class ClientGameStatus : GameStatus
{
	/// <summary>
	/// Set only by PLAYER_TURN_START; In_FromNetData leaves it alone, so after a re-enter it keeps
	/// its last value until the next turn starts.
	/// </summary>
	public int TurnNo { get; private set; }

	/// <summary>
	/// Both lists are emptied first, so the message ends up holding this board's players and blocks
	/// and nothing it carried before.
	/// </summary>
	public void Out_ToNetData(ref game_status out_status)
	{
		out_status.@global = Global;
		out_status.players.Clear();
		foreach (game_status_player player in AllPlayers.Values)
			out_status.players.Add(player);
		out_status.blocks.Clear();
		foreach (game_status_block block in AllBlocks.Values)
			out_status.blocks.Add(block);
	}

	// The server's state replaces the players, blocks and globals; the users stay as ready_game gave them.
	public void In_FromNetData(game_status in_status)
	{
		// A message with no global part still leaves Global non-null, because the tax, tax bank
		// and minigame operations write into it without checking.
		Global = in_status.@global ?? new game_status_global();
		// The maps are rebuilt by key, so a user_id or block id sent twice keeps the last entry.
		AllPlayers.Clear();
		foreach (game_status_player player in in_status.players)
			AllPlayers[player.user_id] = player;
		AllBlocks.Clear();
		foreach (game_status_block block in in_status.blocks)
			AllBlocks[block.id] = block;
	}

	/// <summary>
	/// The state change one operation makes; the animation of it is GameManager's. Operations that
	/// change nothing here (messages, effects) are left alone.
	/// </summary>
	public void ApplyGameOperation(GameOperationID OptID, List<long> Params)
	{
		// These locals are shared by every case and filled by reference. A case reads only what
		// its own parser set.
		long who = 0, who_to = 0, starcard = 0, money = 0, total = 0;
		int block_id = 0, dest_id = 0, value = 0, count = 0;
		GDE_ConcertHallGrade grade = GDE_ConcertHallGrade.None;
		List<int> blocks = new List<int>();
		List<long> cards = new List<long>();

		switch (OptID)
		{
			case GameOperationID.PLAYER_TURN_START:
				GameOperationParam.ParseParam_PLAYER_TURN_START(Params, ref who, ref value);
				TurnNo = value;
				break;
			case GameOperationID.PLAYER_BANKRUPTCY:
				GameOperationParam.ParseParam_PLAYER_BANKRUPTCY(Params, ref who);
				// An id the board does not know is skipped, here and in every setter below. The
				// operation is then dropped, and nothing is thrown.
				if (GetUserInfo(who) != null)
					GetUserInfo(who).bankruptcy = true;
				break;
			case GameOperationID.DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY:
				GameOperationParam.ParseParam_DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY(Params, ref who, ref money, ref total, ref blocks);
				SetMoney(who, money, total);
				blocks.ForEach(ClearBlock);
				break;

			case GameOperationID.MOVEPLAYER:
			{
				WhyMove why = WhyMove.NONE;
				List<MovePassEvent> events = new List<MovePassEvent>();
				// The passed-square events are parsed, but only the destination is kept. Showing
				// the walk is left to GameManager.
				GameOperationParam.ParseParam_MOVEPLAYER(Params, ref why, ref who, ref dest_id, ref events);
				SetBlock(who, dest_id);
				break;
			}
			case GameOperationID.MOVEPLAYER_DIRECT:
			{
				WhyMove why = WhyMove.NONE;
				GameOperationParam.ParseParam_MOVEPLAYER_DIRECT(Params, ref why, ref who, ref dest_id);
				SetBlock(who, dest_id);
				break;
			}
			case GameOperationID.MOVEPLAYER_IMMEDIATELY:
				GameOperationParam.ParseParam_MOVEPLAYER_IMMEDIATELY(Params, ref who, ref dest_id);
				SetBlock(who, dest_id);
				break;
			case GameOperationID.TELEPORT_PLAYER_SKILL:
			case GameOperationID.TELEPORT_PLAYER_SKILL_KNOCKBACK:
			{
				WhyTeleport why = WhyTeleport.NONE;
				GameOperationParam.ParseParam_TELEPORT_PLAYER_SKILL(Params, ref who, ref dest_id, ref why);
				SetBlock(who, dest_id);
				break;
			}
			case GameOperationID.SET_WORLD_TOUR_COUNT:
				GameOperationParam.ParseParam_SET_WORLD_TOUR_COUNT(Params, ref who, ref value);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).world_tour_count = value;
				break;

			case GameOperationID.GIVE_MONEY:
			case GameOperationID.TAKE_MONEY:
			case GameOperationID.TAKEGIVE_MONEY:
			{
				WhatMoney why = WhatMoney.NONE;
				List<TakeGiveMoneyInfo> from = new List<TakeGiveMoneyInfo>(), to = new List<TakeGiveMoneyInfo>();
				if (OptID == GameOperationID.GIVE_MONEY)
					GameOperationParam.ParseParam_GIVE_MONEY(Params, ref why, ref to);
				else if (OptID == GameOperationID.TAKE_MONEY)
					GameOperationParam.ParseParam_TAKE_MONEY(Params, ref why, ref from);
				else
					GameOperationParam.ParseParam_TAKEGIVE_MONEY(Params, ref why, ref from, ref to);
				// Money messages carry balances, not deltas, so applying one twice gives the same
				// result. Takers come first, then receivers. If a user is in both lists, the
				// receiver's entry is written last and wins.
				from.AddRange(to);
				foreach (TakeGiveMoneyInfo info in from)
					SetMoney(info.Who, info.Money, info.TotalMoney);
				break;
			}

			case GameOperationID.HOST_CONCERTHALL:
				GameOperationParam.ParseParam_HOST_CONCERTHALL(Params, ref who, ref block_id, ref starcard, ref grade);
				SetHall(block_id, who, starcard, grade);
				break;
			case GameOperationID.MAKE_GHOSTCITY_FOR_GAMESTART:
				GameOperationParam.ParseParam_MAKE_GHOSTCITY_FOR_GAMESTART(Params, ref who, ref block_id, ref starcard, ref grade);
				SetHall(block_id, who, starcard, grade);
				break;
			case GameOperationID.TAKEOVER_CONCERTHALL:
				GameOperationParam.ParseParam_TAKEOVER_CONCERTHALL(Params, ref who, ref block_id, ref starcard, ref grade);
				SetHall(block_id, who, starcard, grade);
				break;
			case GameOperationID.UGRADE_CONCERTHALL:
				// Only the grade changes. The owner and the star card stay.
				GameOperationParam.ParseParam_UGRADE_CONCERTHALL(Params, ref who, ref block_id, ref grade);
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).current_grade = grade;
				break;
			case GameOperationID.DOWNGRADE_CONCERTHALL:
				GameOperationParam.ParseParam_DOWNGRADE_CONCERTHALL(Params, ref who, ref block_id, ref grade);
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).current_grade = grade;
				break;
			case GameOperationID.DISPOSAL_CONCERTHALL:
				GameOperationParam.ParseParam_DISPOSAL_CONCERTHALL(Params, ref blocks);
				blocks.ForEach(ClearBlock);
				break;
			case GameOperationID.TRANSFER_CONCERTHALL:
				GameOperationParam.ParseParam_TRANSFER_CONCERTHALL(Params, ref who, ref who_to, ref block_id);
				// Only the owner changes. The grade, star card, award and buffs stay with the
				// square.
				SetOwner(block_id, who_to);
				break;
			case GameOperationID.EXCHANGE_CONCERTHALL:
				GameOperationParam.ParseParam_EXCHANGE_CONCERTHALL(Params, ref who, ref block_id, ref dest_id);
				// Exchange and move are both a swap of the two entries. A move onto an empty
				// square swaps with that square's empty entry.
				SwapBlocks(block_id, dest_id);
				break;
			case GameOperationID.MOVE_CONCERTHALL:
				GameOperationParam.ParseParam_MOVE_CONCERTHALL(Params, ref who, ref block_id, ref dest_id);
				SwapBlocks(block_id, dest_id);
				break;

			case GameOperationID.BUILD_RESORT:
				GameOperationParam.ParseParam_BUILD_RESORT(Params, ref who, ref block_id);
				SetOwner(block_id, who);
				break;
			case GameOperationID.DISPOSAL_RESORT:
				GameOperationParam.ParseParam_DISPOSAL_RESORT(Params, ref blocks);
				blocks.ForEach(ClearBlock);
				break;
			case GameOperationID.TRANSFER_RESORT:
				GameOperationParam.ParseParam_TRANSFER_RESORT(Params, ref who, ref who_to, ref block_id);
				SetOwner(block_id, who_to);
				break;
			case GameOperationID.UPDATE_RESORT_VISIT_COUNT:
				GameOperationParam.ParseParam_UPDATE_RESORT_VISIT_COUNT(Params, ref block_id, ref value, ref count);
				if (GetBlockStatus(block_id) != null)
				{
					GetBlockStatus(block_id).resort_visit_count = value;
					GetBlockStatus(block_id).resort_power_up_count = count;
				}
				break;

			case GameOperationID.OPEN_AWARD:
				GameOperationParam.ParseParam_OPEN_AWARD(Params, ref who, ref block_id, ref value, ref dest_id);
				// The award leaves dest_id and lands on block_id. Example: from square 4 to square
				// 9 with value 2 sets square 4's count to 0 and square 9's to 2.
				if (dest_id != block_id && GetBlockStatus(dest_id) != null)
					GetBlockStatus(dest_id).award_count = 0;
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).award_count = value;
				break;
			case GameOperationID.CANCLE_AWARD:
				GameOperationParam.ParseParam_CANCLE_AWARD(Params, ref who, ref block_id);
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).award_count = 0;
				break;

			case GameOperationID.GET_STARTCARD:
				GameOperationParam.ParseParam_GET_STARTCARD(Params, ref who, ref cards);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).hold_star_card.AddRange(cards);
				break;
			case GameOperationID.REMOVE_STARCARD:
				GameOperationParam.ParseParam_REMOVE_STARCARD(Params, ref who, ref cards);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).hold_star_card.RemoveAll(cards.Contains);
				break;

			case GameOperationID.APPLY_BUFF_TO_PLAYER:
			{
				int buff_grade = 0, parameter = 0;
				GameOperationParam.ParseParam_APPLY_BUFF_TO_PLAYER(Params, ref who, ref who_to, ref value, ref buff_grade, ref parameter, ref count);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).current_buff = new game_status_buff { caster_id = who_to, buff_id = value, buff_grade = buff_grade, parameter = parameter, remain_turn = count };
				break;
			}
			case GameOperationID.REMOVE_BUFF_FROM_PLAYER:
				GameOperationParam.ParseParam_REMOVE_BUFF_FROM_PLAYER(Params, ref who, ref value);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).current_buff = new game_status_buff();
				break;
			case GameOperationID.REDUCE_BUFF_REMAIN_TURN_PLAYER:
				GameOperationParam.ParseParam_REDUCE_BUFF_REMAIN_TURN_PLAYER(Params, ref who, ref value, ref count);
				// The server's remaining count is copied in; nothing is counted down here.
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).current_buff.remain_turn = count;
				break;
			case GameOperationID.APPLY_BUFF_TO_BLOCK:
			{
				List<ApplyBlockBuffInfo> infos = new List<ApplyBlockBuffInfo>();
				GameOperationParam.ParseParam_APPLY_BUFF_TO_BLOCK(Params, ref infos);
				foreach (ApplyBlockBuffInfo info in infos)
					if (GetBlockStatus(info.BlockID) != null)
						GetBlockStatus(info.BlockID).current_buff = new game_status_buff { caster_id = info.CasterID, buff_id = info.BuffID, buff_grade = info.BuffGrade, parameter = info.Parameter, remain_turn = info.RemainTurn };
				break;
			}
			case GameOperationID.REMOVE_BUFF_FROM_BLOCK:
				GameOperationParam.ParseParam_REMOVE_BUFF_FROM_BLOCK(Params, ref block_id, ref value);
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).current_buff = new game_status_buff();
				break;
			case GameOperationID.REDUCE_BUFF_REMAIN_TURN_BLOCK:
				GameOperationParam.ParseParam_REDUCE_BUFF_REMAIN_TURN_BLOCK(Params, ref block_id, ref value, ref count);
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).current_buff.remain_turn = count;
				break;
			case GameOperationID.APPLY_PASSIVE_BUFF_TO_BLOCK:
			{
				ApplyBlockBuffInfo info = new ApplyBlockBuffInfo();
				GameOperationParam.ParseParam_APPLY_PASSIVE_BUFF_TO_BLOCK(Params, ref info);
				if (GetBlockStatus(info.BlockID) != null)
					GetBlockStatus(info.BlockID).current_passive_buff = new game_status_buff { caster_id = info.CasterID, buff_id = info.BuffID, buff_grade = info.BuffGrade, parameter = info.Parameter, remain_turn = info.RemainTurn, starcard_uid = info.StarCardUID };
				break;
			}
			case GameOperationID.REMOVE_PASSIVE_BUFF_FROM_BLOCK:
				GameOperationParam.ParseParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(Params, ref block_id, ref value);
				if (GetBlockStatus(block_id) != null)
					GetBlockStatus(block_id).current_passive_buff = new game_status_buff();
				break;
			case GameOperationID.APPLY_PASSIVE_BUFF_TO_PLAYER:
				GameOperationParam.ParseParam_APPLY_PASSIVE_BUFF_TO_PLAYER(Params, ref who, ref value, ref block_id);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).current_passive_buff.Add(new player_passive_buff { buff_id = value, host_block_id = block_id });
				break;
			case GameOperationID.REMOVE_PASSIVE_BUFF_FROM_PLAYER:
				GameOperationParam.ParseParam_REMOVE_PASSIVE_BUFF_FROM_PLAYER(Params, ref who, ref value, ref block_id);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).current_passive_buff.RemoveAll(b => b.buff_id == value && b.host_block_id == block_id);
				break;

			case GameOperationID.STORE_SMCARD:
				GameOperationParam.ParseParam_STORE_SMCARD(Params, ref who, ref value);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).hold_sm_card = value;
				break;
			case GameOperationID.REMOVE_SMCARD:
				GameOperationParam.ParseParam_REMOVE_SMCARD(Params, ref who, ref value);
				if (GetPlayerStatus(who) != null)
					GetPlayerStatus(who).hold_sm_card = 0;
				break;

			case GameOperationID.OPEN_TAX_FREE_CHANCE:
				GameOperationParam.ParseParam_OPEN_TAX_FREE_CHANCE(Params, ref value, ref money);
				// The money parsed with the chance is not stored on the board.
				Global.tax_free_chance_stage_dice_no = value;
				break;
			case GameOperationID.CLOSE_TAX_FREE_CHANCE:
				Global.tax_free_chance_stage_dice_no = 0;
				break;
			case GameOperationID.SET_TAXBANK_DATA:
				GameOperationParam.ParseParam_SET_TAXBANK_DATA(Params, ref money, ref value);
				Global.tax_bank_money = money;
				Global.tax_bank_pay_count = value;
				break;

			case GameOperationID.OPEN_START_MINIGAME:
				GameOperationParam.ParseParam_OPEN_START_MINIGAME(Params, ref who, ref who_to, ref money);
				SetMiniGame(who, who_to, money);
				break;
			case GameOperationID.NEXT_START_MINIGAME:
				GameOperationParam.ParseParam_NEXT_START_MINIGAME(Params, ref who, ref who_to, ref money);
				SetMiniGame(who, who_to, money);
				break;
			case GameOperationID.CLOSE_MINGAME:
				// All zeros means no minigame is open.
				SetMiniGame(0, 0, 0);
				break;

			case GameOperationID.SET_MONOPOLY:
			case GameOperationID.CLEAR_MONOPOLY:
				if (OptID == GameOperationID.SET_MONOPOLY)
					GameOperationParam.ParseParam_SET_MONOPOLY(Params, ref blocks);
				else
					GameOperationParam.ParseParam_CLEAR_MONOPOLY(Params, ref blocks);
				foreach (int id in blocks)
					if (GetBlockStatus(id) != null)
						GetBlockStatus(id).is_monopoly = OptID == GameOperationID.SET_MONOPOLY;
				// Operation ids with no case here change nothing on the board.
				break;
		}
	}

	void SetBlock(long who, int block_id)
	{
		if (GetPlayerStatus(who) != null)
			GetPlayerStatus(who).current_block_id = block_id;
	}

	void SetMoney(long who, long money, long total)
	{
		game_status_player player = GetPlayerStatus(who);
		if (player != null)
		{
			player.money = money;
			player.money_total = total;
		}
	}

	void SetOwner(int block_id, long owner)
	{
		if (GetBlockStatus(block_id) != null)
			GetBlockStatus(block_id).owner_user_id = owner;
	}

	void SetHall(int block_id, long owner, long starcard, GDE_ConcertHallGrade grade)
	{
		game_status_block block = GetBlockStatus(block_id);
		if (block != null)
		{
			block.owner_user_id = owner;
			block.star_card_instance_id = starcard;
			block.current_grade = grade;
		}
	}

	void ClearBlock(int block_id)
	{
		// The square keeps only its id, and every other field goes back to its default. An id with
		// no entry is not added.
		if (GetBlockStatus(block_id) != null)
			AllBlocks[block_id] = new game_status_block { id = block_id };
	}

	// Two squares trade what is built on them (owner, grade, star card, award); the squares stay put.
	void SwapBlocks(int lhs, int rhs)
	{
		game_status_block l = GetBlockStatus(lhs), r = GetBlockStatus(rhs);
		if (l == null || r == null)
			return;
		// The ids are rewritten so that each entry matches the key it moves to, which
		// Out_ToNetData then sends. Example: swapping squares 3 and 7 puts the former 7 entry
		// under key 3 with id 3. If either square is missing, nothing is swapped.
		l.id = rhs;
		r.id = lhs;
		AllBlocks[lhs] = r;
		AllBlocks[rhs] = l;
	}

	void SetMiniGame(long attacker, long defenser, long money)
	{
		Global.minigame_attacker = attacker;
		Global.minigame_defenser = defenser;
		Global.minigame_money = money;
	}
}
