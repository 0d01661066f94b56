using UnityEngine;

/// <summary>
/// Over a concert hall: whether the star card there has a skill that will go off.
/// </summary>
public class UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode : MonoBehaviour
{
	public int BlockID { get; private set; }

	public static UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode"));
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		return go.GetComponent<UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode>();
	}

	public void InitData(int BlockID)
	{
		this.BlockID = BlockID;
		transform.position = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID).transform.position;
	}
}
