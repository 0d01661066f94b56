using UnityEngine;

/// <summary>
/// The lobby's model of a character: its full-body picture by the character's data.
/// </summary>
public class UIComponent_LobbyCharacterGroup : UILinker
{
	public void Init(int _char_id)
	{
		LinkAllComponent();
		GDS_ClientDefine.GDS_Character character = common.GameDB.instance.FindCharacter(_char_id);
		if (null == character)
			return;

		Sprite body = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER, character.FullbodyImgName);
		Helper_Linker.SetSprite(this, "Character_Image", body);
	}

	public void Clear()
	{
		Helper_Linker.SetSprite(this, "Character_Image", null);
	}
}
