using UnityEngine;
using System.Collections.Generic;

using common.dto.game;

/// <summary>
/// One square of the board. What a square shows comes from the game status kept by GameManager,
/// found by BlockID; the square itself keeps only its links, attach points and effects.
/// </summary>
public abstract class BlockBase : MonoBehaviour
{
	public enum AttachPos
	{
		PLAYER,
		AWARDMARK,
		EFFECT,
	}

	public int BlockID { get; private set; }
	public BlockBase PreBlock { get; private set; }
	public BlockBase NextBlock { get; private set; }

	protected SpriteRenderer BlockSprite;
	protected GameEffectManager EffectMgr;
	protected List<BlockAttachObject> AttachObjects = new List<BlockAttachObject>();
	Dictionary<AttachPos, Transform> AttachPoints = new Dictionary<AttachPos, Transform>();

	public void SetBlockID(int id)
	{
		BlockID = id;
	}

	public GDS_ClientDefine.GDS_Block GetDB()
	{
		return common.util.singleton<common.GameDB>.instance.FindBlock(BlockID);
	}

	protected game_status_block Status
	{
		get
		{
			GameManager mgr = AbstractGlobalInstance<GameManager>.Get();
			return (mgr == null || mgr.GameStatus == null) ? null : mgr.GameStatus.GetBlockStatus(BlockID);
		}
	}

	#region Owner
	public long OwnerID
	{
		get { return (Status == null) ? 0 : Status.owner_user_id; }
	}

	public long GetBlockOwnerID()
	{
		return OwnerID;
	}

	// The ghost-city flag owner is no player, so it counts as no owner here.
	public bool HasOwner()
	{
		return OwnerID > 0 && OwnerID != common.logic.game.Const.SYSTEM_GHOSTCITY_OWNER_ID;
	}

	public GamePlayer Owner
	{
		get { return HasOwner() ? AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(OwnerID) : null; }
	}

	public long CH_StarCardInstID
	{
		get { return (Status == null) ? 0 : Status.star_card_instance_id; }
	}

	public int award_count
	{
		get { return (Status == null) ? 0 : Status.award_count; }
	}
	#endregion

	#region Map
	public void LinkBlocks(BlockBase pre, BlockBase next)
	{
		PreBlock = pre;
		NextBlock = next;
	}

	public virtual void OnMapCreated()
	{
		BlockSprite = GetComponent<SpriteRenderer>();
		foreach (AttachPos pos in System.Enum.GetValues(typeof(AttachPos)))
		{
			GameObject go = new GameObject("ATTACHPOS_" + pos);
			go.transform.SetParent(transform, false);
			AttachPoints[pos] = go.transform;
		}
	}

	public Transform GetAttachPos(AttachPos pos)
	{
		Transform tr;
		return AttachPoints.TryGetValue(pos, out tr) ? tr : transform;
	}

	// A player standing here: the seats fan out around the square so the pieces do not cover each other.
	public Vector3 GetPlayerPos(GameDefine.BoardPosition seat)
	{
		return GetAttachPos(AttachPos.PLAYER).position + new Vector3(((int)seat - 2.5f) * 0.2f, 0f, 0f);
	}

	public virtual void OnStartGame()
	{
	}

	public virtual void OnRestartGame()
	{
		OnStartGame();
	}

	void OnMouseUpAsButton()
	{
		AbstractGlobalInstance<GameMapManager>.Get().OnBlockTouched(BlockID);
	}
	#endregion

	#region Highlight
	public void SetSelectable(bool selectable)
	{
		SetColor(selectable ? Color.white : UIUtility.HexToColor(UIUtility.GRAY_HEX, 1f));
	}

	public void ClearSelectable()
	{
		SetColor(Color.white);
	}

	// Squares out of the dice's reach (step 0) are dimmed like unselectable ones.
	public void SetDiceStepHighlight(int step, bool selectable)
	{
		SetSelectable(step > 0 || selectable);
	}

	public void ClearDiceStepHighlight()
	{
		ClearSelectable();
	}

	void SetColor(Color color)
	{
		if (BlockSprite != null)
			BlockSprite.color = color;
		for (int i = 0; i < AttachObjects.Count; ++i)
		{
			if (color == Color.white)
				AttachObjects[i].ColorController.ReleaseColorDown();
			else
				AttachObjects[i].ColorController.SetColorDown();
		}
	}
	#endregion

	#region Attach & Effect
	public void AddBlockAttachObject(BlockAttachObject obj)
	{
		AttachObjects.Add(obj);
	}

	public void RemoveBlockAttachObject(BlockAttachObject obj)
	{
		AttachObjects.Remove(obj);
	}

	public void CreateEffect(string EffectName, float Delay = 0f)
	{
		if (EffectMgr == null)
			EffectMgr = gameObject.AddComponent<GameEffectManager>();
		EffectMgr.CreateEffect(EffectName, Delay);
	}

	public void StopEffect(string EffectName)
	{
		if (EffectMgr != null)
			EffectMgr.StopEffect(EffectName);
	}
	#endregion
}
