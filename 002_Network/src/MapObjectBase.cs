using UnityEngine;

using GDE_MapObjectType = GDS_ClientDefine.GDE_MapObjectType;

/// <summary>
/// A board decoration that is no square (centre stages, player cards); it dims with the board.
/// </summary>
public abstract class MapObjectBase : MonoBehaviour
{
	public ColorDownController ColorController = new ColorDownController();

	public abstract GDE_MapObjectType MapObjectType { get; }

	protected virtual void Awake()
	{
		ColorController.RegistAllTargetRenderers(new System.Collections.Generic.List<Renderer>(GetComponentsInChildren<Renderer>(true)));
	}

	public virtual void OnStartGame()
	{
	}

	public virtual void OnReStartGame()
	{
		OnStartGame();
	}

	public void SetColorDown()
	{
		ColorController.SetColorDown();
	}

	public void ReleaseColorDown()
	{
		ColorController.ReleaseColorDown();
	}

	protected common.logic.game.GameStatus Status
	{
		get { return AbstractGlobalInstance<GameManager>.Get().GameStatus; }
	}
}
