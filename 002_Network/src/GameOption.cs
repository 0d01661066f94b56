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
	private const string KEY_BGM_VOLUME = "bgm_volume";
	private const string KEY_FX_VOLUME = "fx_sound_volume";
	private const string KEY_SKILL_DIRECTION = "show_skill_direction";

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

	public static float BGMVolume
	{
		get { return PlayerPrefs.GetFloat(KEY_BGM_VOLUME, 1f); }
		set
		{
			PlayerPrefs.SetFloat(KEY_BGM_VOLUME, value);
			PlayerPrefs.Save();
			if (SoundMgr.IsValid())
				SoundMgr.Instance.ApplyBGMVolume();
		}
	}

	public static float FXSoundVolume
	{
		get { return PlayerPrefs.GetFloat(KEY_FX_VOLUME, 1f); }
		set { PlayerPrefs.SetFloat(KEY_FX_VOLUME, value); PlayerPrefs.Save(); }
	}

	public static bool IsShowSkillDirection
	{
		get { return 0 != PlayerPrefs.GetInt(KEY_SKILL_DIRECTION, 1); }
		set { PlayerPrefs.SetInt(KEY_SKILL_DIRECTION, value ? 1 : 0); PlayerPrefs.Save(); }
	}
}
