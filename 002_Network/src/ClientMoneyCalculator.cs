using common.logic.game;

/// <summary>
/// The board's money formulas applied to this game's squares and players.
/// </summary>
public class ClientMoneyCalculator
{
	// What an owned concert hall counts for in a player's total: its host price at its grade.
	public long CalMoney_CH_AssetPrice(int BlockID)
	{
		BlockNation block = Block(BlockID) as BlockNation;
		return (block == null) ? 0 : block.CalMoney_HostPrice_NoDicount(block.CH_Grade);
	}

	public long CalMoney_VC_BuildPrice(int BlockID)
	{
		return GameFormula.CalMoney_VC_BuildPrice(Block(BlockID).GetDB().BuildPrice);
	}

	public long CalMoney_VC_AssetPrice(int BlockID)
	{
		return CalMoney_VC_BuildPrice(BlockID);
	}

	public long CalMoney_VC_DisposalPrice(int BlockID)
	{
		return GameFormula.CalMoney_VC_DisposalPrice(Block(BlockID).GetDB().BuildPrice);
	}

	// The stake of a minigame is a share of the game's start money.
	public long CalMoney_MiniGame(long Attacker, long Defenser)
	{
		GDS_ClientDefine.GDS_GameInfo info = AbstractGlobalInstance<GameManager>.Get().GameStatus.GameInfo;
		return GameFormula.CalMoney_Minigame((long)(info.StartMoney * GameFormula.RATE_MINIGAME_REWARDRATE), 0, 0, 0f, 0, 0);
	}

	static BlockBase Block(int BlockID)
	{
		return AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID);
	}
}
