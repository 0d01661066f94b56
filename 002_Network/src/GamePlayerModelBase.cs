using UnityEngine;

/// <summary>
/// A player's piece on the board: it sorts in front of the square it stands on, the turn
/// player's piece in front of the others, and carries the player's effects.
/// </summary>
public class GamePlayerModelBase : DepthController
{
	protected GamePlayer Player;
	protected GameEffectManager EffectMgr;

	public int TurnOrder { get; private set; }

	public virtual void InitModel(GamePlayer player)
	{
		Player = player;
		EffectMgr = gameObject.AddComponent<GameEffectManager>();
		SetupAllDepthControlRenderers();
	}

	// Later turns sort behind: the turn player (order 0) is drawn over the others on a square.
	public void ControlRendererDepth(int BlockID, int TurnOrder)
	{
		BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID);
		int depth = (block == null) ? 0 : block.GetDB().BlockBaseDepth;
		ControlAllRendererDepth(depth + 10 - TurnOrder);
		foreach (DepthControlRenderer r in DepthControlRenderers)
			r.renderer.sortingLayerName = "Player";
	}

	public void ChangeSortingLayerForMoving()
	{
		foreach (DepthControlRenderer r in DepthControlRenderers)
			r.renderer.sortingLayerName = "MovingPlayer";
	}

	public virtual void OnTurnPlayerChanged(int ChangedTurnOrder)
	{
		TurnOrder = ChangedTurnOrder;
	}

	public void OnInvokeBuffEffect(int BuffID)
	{
		CreateEffect("Fx_Player_Buff_" + BuffID, 0f);
	}

	public void CreateEffect(string EffectName, float Delay)
	{
		EffectMgr.CreateEffect(EffectName, Delay);
	}

	public void StopEffect(string EffectName)
	{
		EffectMgr.StopEffect(EffectName);
	}
}
