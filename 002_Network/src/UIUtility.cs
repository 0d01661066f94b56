using System;
using System.Collections;
using UnityEngine;
using Singleton.Data;
using GDS_ClientDefine;

/// <summary>
/// UI helpers shared by the windows: prefabs by kind and name, colours, money text, and the
/// localized names and sprites of game data.
/// </summary>
public class UIUtility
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

	/// <summary>
	/// A copy of a component's prefab under _parent at the prefab's own scale; a hidden one waits for
	/// its owner to fill it.
	/// </summary>
	internal static T Attach<T>(GameObject _prefab, Transform _parent, bool _active) where T : Component
	{
		GameObject inst = UnityEngine.Object.Instantiate(_prefab) as GameObject;
		inst.transform.localScale = _prefab.transform.localScale;
		inst.transform.localPosition = Vector3.zero;
		inst.transform.SetParent(_parent, false);
		inst.SetActive(_active);
		return inst.GetComponent<T>();
	}

	private static GameObject LoadPrefab(string _path, string _name)
	{
		return SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, _path + _name);
	}
	#endregion

	#region localized names
	private static string L(string _key, params string[] _args)
	{
		return SingletonData<Localization>.Instance.GetLocalizeStr(_key, _args);
	}

	public static string GetStarCard_Name_LK(string _name) { return L("STARCARD_NAME_" + _name); }
	public static string GetStarCard_Grade_LK(GDE_StarCardGrade _grade) { return L("GDE_SCG_" + (int)_grade); }
	public static string GetStarCard_Title_LK(string _title) { return L("STARCARD_TITLE_" + _title); }
	public static string GetStarCard_BirthDay(string _name) { return L("STARCARD_BIRTHDAY_" + _name); }
	public static string GetStarCard_DebutDay(string _name) { return L("STARCARD_DEBUTDAY_" + _name); }
	public static string GetStarCard_DebutTitle(string _name) { return L("STARCARD_DEBUTTITLE_" + _name); }
	public static string GetStarCardTitle_GroupID(int _group_id) { return L("STARGROUP_NAME_" + _group_id); }
	public static string GetStarCard_SkillName_LK(string _name) { return L("SKILL_NAME_" + _name); }
	public static string GetStarCard_SkillTrigger_LK(GDE_SCSK_TriggerType _trigger) { return L("SKILL_TRIGGER_" + _trigger); }

	/// <summary>
	/// The description's $...$ words take the card's grade's values.
	/// </summary>
	public static string GetStarCard_SkillDesc_LK(string _name, GDE_StarCardGrade _grade)
	{
		return SingletonData<Localization>.Instance.GetLocalizeStr_ReservedWord("SKILL_DESC_" + _name, _grade);
	}

	public static string GetSetEffect_Name_LK(string _in_name) { return L("SETBUFF_NAME_" + _in_name); }
	public static string GetSetEffect_Desc_LK(string _in_name) { return L("SETBUFF_DESC_" + _in_name); }
	public static string GetSetEffect_Condition_LK(string _in_name) { return L("SETBUFF_CONDITION_" + _in_name); }
	public static string GetItem_Name_LK(string _in_name) { return L("ITEM_NAME_" + _in_name); }
	public static string GetItem_Desc_LK(string _in_name) { return L("ITEM_DESC_" + _in_name); }
	public static string GetItem_Ment_LK(string _in_name) { return L("ITEM_MENT_" + _in_name); }
	public static string GetCharacter_Name_LK(string _name) { return L("CHARACTER_NAME_" + _name); }
	public static string GetCharacterItem_Name(string _name) { return GetCharacter_Name_LK(_name); }
	public static string GetCharacter_Ment_LK(string _name) { return L("CHARACTER_MENT_" + _name); }
	public static string GetCharacter_Level_LK(byte _level) { return L("LOBBY_COMMON_CHAR_LV", _level.ToString()); }
	public static string GetDice_Name(string _name) { return L("DICE_NAME_" + _name); }
	public static string GetDice_Ment(string _name) { return L("DICE_MENT_" + _name); }
	public static string GetDice_Level(int _level) { return _level.ToString(); }
	public static string GetDice_OptionName(GDE_Option _option) { return L("OPTION_NAME_" + _option); }
	public static string GetProduct_Name_LK(string _in_name) { return L("GOODS_NAME_" + _in_name); }
	public static string GetProduct_Name_LK(string _in_name, string _arg) { return L("GOODS_NAME_" + _in_name, _arg); }
	public static string GetOffice_Name(int _office_type) { return L("OFFICE_NAME_" + _office_type); }
	public static string GetAccount_Grade(GDE_UserGrade _grade) { return L("USERGRADE_" + _grade); }
	public static string GetTooltip_CharacterOption_Key(GDE_Option _option) { return "TOOLTIP_OPTION_" + _option; }
	public static string GetTooltip_StarCardOption_Key(GDE_StarCardOption _option) { return "TOOLTIP_STARCARD_OPTION_" + _option; }
	public static string GetTooltip_RewardType_Key(GDE_RewardType _type) { return "TOOLTIP_REWARD_" + _type; }

	/// <summary>
	/// Star cards, characters, dice and items are named after the thing won; money by its kind.
	/// </summary>
	public static string GetRewardType_LocalName(GDE_RewardType _type, int _count, int _id, int _value)
	{
		common.GameDB db = common.GameDB.instance;
		switch (_type)
		{
		case GDE_RewardType.UID_STARCARD:
			GDS_StarCard card = db.FindStarCard(_id);
			return (null != card) ? GetStarCard_Name_LK(card.Name) : string.Empty;
		case GDE_RewardType.UID_CHARACTER:
			GDS_Character character = db.FindCharacter(_id);
			return (null != character) ? GetCharacter_Name_LK(character.Name) : string.Empty;
		case GDE_RewardType.UID_DICE:
			GDS_Dice dice = db.FindDice(_id);
			return (null != dice) ? GetDice_Name(dice.Name) : string.Empty;
		case GDE_RewardType.UID_EQUIP:
			GDS_CharacterItem item = db.FindItem(_id, (GDE_ItemGrade)_value);
			return (null != item) ? GetItem_Name_LK(item.InName) : string.Empty;
		default:
			return L("REWARD_NAME_" + _type);
		}
	}

	/// <summary>
	/// Money is its amount; anything else its name, with the count when there is more than one.
	/// </summary>
	public static string GetRewardType_Local(GDE_RewardType _type, int _count, int _value, int _value1)
	{
		if (IsMoney(_type))
			return Util_MakeMoneyString(_type, _count);

		string name = GetRewardType_LocalName(_type, _count, _value, _value1);
		return (1 < _count) ? name + " x" + _count : name;
	}

	public static string GetNetworkErrorMessage(common.net.msg.web.result _result)
	{
		return string.Format("{0}({1})", _result, (int)_result);
	}

	public static string GetNetworkErrorMessage(common.net.msg.game.result_code _result)
	{
		return string.Format("{0}({1})", _result, (int)_result);
	}
	#endregion

	#region sprites
	private static Sprite LoadSprite(ResourceMgr.ResType _type, string _name)
	{
		return SingletonData<ResourceMgr>.Instance.Load<Sprite>(_type, _name);
	}

	public static string GetPrice_CoinIcon_Lobby(GDE_PriceType _price_type) { return "Icon_Price_" + _price_type; }
	public static Sprite LoadSprite_PriceIcon(GDE_PriceType _price_type) { return LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON, GetPrice_CoinIcon_Lobby(_price_type)); }
	public static Sprite LoadSprite_UserGrade(GDE_UserGrade _grade) { return LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON, "Icon_UserGrade_" + _grade); }
	public static Sprite LoadSprite_GoodsType(GDE_GoodsType _goods_type) { return LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_STORE, "Icon_Goods_" + _goods_type); }
	public static Sprite LoadSprite_GachaBoxImage(int _gacha_id) { return LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_STORE, "GachaBox_" + _gacha_id); }
	public static string GetItem_Guid_SP(GDE_ItemGrade _grade) { return "ItemGrade_" + _grade; }
	public static string GetCharacter_OptionIcon(GDE_Option _option) { return "Icon_Option_" + _option; }
	public static string GetDice_OptionIcon(GDE_Option _option) { return "Icon_Option_" + _option; }
	public static string GetStarCard_OptionIcon(GDE_StarCardOption _option) { return "Icon_StarCardOption_" + _option; }

	/// <summary>
	/// A card pack is drawn with its shop row's icon.
	/// </summary>
	public static Sprite LoadSprite_CardPack(int _shop_id)
	{
		GDS_Shop shop = common.GameDB.instance.FindShop(_shop_id);
		return (null != shop) ? LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_STORE, shop.Icon) : null;
	}

	/// <summary>
	/// Frames come in the grade tiers the card frames pair: C (grades 1, 2), B (3, 4), A (5, 6), S (7);
	/// a black card has its own frame.
	/// </summary>
	public static string GetStarCard_SmallFrame_SP(GDE_StarCardType _card_type, GDE_StarCardGrade _grade)
	{
		return "StarCardFrame_S_" + FrameTier(_card_type, _grade);
	}

	public static string GetStarCard_LargeFrame_SP(GDE_StarCardType _card_type, GDE_StarCardGrade _grade)
	{
		return "StarCardFrame_L_" + FrameTier(_card_type, _grade);
	}

	private static string FrameTier(GDE_StarCardType _card_type, GDE_StarCardGrade _grade)
	{
		if (GDE_StarCardType.BLACK == _card_type)
			return "Black";
		string[] tiers = { "C", "B", "A", "S" };
		return tiers[Mathf.Clamp(((int)_grade - 1) / 2, 0, tiers.Length - 1)];
	}

	public static Sprite LoadSprite_RewardType(GDE_RewardType _type)
	{
		return LoadSprite_RewardType(_type, 0, 0);
	}

	/// <summary>
	/// A big amount of money is drawn as a pile.
	/// </summary>
	public static Sprite LoadSprite_RewardType(GDE_RewardType _type, int _count)
	{
		if (IsMoney(_type))
			return LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON, "Icon_Reward_" + _type + (1000 <= _count ? "_Pile" : string.Empty));
		return LoadSprite_RewardType(_type, 0, 0);
	}

	/// <summary>
	/// What was won is drawn by its id (_value) and, for items, grade (_value1).
	/// </summary>
	public static Sprite LoadSprite_RewardType(GDE_RewardType _type, int _value, int _value1)
	{
		common.GameDB db = common.GameDB.instance;
		switch (_type)
		{
		case GDE_RewardType.UID_STARCARD:
			GDS_StarCard card = db.FindStarCard(_value);
			return (null != card) ? LoadSprite(ResourceMgr.ResType.UI_ATLAS_STARCARD_DECK_PIC, card.ImgName + "_S") : null;
		case GDE_RewardType.UID_CHARACTER:
			GDS_Character character = db.FindCharacter(_value);
			return (null != character) ? LoadSprite(ResourceMgr.ResType.UI_ATLAS_CHARACTER_ICON, character.LobbyIconName) : null;
		case GDE_RewardType.UID_DICE:
			GDS_Dice dice = db.FindDice(_value);
			return (null != dice) ? LoadSprite(ResourceMgr.ResType.UI_ATLAS_DICE_ICON, dice.IconName) : null;
		case GDE_RewardType.UID_EQUIP:
			GDS_CharacterItem item = db.FindItem(_value, (GDE_ItemGrade)_value1);
			return (null != item) ? LoadSprite(ResourceMgr.ResType.UI_ATLAS_ITEM, item.ItemIcon) : null;
		default:
			return LoadSprite(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON, "Icon_Reward_" + _type);
		}
	}
	#endregion

	#region options
	/// <summary>
	/// A card's option grows evenly from its ability's Base at the first grade to Max at the last.
	/// </summary>
	public static float GetStarCard_OptionPoint(GDE_StarCardOption _option, GDE_StarCardGrade _grade, int _ability_id)
	{
		GDS_StarCardAbility ability = common.GameDB.instance.FindStarCardAbility(_ability_id);
		if (null == ability)
			return 0f;
		return Scale(Value(ability.Base, _option), Value(ability.Max, _option), (int)_grade - (int)GDE_StarCardGrade.Grade_1, GDE_StarCardGrade.Grade_7 - GDE_StarCardGrade.Grade_1);
	}

	/// <summary>
	/// A character's option grows evenly from Base at level 1 to Max at the last account level.
	/// </summary>
	public static float GetCharacter_OptionPoint(GDE_Option _option, int _level, int _ability_id)
	{
		GDS_CharacterAbility ability = common.GameDB.instance.FindCharacterAbility(_ability_id);
		if (null == ability)
			return 0f;
		return Scale(Value(ability.Base, _option), Value(ability.Max, _option), _level - 1, common.GameDB.instance.GetAccountMaxLevel() - 1);
	}

	/// <summary>
	/// A dice's option starts at its base and rises by the same amount each level.
	/// </summary>
	public static float GetDice_OptionPoint(int _base, int _raise, int _level)
	{
		return _base + _raise * Mathf.Max(0, _level - 1);
	}

	private static int Value<T>(System.Collections.Generic.Dictionary<T, int> _values, T _option)
	{
		int value;
		return (null != _values && _values.TryGetValue(_option, out value)) ? value : 0;
	}

	private static float Scale(int _base, int _max, int _step, int _steps)
	{
		if (_steps <= 0)
			return _max;
		return _base + (_max - _base) * Mathf.Clamp01((float)_step / _steps);
	}

	/// <summary>
	/// The number of grades a card can be upgraded through: its upgrade rows.
	/// </summary>
	public static int GetStarCardUpgredCount(int _star_card_id)
	{
		GDS_StarCard card = common.GameDB.instance.FindStarCard(_star_card_id);
		return (null != card) ? common.GameDB.instance.DB_StarCardUpgrade.where(u => u.UpgradeID == card.UpgradeID).Count : 0;
	}
	#endregion

	#region time
	/// <summary>
	/// The time left of something made at _start_ticks that lasts _expire_sec seconds; never below zero.
	/// </summary>
	public static TimeSpan GetRemainTime(long _start_ticks, int _expire_sec)
	{
		TimeSpan remain = new DateTime(_start_ticks) + TimeSpan.FromSeconds(_expire_sec) - DateTime.Now;
		return (remain > TimeSpan.Zero) ? remain : TimeSpan.Zero;
	}

	public static bool IsRemainTime(long _start_ticks, int _expire_sec)
	{
		return GetRemainTime(_start_ticks, _expire_sec) > TimeSpan.Zero;
	}

	/// <summary>
	/// Days when a day or more is left, else hours, minutes and seconds, e.g. "2D" or "03:04:05".
	/// </summary>
	public static string GetRemainTimeText(long _start_ticks, int _expire_sec)
	{
		TimeSpan remain = GetRemainTime(_start_ticks, _expire_sec);
		if (remain.TotalDays >= 1)
			return string.Format("{0}D", (int)remain.TotalDays);
		return string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
	}

	public static TimeSpan GetElapsedTime(long _ticks)
	{
		return DateTime.Now - new DateTime(_ticks);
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

	public static bool IsMoney(GDE_RewardType _type)
	{
		return GDE_RewardType.GOLD == _type || GDE_RewardType.DIA == _type || GDE_RewardType.POLY == _type;
	}

	public static string Util_MakeMoneyString(GDE_RewardType _type, long _count)
	{
		return Util_MakeMoneyString_InsertComma(_count);
	}

	/// <summary>
	/// Gold's counts are yellow, diamonds' blue; the others white.
	/// </summary>
	public static Color GetProduct_StackColor(GDE_ShopSubCategoryType _category)
	{
		switch (_category)
		{
		case GDE_ShopSubCategoryType.GOLD: return HexToColor(GOLD_HEX);
		case GDE_ShopSubCategoryType.DIA: return HexToColor("6FD3FF");
		default: return HexToColor("FFFFFF");
		}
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

	#region in-game
	public static string GetBlock_Name_LK(string _display_name)
	{
		return SingletonData<Localization>.Instance.GetLocalizeStr(_display_name);
	}

	public static string GetMiniGame_Result_SP(MiniGame_RockPaperScissor_Result _result)
	{
		return "Ingame_Img_MiniGame_" + _result;
	}

	public static string GetSMCard_Name_LK(string _skill_name)
	{
		return SingletonData<Localization>.Instance.GetLocalizeStr(_skill_name);
	}
	#endregion
}

namespace RenneRa.Util
{
	/// <summary>
	/// The UI helpers as some callers name them.
	/// </summary>
	public class UIUtility : global::UIUtility
	{
	}
}

namespace common.util
{
	/// <summary>
	/// The UI helpers as other callers name them.
	/// </summary>
	public class UIUtility : global::UIUtility
	{
	}
}
