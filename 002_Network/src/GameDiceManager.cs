using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every player's dice in a game, by account uid.
/// </summary>
public class GameDiceManager : AbstractGlobalInstance<GameDiceManager>
{
	Dictionary<long, GameDice> AllDice = new Dictionary<long, GameDice>();

	public static void CreateInstance()
	{
		if (Get() == null)
		{
			new GameObject("__MANAGER_DICE").AddComponent<GameDiceManager>();
		}
	}

	// A player joining again (a re-entered game) gets his new dice in place of the old.
	public void AddDice(long UserID, GameDice dice)
	{
		GameDice old;
		if (AllDice.TryGetValue(UserID, out old) && old != null)
			Destroy(old.gameObject);
		AllDice[UserID] = dice;
	}

	public GameDice GetDice(long UserID)
	{
		GameDice dice;
		return AllDice.TryGetValue(UserID, out dice) ? dice : null;
	}
}
