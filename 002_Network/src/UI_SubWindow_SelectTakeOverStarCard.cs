using UnityEngine;

/// <summary>
/// The star card step of taking over a concert hall: the same pick as hosting one, from its own
/// prefab.
/// </summary>
public class UI_SubWindow_SelectTakeOverStarCard : UI_SubWindow_SelectHostStarCard
{
	public static new UI_SubWindow_SelectTakeOverStarCard CreateSubWindow(Transform parent)
	{
		GameObject go = Object.Instantiate(UIUtility.CreateWindow_Ingame("UISubWindow_SelectTakeOverStarCard"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UI_SubWindow_SelectTakeOverStarCard>();
	}
}
