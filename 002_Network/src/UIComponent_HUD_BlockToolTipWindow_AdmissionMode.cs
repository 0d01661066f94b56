using UnityEngine;

/// <summary>
/// What a square charges a visitor, over the square.
/// </summary>
public class UIComponent_HUD_BlockToolTipWindow_AdmissionMode : MonoBehaviour
{
	public int BlockID { get; private set; }

	public static UIComponent_HUD_BlockToolTipWindow_AdmissionMode CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_HUD_BlockToolTipWindow_AdmissionMode"));
		go.transform.SetParent(parent, false);
		// Created inactive, so OnEnable runs when it is shown, after InitData has set the square.
		go.SetActive(false);
		return go.GetComponent<UIComponent_HUD_BlockToolTipWindow_AdmissionMode>();
	}

	public void InitData(int BlockID)
	{
		this.BlockID = BlockID;
		transform.position = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID).transform.position;
	}

	void OnEnable()
	{
		BlockBase block = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID);
		// Squares that are not BlockNation show 0.
		long admission = (block is BlockNation) ? ((BlockNation)block).CalMoney_Admission() : 0;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		// Worked out on every enable, so showing the tip again shows the current charge.
		linker.SetMoney("Admission_Text", admission);
	}
}
