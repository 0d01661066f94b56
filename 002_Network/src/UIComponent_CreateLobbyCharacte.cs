/*
 * Builds a lobby character group from a prefab under a given parent and initialises it with a
 * character ID; Clear calls the group's own Clear and then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIComponent_CreateLobbyCharacte : MonoBehaviour
{
	public GameObject charGroupPrefab;

	private UIComponent_LobbyCharacterGroup _charGroup;

	public void Init(int _char_id, Transform _parent)
	{
		this.CreateCharGroup(_parent);
		if (null != this._charGroup)
		{
			this._charGroup.Init(_char_id);
		}
	}

	public void Clear()
	{
		this.DestroyCharGroup();
	}

	/// <summary>
	/// Creates a group only when none exists, so repeated Init calls reinitialise the same group.
	/// Its local scale is copied from the parent's own scale.
	/// </summary>
	private void CreateCharGroup(Transform _parent)
	{
		if (null == this._charGroup)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.charGroupPrefab) as GameObject;
			if (null != gameObject)
			{
				this._charGroup = gameObject.GetComponent<UIComponent_LobbyCharacterGroup>();
				this._charGroup.transform.SetParent(_parent);
				this._charGroup.transform.localScale = _parent.localScale;
				this._charGroup.transform.localPosition = Vector3.zero;
			}
		}
	}

	private void DestroyCharGroup()
	{
		if (null != this._charGroup)
		{
			this._charGroup.Clear();
			UnityEngine.Object.Destroy(this._charGroup.gameObject);
			this._charGroup = null;
		}
	}
}
