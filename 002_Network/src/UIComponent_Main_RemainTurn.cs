using UnityEngine;

/// <summary>
/// The turn the game is at, in the system menu.
/// </summary>
public class UIComponent_Main_RemainTurn : MonoBehaviour
{
	public void SetRemainTurn()
	{
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Turn_Text", AbstractGlobalInstance<GameManager>.Get().GameStatus.TurnNo.ToString());
	}
}
