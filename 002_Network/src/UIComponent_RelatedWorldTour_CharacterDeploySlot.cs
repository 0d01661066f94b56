/*
 * Shows one character in a deploy list and handles clicks on it. An owned character is keyed by
 * its UID and an unowned one by its character ID. The slot draws the character's full-body art, a
 * CEO mark and select or deploy markers. Clicking an owned character that is not yet deployed
 * passes the slot index to the handler given in Init. Clicking an unowned one opens its purchase
 * screen.
 */
using UnityEngine;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_CharacterDeploySlot : ScrollListItem
{
	/// <summary>
	/// Position handed back to the select handler; Clear sets it to -1.
	/// </summary>
	protected int Index;
	protected int OfficeID;
	protected int CharacterID;
	protected long CharacterUID;
	protected CallbackInt OnBtnClickHandler_Select;

	#region UnityBase Function.

	private void Awake()
	{
		LinkAllComponent();
	}

	#endregion

	#region override function.

	public override void Clear()
	{
		base.Clear();

		Index = -1;
		OfficeID = 0;
		CharacterID = 0;
		CharacterUID = 0;
		OnBtnClickHandler_Select = null;
	}

	#endregion

	/// <summary>
	/// Only one of characterUID and charactarID is kept: the owned path zeroes CharacterID and the
	/// unowned path zeroes CharacterUID, and the click branch relies on which one is set. For
	/// unowned characters the select and deploy markers are forced off, whatever isSelect and
	/// isDeploy say.
	/// </summary>
	public void Init(int index, long characterUID, int charactarID, int officeID, bool isOwned, bool isSelect, bool isDeploy, CallbackInt handler)
	{
		if (isOwned == true)
		{
			SetOwnedCharacter(index, characterUID);
			Helper_Linker.SetActiveLinkedGO(this, "Select_Content", isSelect);
			Helper_Linker.SetActiveLinkedGO(this, "Deploy_Content", isDeploy);
		}
		else
		{
			SetNotOwnedCharacter(index, charactarID);
			Helper_Linker.SetActiveLinkedGO(this, "Select_Content", false);
			Helper_Linker.SetActiveLinkedGO(this, "Deploy_Content", false);
		}

		OfficeID = officeID;
		OnBtnClickHandler_Select = handler;
	}

	private void SetOwnedCharacter(int index, long characterUID)
	{
		Index = index;
		CharacterID = 0;
		CharacterUID = characterUID;

		SetupComponent();
	}

	private void SetNotOwnedCharacter(int index, int characterID)
	{
		Index = index;
		CharacterUID = 0;
		CharacterID = characterID;

		SetupComponent();
	}

	/// <summary>
	/// Looks the character up by UID and ID together. If nothing is found, the art, tint and CEO
	/// mark keep what the slot showed before. Owned art is drawn at full white and unowned art is
	/// dimmed.
	/// </summary>
	private void SetupComponent()
	{
		ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
		GDS_ClientDefine.GDS_Character characterData = lobbyStatus.GetDBCharacter(CharacterUID, CharacterID);
		if (characterData != null)
		{
			bool isCEO = lobbyStatus.IsUsingCharacter(CharacterUID);
			bool isOwned = lobbyStatus.IsOwnedCharacter(CharacterUID);

			Sprite illustSprite = ResourceMgr.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER, characterData.FullbodyImgName);
			Color color = (isOwned == true) ? UIUtility.HexToColor("FFFFFF") : UIUtility.HexToColor("323232");

			Helper_Linker.SetSprite(this, "Illust_Image", illustSprite);
			Helper_Linker.SetImageColor(this, "Illust_Image", color);
			Helper_Linker.SetActiveLinkedGO(this, "CeoMark", isCEO);
		}
	}

	public void SetSelectMark(bool isActive)
	{
		Helper_Linker.SetActiveLinkedGO(this, "SelectMark", isActive);
	}

	public bool IsSelectMark()
	{
		return Helper_Linker.ActiveInHierarchy(this, "SelectMark");
	}

	#region Event_Hanlder.

	/// <summary>
	/// Ownership is read again from the lobby status, not from Init's flag. An owned character
	/// already placed in an office only gets a failure popup. An unowned slot with CharacterID 0
	/// does nothing.
	/// </summary>
	public void OnBtnClicked_Slot()
	{
		ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
		if (lobbyStatus.IsOwnedCharacter(CharacterUID) == true)
		{
			if (lobbyStatus.IsOfficeDeployCharID(CharacterUID) == true)
			{
				string title = "LOBBY_OFFICE_CHARACTERPLACE";
				string str = "LOBBY_OFFICE_CHARACTERPLACE_FAIL";
				AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, title, str);
			}
			else
			{
				if (OnBtnClickHandler_Select != null)
				{
					OnBtnClickHandler_Select(Index);
				}
			}
		}
		else
		{
			if (CharacterID > 0)
			{
				AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowCharacterPurchase(CharacterID);
			}
		}
	}

	#endregion
}
