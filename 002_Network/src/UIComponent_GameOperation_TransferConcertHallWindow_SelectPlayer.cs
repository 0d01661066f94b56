using UnityEngine;

/// <summary>
/// The player a concert hall or resort goes to.
/// </summary>
public class UIComponent_GameOperation_TransferConcertHallWindow_SelectPlayer : MonoBehaviour
{
	public long UserID { get; private set; }

	public static UIComponent_GameOperation_TransferConcertHallWindow_SelectPlayer CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_GameOperation_TransferConcertHallWindow_SelectPlayer"));
		// Passing false keeps the prefab's local layout under the new parent.
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_GameOperation_TransferConcertHallWindow_SelectPlayer>();
	}

	public void SetPlayer(long UserID)
	{
		// Kept even when no player has this id. The name is then shown blank.
		this.UserID = UserID;
		GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(UserID);
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Name_Text", (player == null) ? "" : player.Name);
	}
}
