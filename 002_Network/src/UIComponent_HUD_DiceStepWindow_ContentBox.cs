using UnityEngine;

/// <summary>
/// The box over an owned square while the dice are thrown: what landing there costs.
/// </summary>
public class UIComponent_HUD_DiceStepWindow_ContentBox : MonoBehaviour
{
	public BlockBase OwnerBlock;

	void OnEnable()
	{
		BlockNation hall = OwnerBlock as BlockNation;
		if (hall == null)
			return;
		transform.position = hall.transform.position;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetMoney("Admission_Text", hall.CalMoney_Admission());
	}
}
