using UnityEngine;

using common.logic.game;

/// <summary>
/// A warning over a square the move may end on (a skill waits there, or the game may end).
/// </summary>
public class UIComponent_HUD_BlockWarning : MonoBehaviour
{
	public int BlockID { get; private set; }
	public WarningType Warning { get; private set; }

	public static UIComponent_HUD_BlockWarning CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_HUD_BlockWarning"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_HUD_BlockWarning>();
	}

	public void SetWarningType(int BlockID, WarningType Warning)
	{
		this.BlockID = BlockID;
		this.Warning = Warning;
		BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID);
		if (block != null)
			transform.position = block.transform.position;
		AnimationUtil.PlayAnimation(GetComponent<Animation>(), "BlockWarning_" + Warning, WrapMode.Loop);
	}

	public void EndWarning()
	{
		BlockID = 0;
	}
}
