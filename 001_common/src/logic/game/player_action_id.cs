namespace common.logic.game
{
	/// <summary>
	/// What the game server asks one player to do in req_player_action; PlayerActionParam packs
	/// each action's choices. PLAYER_ACTION_DICE is the board's name for the dice roll.
	/// </summary>
	public enum PlayerActionID
	{
		NONE = 0,
		PLAYORDER_CARD_SELECT,
		ROLLING_DICE,
		SELECT_BLOCK,
		PLAYER_ACTION_DICE = ROLLING_DICE,
	}
}
