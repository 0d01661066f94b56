using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Singleton.Data;

/// <summary>
/// A Text whose content is the localized string of its key; every enabled one is refreshed when the
/// language changes.
/// </summary>
[RequireComponent(typeof(Text))]
public class UILocalizatonText : MonoBehaviour
{
	private static readonly List<UILocalizatonText> _enabledTexts = new List<UILocalizatonText>();

	public string localKey;

	void OnEnable()
	{
		_enabledTexts.Add(this);
		ChangeLocalizationText();
	}

	void OnDisable()
	{
		_enabledTexts.Remove(this);
	}

	public static void ChangeAllLocalizationText()
	{
		foreach (UILocalizatonText text in _enabledTexts.ToArray())
		{
			text.ChangeLocalizationText();
		}
	}

	void ChangeLocalizationText()
	{
		if (false == string.IsNullOrEmpty(localKey))
		{
			GetComponent<Text>().text = SingletonData<Localization>.Instance.GetLocalizeStr(localKey);
		}
	}
}
