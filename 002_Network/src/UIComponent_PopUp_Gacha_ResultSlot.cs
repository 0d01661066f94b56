/*
 * Fills one result cell of a gacha result popup from a Client_GachaData.GachaData record. Init
 * first hides every reward visual. It then shows exactly one visual chosen by gachaType: a
 * currency icon, a star card, or a sprite loaded for a character, dice or item found in the game
 * DB. Finally it writes a value label, replays the slot animation and plays a sound. Init stores
 * _gachaType, and SetValue reads it later to pick which label gets the text, so it must be set
 * before SetValue runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_Gacha_ResultSlot : MonoBehaviour
{
	const string ANI_NAME_GACHA_RESULT_SLOT = "Gacha_ResultSlot";

	public Transform starCardTrans;
	public Image	 itemImage;
	public Image	 currencyImage;
	public Text		 valueText;
	public Text		 starCardValueText;
	public Animation animation;

	/// <summary>
	/// Created on the first star-card result and reused by every later Init on this slot.
	/// </summary>
	UIComponent_StarCard_S _starCardUI = null;
	Client_GachaData.GachaType _gachaType = Client_GachaData.GachaType.None;

	public void Init(Client_GachaData.GachaData _data)
	{
		// A null record returns before the slot is activated, so the slot keeps whatever it showed
		// before.
		if(_data == null) { return; }

		Helper_UI.SetActive(gameObject, true);

		// The slot is reused, so every visual is hidden first; otherwise a star card from an
		// earlier result could stay visible under a new item sprite.
		HideReward();

		string valueStr = string.Empty;
		int count = 1;

		_gachaType = _data.gachaType;

		switch(_data.gachaType)
		{
			case Client_GachaData.GachaType.Gold:
				{
					SetCurrency(UIUtility.LoadSprite_RewardType(GDEItemKeys.RewardType___GOLD));
					// The amount gained is current minus previous gold, and a drop or no change
					// shows 0. For example, prev 1000 and cur 1500 gives 500, which is then
					// formatted with commas.
					long gacha_money = _data.prevGold < _data.curGold ? _data.curGold - _data.prevGold : 0;
					valueStr = UIUtility.Util_MakeMoneyString_InsertComma(gacha_money);
				}
				break;

			case Client_GachaData.GachaType.Dia:
				{
					SetCurrency(UIUtility.LoadSprite_RewardType(GDEItemKeys.RewardType__DIAMOND));
					long dia = _data.prevDia < _data.curDia ? _data.curDia - _data.prevDia : 0;
					valueStr = UIUtility.Util_MakeMoneyString_InsertComma(dia);
				}
				break;

			case Client_GachaData.GachaType.StarCard:
				{
					SetStarCard(_data.starcardID);
					// Only star cards carry a count; the other non-currency types keep the default
					// of 1.
					count = _data.starcardCount;
				}
				break;

			case Client_GachaData.GachaType.Character:
				{
					GDS_ClientDefine.GDS_Character gds_char = common.util.singleton<common.GameDB>.instance.FindCharacter(_data.characterID);
					if(gds_char != null)
					{
						SetItem(Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_CHARACTER, gds_char.FullbodyImgName));
					}
				}
				break;

			case Client_GachaData.GachaType.Dice:
				{
					GDS_ClientDefine.GDS_Dice gds_dice = common.util.singleton<common.GameDB>.instance.FindDice(_data.diceID);
					if(gds_dice != null)
					{
						SetItem(Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_DICE_ICON, gds_dice.IconName));
					}
				}
				break;

			case Client_GachaData.GachaType.Item:
				{
					GDS_ClientDefine.GDS_CharacterItem gds_item = common.util.singleton<common.GameDB>.instance.FindCharacterItem(_data.itemID);
					if(gds_item != null)
					{
						SetItem(Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_ITEM, gds_item.ItemIcon));
					}
				}
				break;
		}

		// Only the Gold and Dia cases fill valueStr, so every other type falls back to "x{count}",
		// e.g. starcardCount 3 gives "x3". A character, dice or item whose DB entry is missing
		// shows no image but still gets "x1".
		if(string.IsNullOrEmpty(valueStr))
		{
			valueStr = string.Format("x{0}", count);
		}

		SetValue(valueStr);

		// The animation is reset before playing so a reused slot replays from its first frame.
		AnimationUtil.ResetAni(animation, ANI_NAME_GACHA_RESULT_SLOT);
		AnimationUtil.PlayAnimation(animation, ANI_NAME_GACHA_RESULT_SLOT, WrapMode.Once);
		PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_DECK_SLOT_SET); // 슬롯 사운드 호출.
	}

	public void Clear()
	{
		AnimationUtil.StopAnimation(animation);
	}

	void HideReward()
	{
		Helper_UI.SetActive(starCardTrans, false);
		Helper_UI.SetActive(itemImage, false);
		Helper_UI.SetActive(currencyImage, false);
		Helper_UI.SetActive(valueText, false);
	}

	void SetValue(string _str_value)
	{
		// Star-card results put their text on starCardValueText and keep the general valueText
		// hidden.
		if(_gachaType == Client_GachaData.GachaType.StarCard)
		{
			Helper_UI.SetActive(valueText, false);

			if(null != starCardValueText)
			{
				starCardValueText.text = _str_value;
			}
		}
		else
		{
			Helper_UI.SetActive(valueText, true);

			if(null != valueText)
			{
				valueText.text = _str_value;
			}
		}
	}

	void SetItem(Sprite _item_sprite)
	{
		Helper_UI.SetActive(itemImage, true);

		if(null != itemImage)
		{
			itemImage.sprite = _item_sprite;
		}
	}

	void SetCurrency(Sprite _currency_sprite)
	{
		Helper_UI.SetActive(currencyImage, true);

		if(null != currencyImage)
		{
			currencyImage.sprite = _currency_sprite;
		}
	}

	void SetStarCard(int _starcard_id)
	{
		Helper_UI.SetActive(starCardTrans, true);

		// The star card child is built under starCardTrans only once and then reconfigured on each
		// call.
		if(null == _starCardUI)
		{
			_starCardUI = UIComponent_StarCard_S.CreateComponent(starCardTrans);
		}

		if(null != _starCardUI)
		{
			Helper_UI.SetActive(_starCardUI, true);
			_starCardUI.SetNotOwnedDeck_ForGacha(_starcard_id);
		}
	}
}
