using UnityEngine;

/// <summary>
/// The dice total that takes the player to one square, shown over that square.
/// </summary>
public class UIComponent_HUD_DiceStepWindow_DiceStepInfo : MonoBehaviour
{
	public int Step { get; private set; }
	public BlockBase TargetBlock { get; private set; }

	public void ShowStepInfo(int Step, long UserID, BlockBase TargetBlock)
	{
		this.Step = Step;
		this.TargetBlock = TargetBlock;
		transform.position = TargetBlock.transform.position;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Step_Text", Step.ToString());
		gameObject.SetActive(true);
	}

	public void HideStepInfo()
	{
		gameObject.SetActive(false);
	}
}
