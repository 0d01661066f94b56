using UnityEngine;
using common.logic.game;
using RenneRa.Window;

/// <summary>
/// A place of the office being edited: the character deployed there, or an empty place that opens
/// the deploy window for that place.
/// </summary>
public class UIComponent_RelatedWorldTour_CharacterDeploy : UILinker
{
	/// <summary>
	/// -1 means no place is set. OnBtnClick_Deploy does nothing until Set runs, and Clear returns
	/// the slot to this state.
	/// </summary>
	private int SlotIndex = -1;
	private int OfficeID;

	public void SetCharacterDeploy(int _slot_index, int _office_id, int _char_id, Vector3 _pos, LookDirection _dir)
	{
		Set(_slot_index, _office_id, _char_id, _pos, _dir);
		GDS_ClientDefine.GDS_Character character = common.GameDB.instance.FindCharacter(_char_id);
		// An unknown character ID leaves the previous icon in place, but the Character look is
		// still switched on.
		if (null != character)
		{
			Sprite icon = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER_ICON, character.LobbyIconName);
			Helper_Linker.SetSprite(this, "Character_Image", icon);
		}
		Helper_Linker.ToggleLinkedObject(this, "Deploy", "Character");
	}

	public void SetEmptyCharacter(int _slot_index, int _office_id, Vector3 _pos, LookDirection _dir)
	{
		// Character ID 0 stands for an empty place.
		Set(_slot_index, _office_id, 0, _pos, _dir);
		Helper_Linker.ToggleLinkedObject(this, "Deploy", "Empty");
	}

	public void Clear()
	{
		SlotIndex = -1;
		OfficeID = 0;
		gameObject.SetActive(false);
	}

	public void OnBtnClick_Deploy()
	{
		if (0 > SlotIndex)
			return;

		// The window gets the office and place before it is shown. If no such window exists,
		// nothing opens.
		UI_Window_RelatedWorldTour_CharacterDeploy window = WindowOutGameManager.Get().GetWindow(WindowID.RELATED_WORLDTOUR_CHARACTER_DEPLOY) as UI_Window_RelatedWorldTour_CharacterDeploy;
		if (null != window)
		{
			window.SetWindowData(OfficeID, SlotIndex);
			WindowOutGameManager.Get().ShowWindowLobby(WindowID.RELATED_WORLDTOUR_CHARACTER_DEPLOY, true);
		}
	}

	private void Set(int _slot_index, int _office_id, int _char_id, Vector3 _pos, LookDirection _dir)
	{
		// Linking happens here, before either caller uses the Helper_Linker lookups.
		LinkAllComponent();
		SlotIndex = _slot_index;
		OfficeID = _office_id;
		transform.localPosition = _pos;
	}

	public static UIComponent_RelatedWorldTour_CharacterDeploy CreateComponent(Transform _parent)
	{
		return UIUtility.Attach<UIComponent_RelatedWorldTour_CharacterDeploy>(UIUtility.CreateComponent_OutGame("UIComponent_RelatedWorldTour_CharacterDeploy"), _parent, false);
	}
}
