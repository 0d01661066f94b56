/*
 * One selectable card-back slot in a scroll list. It shows the back's icon, a frame color, and
 * either a select marker (slot 0) or a lock marker with an optional price. A click reports the
 * slot index through the callback stored by Init. Clear hides the markers, sets the index to -1
 * and drops the callback, so a cleared slot reports nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_StarCardBackSlot : ScrollListItem
{
	const string STARCARD_BACK_ICON = "StarCard_Back_Icon_";

	public Image	 cardIconImage;
	public GameObject selectObj;
	public GameObject lockObj;
	public Image	 priceIconImage;			// 재화 버튼의 Price_Icon
	public Text		 priceText;
	public Image	 guidImage;
	/// <summary>
	/// Indexed by SetGuidImage: 1 marks the current selection, 0 the Select state, and any other
	/// entry is the integer value of the icon state.
	/// </summary>
	public Color[]	 guidColorArray;

	Action<int> _eventSelectSlot;
	/// <summary>
	/// Set to -1 by Clear and to the list index by Init.
	/// </summary>
	int _slotIndex;

	public override void Clear()
	{
		HideObj();

		_slotIndex = -1;

		_eventSelectSlot = null;
	}

	public void Init(int _index, bool _is_cur_select, GDS_ClientDefine.GDS_StarCardBack _db_card_back, Client_StarCardBackData.StarCardBackIconState _icon_state, Action<int> _func)
	{
		_slotIndex = _index;
		// Stored before the null check, so a slot without DB data still reports its index when
		// clicked.
		_eventSelectSlot = _func;

		if(_db_card_back == null)
		{
			return;
		}
		
		if(null != cardIconImage)
		{
			cardIconImage.sprite = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD_BACK, STARCARD_BACK_ICON + _db_card_back.InName);
		}

		// The color is set before the slot state, which hides and then reshows the markers.
		SetGuidImage(_is_cur_select, _icon_state);
		SetSlotState(_db_card_back, _icon_state);
	}

	void SetGuidImage(bool _is_cur_select, Client_StarCardBackData.StarCardBackIconState _icon_state)
	{
		if(null != guidImage)
		{
			// The current selection always gets index 1. Otherwise the Select state maps to 0, and
			// every other state uses its enum integer as the index.
			int color_index  = (_is_cur_select) ? 1 : ((Client_StarCardBackData.StarCardBackIconState.Select == _icon_state) ? 0 : (int)_icon_state);
			guidImage.color = guidColorArray[color_index];
		}
	}

	void SetSlotState(GDS_ClientDefine.GDS_StarCardBack _db_card_back, Client_StarCardBackData.StarCardBackIconState _icon_state)
	{
		HideObj();

		// Slot 0 always shows the select marker and never the lock or price, whatever its icon
		// state.
		if(_slotIndex == 0)
		{
			Helper_UI.SetActive(selectObj, true);
		}
		else if(Client_StarCardBackData.StarCardBackIconState.Lock == _icon_state)
		{
			Helper_UI.SetActive(lockObj, true);

			// A back with PriceType NONE hides the whole price container instead of showing an
			// empty price.
			if(GDEPriceTypeKeys.PriceType___NONE == _db_card_back.PriceType)
			{
				if(null != priceIconImage)
				{
					Helper_UI.SetActive(priceIconImage.transform.parent, false);
				}
			}
			else
			{
				if(null != priceIconImage)
				{
					Helper_UI.SetActive(priceIconImage.transform.parent, true);
					priceIconImage.sprite = UIUtility.LoadSprite_PriceIcon(_db_card_back.PriceType);
				}

				if(null != priceText)
				{
					priceText.text = UIUtility.Util_MakeMoneyString_InsertComma(_db_card_back.Price);
				}
			}
		}
	}

	void HideObj()
	{
		Helper_UI.SetActive(selectObj, false);
		Helper_UI.SetActive(lockObj, false);
	}

	#region Btn_Event
	public void OnBtnClick_Select()
	{
		if(null != _eventSelectSlot)
		{
			// Passes the stored index, or -1 after Clear, to the owner's callback.
			_eventSelectSlot(_slotIndex);
		}
	}
	#endregion
}
