using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finds the Text and Image components under a window by object name, so windows reach their
/// parts by name rather than by field.
/// </summary>
public class UILinker : MonoBehaviour
{
	private readonly Dictionary<string, Text> _linkedText = new Dictionary<string, Text>();
	private readonly Dictionary<string, Image> _linkedImage = new Dictionary<string, Image>();

	/// <summary>
	/// Inactive children are linked too; with two objects of one name the first found is kept.
	/// </summary>
	public void LinkAllComponent()
	{
		_linkedText.Clear();
		_linkedImage.Clear();

		foreach (Text text in GetComponentsInChildren<Text>(true))
		{
			if (false == _linkedText.ContainsKey(text.name))
				_linkedText.Add(text.name, text);
		}

		foreach (Image image in GetComponentsInChildren<Image>(true))
		{
			if (false == _linkedImage.ContainsKey(image.name))
				_linkedImage.Add(image.name, image);
		}
	}

	public Text GetLinked_Text(string _obj_name)
	{
		Text text = null;
		_linkedText.TryGetValue(_obj_name, out text);
		return text;
	}

	public Image GetLinked_Image(string _obj_name)
	{
		Image image = null;
		_linkedImage.TryGetValue(_obj_name, out image);
		return image;
	}
}
