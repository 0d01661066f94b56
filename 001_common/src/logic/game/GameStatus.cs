using System.Collections.Generic;

using GDS_ClientDefine;
using common.dto.game;

namespace common.logic.game
{
	/// <summary>
	/// One game's board as both ends keep it: the users in seat order, each player's state by
	/// account uid, each block's state by block id, and the shared tax bank and minigame state.
	/// </summary>
	public class GameStatus
	{
		public GDS_GameInfo GameInfo;
		public List<user_info> AllUsers = new List<user_info>();
		public Dictionary<long, game_status_player> AllPlayers = new Dictionary<long, game_status_player>();
		public Dictionary<int, game_status_block> AllBlocks = new Dictionary<int, game_status_block>();
		public game_status_global Global = new game_status_global();

		public bool IsTeamGame;

		public int UserCount { get { return AllUsers.Count; } }
		public int PlayerCount { get { return AllPlayers.Count; } }

		public user_info GetUserInfo(long account_uid)
		{
			return AllUsers.Find(x => x.account_uid == account_uid);
		}

		public user_info GetUserInfoByIndex(int index)
		{
			return AllUsers[index];
		}

		public game_status_player GetPlayerStatus(long account_uid)
		{
			game_status_player player;
			return AllPlayers.TryGetValue(account_uid, out player) ? player : null;
		}

		public game_status_block GetBlockStatus(int block_id)
		{
			game_status_block block;
			return AllBlocks.TryGetValue(block_id, out block) ? block : null;
		}

		public long GetTaxBankMoney()
		{
			return Global.tax_bank_money;
		}

		// Outside a team game only a player is on his own side; 0 (no owner) is on nobody's side.
		public bool IsSameTeam(long lhs, long rhs)
		{
			if (lhs <= 0 || rhs <= 0)
				return false;
			if (lhs == rhs)
				return true;
			if (!IsTeamGame)
				return false;
			game_status_player l = GetPlayerStatus(lhs), r = GetPlayerStatus(rhs);
			return l != null && r != null && l.team_color == r.team_color;
		}
	}
}
