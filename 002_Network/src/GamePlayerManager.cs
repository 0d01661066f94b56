using UnityEngine;
using System.Collections.Generic;

using common.dto.game;

/// <summary>
/// The players of the game on the board, by account uid. Seats follow the turn order once the
/// server has drawn it, and the users' order before.
/// </summary>
public class GamePlayerManager : AbstractGlobalInstance<GamePlayerManager>
{
	Dictionary<long, GamePlayer> AllPlayers = new Dictionary<long, GamePlayer>();

	public long MyAccountID { get; private set; }

	public static void CreateInstance()
	{
		if (Get() == null)
		{
			new GameObject("__MANAGER_PLAYER").AddComponent<GamePlayerManager>();
		}
	}

	public void CreateAllPlayers(long MyID, List<user_info> users)
	{
		MyAccountID = MyID;
		foreach (user_info user in users)
		{
			if (!AllPlayers.ContainsKey(user.account_uid))
				AllPlayers.Add(user.account_uid, GamePlayer.CreateGamePlayer(user, transform));
		}
		List<long> order = users.ConvertAll(u => u.account_uid);
		SetTurnOrder(order);
	}

	public void SetTurnOrder(List<long> order)
	{
		for (int i = 0; i < order.Count; ++i)
		{
			GamePlayer player = GetPlayer(order[i]);
			if (player != null)
				player.SetBoardPos(GameDefine.BoardPosition.POS_1P + i);
		}
	}

	public GamePlayer GetPlayer(long UserID)
	{
		GamePlayer player;
		return AllPlayers.TryGetValue(UserID, out player) ? player : null;
	}

	public GamePlayer GetMe()
	{
		return GetPlayer(MyAccountID);
	}

	public List<GamePlayer> GetAllPlayers()
	{
		return new List<GamePlayer>(AllPlayers.Values);
	}
}
