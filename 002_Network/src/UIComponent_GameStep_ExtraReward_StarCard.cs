using UnityEngine;

/// <summary>
/// The extra star card a game paid, and how many of it.
/// </summary>
public class UIComponent_GameStep_ExtraReward_StarCard : MonoBehaviour
{
	public static UIComponent_GameStep_ExtraReward_StarCard CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_GameStep_ExtraReward_StarCard"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_GameStep_ExtraReward_StarCard>();
	}

	public void SetData(int StarCardID, int StackCount)
	{
		// Each call adds another card object under this one. The grade is always NORMAL, whatever
		// the reward.
		UIComponent_StarCard.CreateComponent(transform).SetNotOwnedStarCard_ForReward(StarCardID, GDE_StarCardGrade.NORMAL);
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		// Shows the stack count, not the number of cards.
		linker.SetText("Count_Text", StackCount.ToString());
	}
}
