using UnityEngine;

/// <summary>
/// The push settings. Setting one asks HSP; what HSP answers is what is kept (the Load methods),
/// so a setting reads back changed only after HSP's answer.
/// </summary>
public static partial class GameOption
{
	private const string KEY_PUSH = "push_notify";
	private const string KEY_PUSH_AD = "push_ad_notify";
	private const string KEY_PUSH_NIGHT = "push_night_notify";

	public static bool PushNotify
	{
		get { return 0 != PlayerPrefs.GetInt(KEY_PUSH, 1); }
		set { HSPMgr.SetPushNotification(value); }
	}

	public static bool PushAdNotify
	{
		get { return 0 != PlayerPrefs.GetInt(KEY_PUSH_AD, 0); }
	}

	public static bool PushNightNotify
	{
		get { return 0 != PlayerPrefs.GetInt(KEY_PUSH_NIGHT, 0); }
		set { HSPMgr.SetNightPushNotification(value); }
	}

	public static void LoadPushNotify(bool _push)
	{
		PlayerPrefs.SetInt(KEY_PUSH, _push ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void LoadAdNightNotify(bool _ad, bool _night)
	{
		PlayerPrefs.SetInt(KEY_PUSH_AD, _ad ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PUSH_NIGHT, _night ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A new player starts from nothing saved on the device but the settings.
	/// </summary>
	public static void ClearPlayerPrefs()
	{
		Language lang = SelectedLanguage;
		bool battery = IsBatterySaveMode, skill = IsShowSkillDirection, push = PushNotify, ad = PushAdNotify, night = PushNightNotify;
		float bgm = BGMVolume, fx = FXSoundVolume;

		PlayerPrefs.DeleteAll();

		if (Language.None != lang)
			SelectedLanguage = lang;
		IsBatterySaveMode = battery;
		IsShowSkillDirection = skill;
		BGMVolume = bgm;
		FXSoundVolume = fx;
		LoadPushNotify(push);
		LoadAdNightNotify(ad, night);
	}

	/// <summary>
	/// After the account is withdrawn nothing of it stays on the device: everything saved goes and the game starts again.
	/// </summary>
	public static void Reset()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		ReStart();
	}

	public static void ReStart()
	{
		LoadTaskMgr.Restart();
	}
}
