using UnityEngine;
using Singleton.Data;

/// <summary>
/// Loads game resources by kind and name. Kinds from USE_RESDIR_BEGIN on are plain files in the
/// resources folder; the ones before it were asset bundles and are read from their own folders.
/// </summary>
public class ResourceMgr : SingletonData<ResourceMgr>
{
	public enum ResType
	{
		UI_ATLAS_CHARACTER,
		UI_ATLAS_CHARACTER_ICON,
		UI_ATLAS_DICE_ICON,
		UI_ATLAS_FLAGS,
		UI_ATLAS_GUIDE,
		UI_ATLAS_INGAME,
		UI_ATLAS_ITEM,
		UI_ATLAS_OPTION_ICON,
		UI_ATLAS_OUTGAME_CARD,
		UI_ATLAS_OUTGAME_COMMON,
		UI_ATLAS_OUTGAME_STORE,
		UI_ATLAS_SKILL_ICON,
		UI_ATLAS_STARCARD_DECK,
		UI_ATLAS_STARCARD_DECK_PIC,
		UI_ATLAS_STARCARD_FRAME,
		UI_TEXTURES_LOBBY,
		UI_TEXTURE_STARCARD,
		UI_TEXTURE_STARCARD_BACK,
		BANNER_IMAGES,
		CHAT_COMPONENT,
		MAP_OBJ_BLOCK_ATTACH_OBJECT_PREFAB,
		SOUND_CHARACTER,
		SOUND_CHARACTER_ARTIST,
		SOUND_DICE,
		SOUND_MAP,
		SOUND_UI,
		LOCALIZATION,

		USE_RESDIR_BEGIN,
		START_LOGO,
	}

	private const string BUNDLE_ROOT = "RenneRaRes/";

	private Language _variant = Language.None;

	/// <summary>
	/// A missing file is logged and gives null; missing art comes back from the engine as a blank
	/// placeholder.
	/// </summary>
	public T Load<T>(ResType _type, string _name) where T : Object
	{
		string path = MakePath(_type, _name);
		T res = Resources.Load<T>(path);
		if (null == res)
		{
			Debug.LogErrorFormat("ResourceMgr.Load() not found. type='{0}' path='{1}'", _type, path);
		}
		return res;
	}

	/// <summary>
	/// The component is taken from the loaded prefab itself, not from an instance of it.
	/// </summary>
	public T LoadComponent<T>(ResType _type, string _name) where T : Component
	{
		GameObject go = Load<GameObject>(_type, _name);
		return (null != go) ? go.GetComponent<T>() : null;
	}

	/// <summary>
	/// Bundles came in one variant per language; the selected language picks it.
	/// </summary>
	public void InitAssetBundleVariant()
	{
		_variant = GameOption.SelectedLanguage;
		Debug.LogFormat("ResourceMgr asset bundle variant = '{0}'", _variant);
	}

	private static string MakePath(ResType _type, string _name)
	{
		if (ResType.USE_RESDIR_BEGIN == _type)
			return _name;

		return BUNDLE_ROOT + _type + "/" + _name;
	}
}
