/*
 * Ranking list entry that links its child components when it wakes, and is built from an out-game
 * prefab by a static factory.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/UIComponent/PopUpWindow_RankingWindow/RankingContentBox")]
public class UIComponent_PopUp_RankingWindow_ContentBox : UILinker
{
	#region Unity
	void Awake()
	{
		LinkAllComponent();
	}
	#endregion

#pragma warning disable 169

	#region Define_Setting
	public void SetRanking()
	{
	}
	#endregion

#pragma warning restore 169

	#region Create
	/// <summary>
	/// Copies the prefab's scale and zeroes the position, then parents with worldPositionStays
	/// false so those local values survive the reparent.
	/// </summary>
	public static UIComponent_PopUp_RankingWindow_ContentBox CreateComponent(Transform parent)
	{
		GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_PopUp_RankingWindow_ContentBox");
		GameObject _gameObject = GameObject.Instantiate(_prefab) as GameObject;
		_gameObject.transform.localScale = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		_gameObject.transform.SetParent(parent, false);

		return _gameObject.GetComponent<UIComponent_PopUp_RankingWindow_ContentBox>();
	}
	#endregion
}
