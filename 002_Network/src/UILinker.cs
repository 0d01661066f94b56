using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reaches the parts of a window by object name, so windows use names rather than fields. A name
/// the window's prefab does not hold (the prefabs are not here) gets a blank object under the linker,
/// so the code that fills it runs.
/// </summary>
public class UILinker : MonoBehaviour
{
	private readonly Dictionary<string, GameObject> _linkedObject = new Dictionary<string, GameObject>();

	/// <summary>
	/// Inactive children are linked too; with two objects of one name the nearer one is kept.
	/// </summary>
	public void LinkAllComponent()
	{
		_linkedObject.Clear();

		Queue<Transform> open = new Queue<Transform>();
		open.Enqueue(transform);
		while (open.Count > 0)
		{
			Transform t = open.Dequeue();
			foreach (Transform child in t)
			{
				if (false == _linkedObject.ContainsKey(child.name))
					_linkedObject.Add(child.name, child.gameObject);
				open.Enqueue(child);
			}
		}
	}

	public Text GetLinked_Text(string _obj_name)
	{
		return GetLinked<Text>(_obj_name);
	}

	public Image GetLinked_Image(string _obj_name)
	{
		return GetLinked<Image>(_obj_name);
	}

	public UIComponent_MoneyText GetLinked_MoneyText(string _obj_name)
	{
		return GetLinked<UIComponent_MoneyText>(_obj_name);
	}

	public GameObject GetLinkedSwitchObject(string _obj_name)
	{
		return GetLinkedObject(_obj_name);
	}

	public void SwitchGameObject(string _obj_name, bool _active)
	{
		GetLinkedObject(_obj_name).SetActive(_active);
	}

	public void SetActiveLinkedGO(string _obj_name, bool _active)
	{
		SwitchGameObject(_obj_name, _active);
	}

	public bool CheckSwitchObject(string _obj_name)
	{
		return GetLinkedObject(_obj_name).activeInHierarchy;
	}

	/// <summary>
	/// Shows the child named _tag_name under the linked object and hides its other children, e.g.
	/// ("Btn", "Confirm") leaves only the confirm buttons.
	/// </summary>
	public void ToggleLinkedObject(string _obj_name, string _tag_name)
	{
		Transform group = GetLinkedObject(_obj_name).transform;
		Transform shown = FindOrMakeChild(group, _tag_name);
		foreach (Transform child in group)
		{
			child.gameObject.SetActive(child == shown);
		}
	}

	public bool CheckToggleObject(string _obj_name, string _tag_name)
	{
		Transform child = GetLinkedObject(_obj_name).transform.Find(_tag_name ?? string.Empty);
		return null != child && child.gameObject.activeInHierarchy;
	}

	public void SetText(string _obj_name, string _text)
	{
		GetLinked_Text(_obj_name).text = _text ?? string.Empty;
	}

	public void SetSprite(string _obj_name, Sprite _sprite)
	{
		GetLinked_Image(_obj_name).sprite = _sprite;
	}

	public void SetMoney(string _obj_name, long _money)
	{
		GetLinked_MoneyText(_obj_name).SetMoney(_money);
	}

	private T GetLinked<T>(string _obj_name) where T : Component
	{
		GameObject go = GetLinkedObject(_obj_name);
		T comp = go.GetComponent<T>();
		return (null != comp) ? comp : go.AddComponent<T>();
	}

	private GameObject GetLinkedObject(string _obj_name)
	{
		GameObject go;
		if (false == _linkedObject.TryGetValue(_obj_name, out go) || null == go)
		{
			go = FindOrMakeChild(transform, _obj_name).gameObject;
			_linkedObject[_obj_name] = go;
		}
		return go;
	}

	private static Transform FindOrMakeChild(Transform parent, string _name)
	{
		Transform child = parent.Find(_name);
		if (null == child)
		{
			child = new GameObject(_name).transform;
			child.SetParent(parent, false);
		}
		return child;
	}
}
