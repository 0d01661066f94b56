/*
 * Writes a user's grade, nickname and icon into elements reached through a UILinker. Each setter
 * has one overload with fixed element names and one that takes the names from the caller, and both
 * forms write the same data.
 */
using UnityEngine;
using UnityEngine.UI;

using common.util;

using Singleton.Data;



public class UIComponent_UserInfo : MonoBehaviour
{
	public void SetGrade(UILinker _linker, GDE_UserGrade _user_grade)
	{
		// The icon and the text are both derived from the same grade value, so they always
		// describe the same grade.
		Helper_Linker.SetSprite(_linker, "User_Grade_Icon", UIUtility.LoadSprite_UserGrade(_user_grade));
		Helper_Linker.SetText(_linker, "Grade_Text", UIUtility.GetAccount_Grade(_user_grade));
	}


	// 레벨
	public void SetGrade(UILinker _linker, GDE_UserGrade _user_grade, string _linker_icon_text, string _linker_grade_text)
	{
		Helper_Linker.SetSprite(_linker, _linker_icon_text, UIUtility.LoadSprite_UserGrade(_user_grade));
		Helper_Linker.SetText(_linker, _linker_grade_text, UIUtility.GetAccount_Grade(_user_grade));
	}

	// 닉네임
	public void SetNickName(UILinker _linker, string _nick_name)
	{
		Helper_Linker.SetText(_linker, "UserName_Text", _nick_name);
	}

	// 닉네임
	public void SetNickName(UILinker _linker, string _nick_name, string _linker_name_text)
	{
		Helper_Linker.SetText(_linker, _linker_name_text, _nick_name);
	}

	// 유저 아이콘.
	public void SetUserIcon(UILinker _linker, int _char_id)
	{
		// An unknown character ID leaves the icon unchanged; otherwise the sprite named by the
		// character's lobby icon name is loaded from the character icon atlas.
		GDS_ClientDefine.GDS_Character ch = common.util.singleton<common.GameDB>.instance.FindCharacter(_char_id);

		if( null != ch )
		{
			Helper_Linker.SetSprite(_linker, "User_Icon", SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER_ICON, ch.LobbyIconName));

		}
	}

	// 유저 아이콘.
	public void SetUserIcon(UILinker _linker, int _char_id, string _linker_icon_text)
	{
		GDS_ClientDefine.GDS_Character ch = common.util.singleton<common.GameDB>.instance.FindCharacter(_char_id);
		if (null != ch)
		{
			Helper_Linker.SetSprite(_linker, _linker_icon_text, SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER_ICON, ch.LobbyIconName));
		}
	}
}
