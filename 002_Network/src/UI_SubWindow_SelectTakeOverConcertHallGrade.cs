using UnityEngine;

/// <summary>
/// The grade step of taking over a concert hall: the grades above the one built, as for hosting.
/// </summary>
public class UI_SubWindow_SelectTakeOverConcertHallGrade : UI_SubWindow_SelectHostConcertHallGrade
{
	public static new UI_SubWindow_SelectTakeOverConcertHallGrade CreateSubWindow(Transform parent)
	{
		GameObject go = Object.Instantiate(UIUtility.CreateWindow_Ingame("UISubWindow_SelectTakeOverConcertHallGrade"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UI_SubWindow_SelectTakeOverConcertHallGrade>();
	}
}
