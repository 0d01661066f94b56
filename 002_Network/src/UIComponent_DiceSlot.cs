using UnityEngine;
using Singleton.Data;

/// <summary>
/// A dice in the dice lists: owned ones show their level, the others their price; pressed, it
/// reports its index to the list, which decides what to do with an unowned dice.
/// </summary>
public class UIComponent_DiceSlot : ScrollListItem
{
	/// <summary>
	/// -1 until Init and again after Clear.
	/// </summary>
	protected int Index = -1;
	protected int DiceID;
	protected long DiceUID;
	protected CallbackInt OnBtnClickHandler_Select;

	public void Init(int index, long diceUID, int diceID, bool isOwned, bool isSelect, bool isNewMark, CallbackInt handler)
	{
		Index = index;
		// An unowned dice keeps uid 0. Every later lookup here reads this field, not the uid
		// passed in.
		DiceUID = isOwned ? diceUID : 0L;
		DiceID = diceID;
		OnBtnClickHandler_Select = handler;

		GDS_ClientDefine.GDS_Dice dbDice = LobbyManager.Get().LobbyStatus.GetDBDice(DiceUID, DiceID);
		if (null != dbDice)
		{
			Sprite icon = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_DICE_ICON, dbDice.IconName);
			Helper_Linker.SetSprite(this, "Illust_Image", icon);
			Helper_Linker.SetText(this, "Name_Text", UIUtility.GetDice_Name(dbDice.Name));
		}

		// The new mark, glow and check box never show on an unowned dice, whatever the flags say.
		Helper_Linker.SetActiveLinkedGO(this, "NewPont", isOwned && isNewMark);
		Helper_Linker.SetActiveLinkedGO(this, "Select_Glow", isOwned && isSelect);
		Helper_Linker.SetActiveLinkedGO(this, "CheckBox", isOwned && LobbyManager.Get().LobbyStatus.IsUsingDice(DiceUID));

		if (isOwned)
		{
			Helper_Linker.ToggleLinkedObject(this, "Lv", "Normal");
			Helper_Linker.SetText(this, "Level_Text", UIUtility.GetDice_Level(LobbyManager.Get().LobbyStatus.GetDiceLevel(DiceUID)));
		}
		else if (null != dbDice)
		{
			Helper_Linker.ToggleLinkedObject(this, "Lv", "None");
			// Gold when IsPurchaseDice holds for the dice, red otherwise.
			string color = LobbyManager.Get().LobbyStatus.IsPurchaseDice(DiceID) ? UIUtility.GOLD_HEX : UIUtility.RED_HEX;
			Helper_Linker.SetSprite(this, "CoinIcon_Image", UIUtility.LoadSprite_PriceIcon(dbDice.PriceType));
			Helper_Linker.SetMoneyColor(this, "BuyCost_Text", UIUtility.HexToColor(color, 1f));
			// Only set when the dice data was found.
			Helper_Linker.SetMoney_Notation(this, "BuyCost_Text", dbDice.Price);
		}
	}

	public override void Clear()
	{
		base.Clear();
		Index = -1;
		DiceID = 0;
		DiceUID = 0L;
		OnBtnClickHandler_Select = null;
	}

	public void OnBtnClicked_Slot()
	{
		// After Clear the handler is null, so a press on a cleared slot reports nothing.
		if (null != OnBtnClickHandler_Select)
			OnBtnClickHandler_Select(Index);
	}
}
