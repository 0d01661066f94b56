using System;
using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs.
/// </summary>
public static partial class GameOption
{
	// The option window writes this key itself, as the language's name.
	private const string KEY_LANGUAGE = "language_selected";
	private const string KEY_BATTERY_SAVE = "battery_save_mode";

	/// <summary>
	/// None while nothing has been chosen.
	/// </summary>
	public static Language SelectedLanguage
	{
		get
		{
			Language lang;
			if (Enum.TryParse(PlayerPrefs.GetString(KEY_LANGUAGE, string.Empty), out lang))
				return lang;
			return Language.None;
		}
		set
		{
			PlayerPrefs.SetString(KEY_LANGUAGE, value.ToString());
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Setting it also applies it: battery save halves the frame rate.
	/// </summary>
	public static bool IsBatterySaveMode
	{
		get { return 0 != PlayerPrefs.GetInt(KEY_BATTERY_SAVE, 0); }
		set
		{
			PlayerPrefs.SetInt(KEY_BATTERY_SAVE, value ? 1 : 0);
			PlayerPrefs.Save();
			Application.targetFrameRate = value ? 30 : 60;
		}
	}
}
