using UnityEngine;
using common.logic.game;

/// <summary>
/// A character standing in the world tour's office: its picture, placed and turned as the office's
/// layout says, appearing with a short entry clip (a big one for a newly placed character).
/// </summary>
public class UIComponent_Character : UILinker
{
	private const string ANI_ENTRY = "Character_Teleport";
	private const string ANI_ENTRY_BIG = "Character_Teleport_Big";

	private UIComponent_RelatedWorldTour_OfficeMap Office;

	public void SetOffice(UIComponent_RelatedWorldTour_OfficeMap _office)
	{
		Office = _office;
	}

	public void SetUIData(int _char_id)
	{
		LinkAllComponent();
		GDS_ClientDefine.GDS_Character character = common.GameDB.instance.FindCharacter(_char_id);
		if (null != character)
		{
			Sprite icon = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER_ICON, character.LobbyIconName);
			Helper_Linker.SetSprite(this, "Character_Image", icon);
		}
	}

	public void SetTransform(Vector3 _pos, LookDirection _dir)
	{
		transform.localPosition = _pos;
		Vector3 scale = transform.localScale;
		scale.x = Mathf.Abs(scale.x) * (LookDirection.Right == _dir ? -1f : 1f);
		transform.localScale = scale;
	}

	/// <summary>
	/// An empty place shows nothing.
	/// </summary>
	public void DoAnim_TeleportCharacter(bool _is_exist, bool _is_big_entry)
	{
		Helper_Linker.SetActiveLinkedGO(this, "Character_Image", _is_exist);
		if (_is_exist)
			AnimationUtil.PlayAnimation(GetComponent<Animation>(), _is_big_entry ? ANI_ENTRY_BIG : ANI_ENTRY, WrapMode.Once);
	}

	public static UIComponent_Character CreateComponent(Transform _parent)
	{
		return UIUtility.Attach<UIComponent_Character>(UIUtility.CreateComponent_OutGame("UIComponent_Character"), _parent, false);
	}
}
