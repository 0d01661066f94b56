using System;
using System.Collections;
using UnityEngine;
using Singleton.Data;

/// <summary>
/// UI helpers shared by the windows: prefabs by kind and name, colours, money text, and the
/// localized names and sprites of game data.
/// </summary>
public static class UIUtility
{
	public const string GOLD_HEX = "FBE444";
	public const string GRAY_HEX = "545454";
	public const string RED_HEX = "DB3D3D";

	#region prefab
	private const string PATH_WINDOW_OUTGAME = "UI/OutGame/Window/";
	private const string PATH_WINDOW_INGAME = "UI/InGame/Window/";
	private const string PATH_COMPONENT_OUTGAME = "UI/OutGame/Component/";
	private const string PATH_COMPONENT_INGAME = "UI/InGame/Component/";
	private const string PATH_COMPONENT_COMMON = "UI/Common/Component/";

	public static GameObject CreateWindow_OutGame(string _name)
	{
		return LoadPrefab(PATH_WINDOW_OUTGAME, _name);
	}

	public static GameObject CreateWindow_Ingame(string _name)
	{
		return LoadPrefab(PATH_WINDOW_INGAME, _name);
	}

	public static GameObject CreateComponent_OutGame(string _name)
	{
		return LoadPrefab(PATH_COMPONENT_OUTGAME, _name);
	}

	public static GameObject CreateComponent_Ingame(string _name)
	{
		return LoadPrefab(PATH_COMPONENT_INGAME, _name);
	}

	public static GameObject CreateComponent_Common(string _name)
	{
		return LoadPrefab(PATH_COMPONENT_COMMON, _name);
	}

	public static IEnumerator CreateWindow_OutGame_Async(string _name, Action<GameObject> _on_loaded)
	{
		_on_loaded(CreateWindow_OutGame(_name));
		yield break;
	}

	public static IEnumerator CreateComponent_OutGame_Async(string _name, Action<GameObject> _on_loaded)
	{
		_on_loaded(CreateComponent_OutGame(_name));
		yield break;
	}

	private static GameObject LoadPrefab(string _path, string _name)
	{
		return SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, _path + _name);
	}
	#endregion

	#region color / money
	/// <summary>
	/// "RRGGBB" or "RRGGBBAA"; the alpha argument wins over the string's.
	/// </summary>
	public static Color HexToColor(string _hex, float _alpha)
	{
		Color color = HexToColor(_hex);
		color.a = _alpha;
		return color;
	}

	public static Color HexToColor(string _hex)
	{
		string hex = (_hex ?? string.Empty).TrimStart('#');
		float r = HexByte(hex, 0), g = HexByte(hex, 2), b = HexByte(hex, 4);
		float a = (hex.Length >= 8) ? HexByte(hex, 6) : 1f;
		return new Color(r, g, b, a);
	}

	private static float HexByte(string _hex, int _index)
	{
		if (_hex.Length < _index + 2)
			return 0f;
		return Convert.ToByte(_hex.Substring(_index, 2), 16) / 255f;
	}

	public static string Util_MakeMoneyString_InsertComma(long _money)
	{
		return _money.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Short form: 1,250 is "1.2K", 3,400,000 is "3.4M"; below a thousand the digits are kept.
	/// </summary>
	public static string Util_MakeMoneyString_Simple(long _money)
	{
		long abs = Math.Abs(_money);
		string[] units = { "K", "M", "B", "T" };
		if (abs < 1000)
			return _money.ToString(System.Globalization.CultureInfo.InvariantCulture);

		double value = _money;
		int unit = -1;
		while (Math.Abs(value) >= 1000 && unit < units.Length - 1)
		{
			value /= 1000;
			++unit;
		}
		double shown = Math.Truncate(value * 10) / 10;
		return shown.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + units[unit];
	}
	#endregion
}
