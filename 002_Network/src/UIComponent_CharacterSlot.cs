/*
 * Displays one character entry in a scrolling list, either an owned character identified by its
 * UID or an unowned one identified by its table ID. Init picks the path, stores the identifiers
 * and runs SetupComponent, which fills the level, in-use check box, portrait and either a level
 * badge or a price. All lookups go through LobbyManager's LobbyStatus and GameDB using whichever
 * identifier was set. Clicks go to the registered handler for owned characters and open the
 * purchase view otherwise, while GDE_PRICE_TYPE_05 characters show one of several alternative
 * prices, cycled by ToggleDuarPrice.
 */
using UnityEngine;
using UnityEngine.UI;
using common;
using common.util;
using Singleton.Data;
using GDS_ClientDefine;

public class UIComponent_CharacterSlot : ScrollListItem
{
	protected int Index;
	protected int CharacterID;
	protected long CharacterUID;
	protected CallbackInt OnBtnClickHandler_Select;
	protected int DualPriceIndex = -1;

	/// <summary>
	/// Only the first handler is kept; Clear must null it before a recycled slot can take a new
	/// one.
	/// </summary>
	public void SetButtonHandler(CallbackInt handler)
	{
		if (null == this.OnBtnClickHandler_Select)
		{
			this.OnBtnClickHandler_Select = handler;
		}
	}

	public void SetSelectedSlot()
	{
		this.SwitchGameObject("Select_Glow", true);
	}

	public void ClearSelectedSlot()
	{
		this.SwitchGameObject("Select_Glow", false);
	}

	/// <summary>
	/// Resets the identifiers so a recycled slot starts blank; DualPriceIndex is not touched.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		this.Index = -1;
		this.CharacterID = 0;
		this.CharacterUID = 0L;
		this.OnBtnClickHandler_Select = null;
	}

	/// <summary>
	/// For unowned characters, DualPriceIndex is stored before setup because SetupComponent reads
	/// it through SetDualPrice. The new mark and glow are always hidden for them.
	/// </summary>
	public void Init(int index, long characterUID, int characterID, bool isOwned, bool isSelect, bool isNewMark, int dualPriceIdx, CallbackInt handler)
	{
		if (isOwned)
		{
			this.SetOwnedCharacterSlot(index, characterUID);
			Helper_Linker.SetActiveLinkedGO(this, "NewPont", isNewMark);
			Helper_Linker.SetActiveLinkedGO(this, "Select_Glow", isSelect);
		}
		else
		{
			this.DualPriceIndex = dualPriceIdx;
			this.SetNotOwnedCharacterSlot(index, characterID);
			Helper_Linker.SetActiveLinkedGO(this, "NewPont", false);
			Helper_Linker.SetActiveLinkedGO(this, "Select_Glow", false);
		}
		this.SetButtonHandler(handler);
	}

	public void ToggleDuarPrice()
	{
		this.ChangeDualPriceIndex();
		this.SetDualPrice();
	}

	public int GetDualPriceIndex()
	{
		return this.DualPriceIndex;
	}

	/// <summary>
	/// Leaves CharacterID at 0, so the lookups receive the UID with a zero ID.
	/// </summary>
	private void SetOwnedCharacterSlot(int index, long characterUID)
	{
		this.Index = index;
		this.CharacterUID = characterUID;
		this.CharacterID = 0;
		this.SetupComponent();
	}

	public void SetNotOwnedCharacterSlot(int index, int characterID)
	{
		this.Index = index;
		this.CharacterUID = 0L;
		this.CharacterID = characterID;
		this.SetupComponent();
	}

	/// <summary>
	/// Lighter setup for a display-only slot: level and portrait only, with the badge forced to
	/// Normal, no check box or price, and index 0.
	/// </summary>
	public void SetCharacterSlot(int characterID)
	{
		this.Index = 0;
		this.CharacterUID = 0L;
		this.CharacterID = characterID;
		Helper_Linker.ToggleLinkedObject(this, "Lv", "Normal");
		this.SetLevel();
		this.SetIllustImage();
	}

	public void HideLevel()
	{
		Text text = Helper_Linker.GetText(this, "Level_Text");
		if (null == text)
		{
			return;
		}
		Helper_UI.SetActive(text, false);
	}

	private void SetupComponent()
	{
		this.SetLevel();
		this.SetCheckBox();
		this.SetIllustImage();
		this.SetToggleLinked();
	}

	/// <summary>
	/// Shows the account level from LobbyStatus and hides the text when that level is 0 or below.
	/// </summary>
	private void SetLevel()
	{
		Text text = Helper_Linker.GetText(this, "Level_Text");
		if (null == text)
		{
			return;
		}
		int accountLevel = LobbyManager.Get().LobbyStatus.GetAccountLevel();
		bool isLevelShown = 0 < accountLevel;
		Helper_UI.SetActive(text, isLevelShown);
		if (isLevelShown)
		{
			Helper_Linker.SetText(this, "Level_Text", accountLevel.ToString());
		}
	}

	private void SetCheckBox()
	{
		bool isUsingCharacter = LobbyManager.Get().LobbyStatus.IsUsingCharacter(this.CharacterUID);
		Helper_Linker.SetActiveLinkedGO(this, "CheckBox", isUsingCharacter);
	}

	/// <summary>
	/// The portrait is left unchanged when no character record is found.
	/// </summary>
	private void SetIllustImage()
	{
		GDS_Character dBCharacter = LobbyManager.Get().LobbyStatus.GetDBCharacter(this.CharacterUID, this.CharacterID);
		if (dBCharacter != null)
		{
			Sprite sprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER_ICON, dBCharacter.LobbyIconName);
			Helper_Linker.SetSprite(this, "Illust_Image", sprite);
		}
	}

	/// <summary>
	/// Owned characters show the Max badge once the account level reaches GameDB's maximum, and
	/// Normal below it. Unowned characters get the None variant and a price, with the cost text in
	/// one of two colours depending on IsPurchaseCharacter.
	/// </summary>
	private void SetToggleLinked()
	{
		GDS_Character dBCharacter = LobbyManager.Get().LobbyStatus.GetDBCharacter(this.CharacterUID, this.CharacterID);
		if (dBCharacter == null)
		{
			return;
		}
		if (LobbyManager.Get().LobbyStatus.IsOwnedCharacter(this.CharacterUID))
		{
			int accountLevel = LobbyManager.Get().LobbyStatus.GetAccountLevel();
			int accountMaxLevel = singleton<GameDB>.instance.GetAccountMaxLevel();
			if (accountLevel >= accountMaxLevel)
			{
				Helper_Linker.ToggleLinkedObject(this, "Lv", "Max");
			}
			else
			{
				Helper_Linker.ToggleLinkedObject(this, "Lv", "Normal");
			}
		}
		else
		{
			Helper_Linker.ToggleLinkedObject(this, "Lv", "None");
			if (dBCharacter.PriceType == GDE_PriceType.GDE_PRICE_TYPE_05)
			{
				this.SetDualPrice();
			}
			else
			{
				Sprite sprite = UIUtility.LoadSprite_PriceIcon(dBCharacter.PriceType);
				string priceColorHex = (!LobbyManager.Get().LobbyStatus.IsPurchaseCharacter(this.CharacterID)) ? "DB3D3D" : "FBE444";
				Color color = UIUtility.HexToColor(priceColorHex, 1f);
				Helper_Linker.SetSprite(this, "CoinIcon_Image", sprite);
				Helper_Linker.SetMoneyColor(this, "BuyCost_Text", color);
				Helper_Linker.SetMoney_Notation(this, "BuyCost_Text", dBCharacter.Price);
			}
		}
	}

	/// <summary>
	/// The character's Price value serves as the key for the dual price list. DualPriceIndex must
	/// be a valid index into that list, and the colour check passes that entry's price type and
	/// amount to IsPurchaseCharacter.
	/// </summary>
	public void SetDualPrice()
	{
		GDS_Character dBCharacter = LobbyManager.Get().LobbyStatus.GetDBCharacter(this.CharacterUID, this.CharacterID);
		if (dBCharacter != null)
		{
			if (dBCharacter.PriceType == GDE_PriceType.GDE_PRICE_TYPE_05)
			{
				System.Collections.Generic.List<GDS_DualPrice> dualPriceList = singleton<GameDB>.instance.FindDualPriceList(dBCharacter.Price);
				if (dualPriceList != null)
				{
					Sprite sprite = UIUtility.LoadSprite_PriceIcon(dualPriceList[this.DualPriceIndex].PriceType);
					string priceColorHex = (!LobbyManager.Get().LobbyStatus.IsPurchaseCharacter(dualPriceList[this.DualPriceIndex].PriceType, dualPriceList[this.DualPriceIndex].Price)) ? "DB3D3D" : "FBE444";
					Color color = UIUtility.HexToColor(priceColorHex, 1f);
					Helper_Linker.SetSprite(this, "CoinIcon_Image", sprite);
					Helper_Linker.SetMoneyColor(this, "BuyCost_Text", color);
					Helper_Linker.SetMoney_Notation(this, "BuyCost_Text", dualPriceList[this.DualPriceIndex].Price);
				}
			}
		}
	}

	/// <summary>
	/// Cycles the index from 0 to Count - 1 and wraps; with two entries it goes 0, 1, 0. A negative
	/// index also advances, so -1 becomes 0.
	/// </summary>
	private void ChangeDualPriceIndex()
	{
		GDS_Character dBCharacter = LobbyManager.Get().LobbyStatus.GetDBCharacter(this.CharacterUID, this.CharacterID);
		if (dBCharacter != null)
		{
			if (dBCharacter.PriceType == GDE_PriceType.GDE_PRICE_TYPE_05)
			{
				System.Collections.Generic.List<GDS_DualPrice> dualPriceList = singleton<GameDB>.instance.FindDualPriceList(dBCharacter.Price);
				if (dualPriceList != null)
				{
					this.DualPriceIndex = ((this.DualPriceIndex < dualPriceList.Count - 1) ? (this.DualPriceIndex + 1) : 0);
				}
			}
		}
	}

	/// <summary>
	/// Owned characters report the slot Index to the handler, and unowned ones with a positive ID
	/// open the purchase view; otherwise the click does nothing.
	/// </summary>
	public void OnBtnClicked_Slot()
	{
		if (LobbyManager.Get().LobbyStatus.IsOwnedCharacter(this.CharacterUID))
		{
			if (this.OnBtnClickHandler_Select != null)
			{
				this.OnBtnClickHandler_Select(this.Index);
			}
		}
		else if (this.CharacterID > 0)
		{
			LobbyUI.Get().RelatedCharacterUI_ShowCharacterPurchase(this.CharacterID);
		}
	}

	/// <summary>
	/// Copies keep the prefab's local scale, are parented without keeping world position, and are
	/// returned inactive, so the caller must activate them.
	/// </summary>
	public static UIComponent_CharacterSlot CreateComponent(Transform parent)
	{
		GameObject prefab = UIUtility.CreateComponent_OutGame("UIComponent_CharacterSlot");
		GameObject slotObject = Object.Instantiate(prefab);
		slotObject.transform.localScale = prefab.transform.localScale;
		slotObject.transform.localPosition = Vector3.zero;
		slotObject.transform.SetParent(parent, false);
		slotObject.SetActive(false);
		return slotObject.GetComponent<UIComponent_CharacterSlot>();
	}
}
