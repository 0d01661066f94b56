/*
 * Lists every star card back from GameDB in a scroll view, previews the selected one and shows the
 * buttons that fit its state. Each refresh goes through TryListUpdate. That method sorts the list
 * first, because the scroll slots, preview and buttons all read the list by index. Selection is an
 * index into this sorted list, set by slot clicks and reset by UpdateCardBackList. Use and buy
 * requests are passed to LobbyStatus with the selected back's ID.
 */
using RenneRa;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class UI_PopUpWindow_CardBack : UI_PopUpWindow_Base
{
	// -------------------------------------------------------
	// private / protected - 변수 등등 설정
	// -------------------------------------------------------
	private const string STARCARD_BACK = "StarCard_Back_";
	private const string STARCARD_BACK_NAME = "STARCARDBACK_NAME_";
	private const string STARCARD_BACK_OPEN = "STARCARDBACK_OPEN_";

	public Image cardImage;
	public Image backCardImage;
	public Text cardBackText;
	public UI_ScrollContent_StarCardBackList scrollContent;

	public Text cardBackOpenText;
	public Image priceIconImage;
	public Text priceText;
	public GameObject[] btnArray;

	private List<GDS_ClientDefine.GDS_StarCardBack> _cardBackList = new List<GDS_ClientDefine.GDS_StarCardBack>();
	private int _selectIndex = 0;
	// -------------------------------------------------------

	// -------------------------------------------------------
	// Unitiy function 등등
	// -------------------------------------------------------
	public UI_PopUpWindow_CardBack() : base(RenneRa.Window.WindowID.POPUP_WINDOW_STARCARD_BACK, true) { }

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);

		// The scroll view calls back into this window to fill and clear slots, so the hooks are
		// set before the first TryListUpdate.
		if (null != scrollContent)
		{
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
		}

		if (null != _cardBackList)
			_cardBackList = common.util.singleton<common.GameDB>.instance.DB_StarCardBack.DataList.Values.ToList();

		TryListUpdate();
	}

	public override void HideWindow(bool isAnimation)
	{
		if (null != scrollContent)
			scrollContent.Clear();

		if (null != _cardBackList && 0 < _cardBackList.Count)
			_cardBackList.Clear();

		_selectIndex = 0;

		base.HideWindow(isAnimation);
	}
	// -------------------------------------------------------

	// -------------------------------------------------------
	// UI_PopUpWindow_CardBack functions
	// -------------------------------------------------------
	public void UpdateCardBackList()
	{
		// Puts the selection back on the first slot, which AlignList fills with the card back in
		// use when it is found.
		_selectIndex = 0;
		TryListUpdate();
	}

	private void TryListUpdate()
	{
		// 정렬
		AlignList();

		// 리스트 갱신
		if (null != scrollContent)
			scrollContent.TryListUpdate(_cardBackList.Count);

		// 전시되는 스타카드 등록
		SetCardImage();

		// 선택한 슬롯에 따른 버튼 상태를 셋팅한다.
		SetSelectSlot_ButtonState();
	}

	// 보유한 카드백은 상위권에 표시되도록 정렬 한다.
	private void AlignList()
	{
		// Owned backs come first and each group is ordered by ID; then the back in use moves to
		// the front. E.g. owned 3 and 5, unowned 1 and 2, with 5 in use: the sort gives 3,5,1,2
		// and the move gives 5,3,1,2.
		if (null == _cardBackList || _cardBackList.Count <= 0)
			return;

		// 보유 여부에 따라 정렬
		_cardBackList.Sort(new CardBackSort());

		// 사용 카드백을 제일 상위로 끌어올린다.
		int useCardBackID = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetUseStarCardBackID();
		int index = _cardBackList.FindIndex(data => data.ID == useCardBackID);
		if (0 <= index)
		{
			var cardback = _cardBackList[index];
			_cardBackList.RemoveAt(index);
			_cardBackList.Insert(0, cardback);
		}
	}

	// 현재 선택되어진 카드에 대해서 셋팅 한다.
	private void SetCardImage()
	{
		// Returns early when the index is out of range, such as on an empty list, leaving the
		// previous preview in place.
		var cardback = GetStarCardBackData(_selectIndex);
		if (null == cardback)
			return;

		if (null != cardImage)
		{
			cardImage.sprite = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD_BACK, STARCARD_BACK + cardback.StarCardBack);
		}

		if (null != backCardImage)
		{
			backCardImage.sprite = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD_BACK, STARCARD_BACK + cardback.BlackCardBack);
		}

		if (null != cardBackText)
		{
			cardBackText.text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(STARCARD_BACK_NAME + cardback.InName);
		}
	}

	// 선택한 슬롯에 따른 버튼 상태를 셋팅한다.
	private void SetSelectSlot_ButtonState()
	{
		// Every button and the open text are hidden first, so only the controls for the current
		// state stay visible.
		HideButton();

		var cardback = GetStarCardBackData(_selectIndex);
		if (null == cardback)
			return;

		// Selected takes precedence over owned, and anything neither selected nor owned is Lock.
		var iconState = GetCurrIconState(cardback.ID);

		switch (iconState)
		{
			case Client_StarCardBackData.StarCardBackIconState.Lock:
			{
				switch (cardback.PriceType)
				{
				// A locked back priced in cash shows its localized unlock text and no button.
				case GDE_PriceType.Cash:
					{
						if(null != cardBackOpenText)
						{
							Helper_UI.SetActive(cardBackOpenText, true);
							cardBackOpenText.text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(STARCARD_BACK_OPEN + cardback.InName);
						}
					}
					break;
				default:
					{
						// Other locked backs show the button at the Lock index together with the
						// price icon and a comma-formatted price.
						SetButton((int)iconState);

						if (null != priceIconImage)
							priceIconImage.sprite = UIUtility.LoadSprite_PriceIcon(cardback.PriceType);

						if (null != priceText)
							priceText.text = UIUtility.Util_MakeMoneyString_InsertComma(cardback.Price);
					}
					break;
				}
			}
			break;
		default:
			{
				SetButton((int)iconState);
			}
			break;
		}
	}

	private void SetButton(int _index)
	{
		// btnArray is indexed by the state's int value, and an index past the end shows nothing.
		if (_index < btnArray.Length)
			Helper_UI.SetActive(btnArray[_index], true);
	}

	private void HideButton()
	{
		int count = btnArray.Length;
		for (int i = 0; i < count; i++)
			Helper_UI.SetActive(btnArray[i], false);

		Helper_UI.SetActive(cardBackOpenText, false);
	}

	private void OnScrollUpdateListItem(int _index, UIComponent_PopUp_StarCardBackSlot _slot)
	{
		var cardback = GetStarCardBackData(_index);
		if (null != cardback)
		{
			var iconState = GetCurrIconState(cardback.ID);
			bool isSelect = (_index == _selectIndex);
			// The slot is marked selected when its index matches _selectIndex and calls
			// OnClickSelectSlot when clicked.
			_slot.Init(_index, isSelect, cardback, iconState, OnClickSelectSlot);
		}
	}

	private void OnScrollClearListItem(int index, UIComponent_PopUp_StarCardBackSlot _slot)
	{
		if (null != _slot)
			_slot.Clear();
	}

	// ---------------------------------------------------------------------------------
	// Event
	// ---------------------------------------------------------------------------------
	private void OnClickSelectSlot(int _index)
	{
		// Re-sorting after a click keeps the same order while ownership is unchanged, so the index
		// still points at the clicked back.
		_selectIndex = _index;
		TryListUpdate();
	}

	// ---------------------------------------------------------------------------------
	// util
	// ---------------------------------------------------------------------------------
	private Client_StarCardBackData.StarCardBackIconState GetCurrIconState(int _back_id)
	{
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSelectStarCardBack_ID(_back_id))
			return Client_StarCardBackData.StarCardBackIconState.Select;

		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedStarCardBack_ID(_back_id))
			return Client_StarCardBackData.StarCardBackIconState.Nomal;

		return Client_StarCardBackData.StarCardBackIconState.Lock;
	}

	private GDS_ClientDefine.GDS_StarCardBack GetStarCardBackData(int _index)
	{
		if (null == _cardBackList)
			return null;

		// Any index below zero or past the end gives null, which every caller treats as nothing to
		// show.
		if (_index < 0 || _cardBackList.Count <= _index)
			return null;

		return _cardBackList[_index];
	}

	// ---------------------------------------------------------------------------------
	// 버튼 이벤트 함수
	// ---------------------------------------------------------------------------------

	// 선택 버튼
	public void OnBtnClick_SaveSelectSlot()
	{
		// 현재 선택한 스타카드 뒷면을 서버에 저장 한다.
		var cardback = GetStarCardBackData(_selectIndex);
		// Only the request is sent here; the list is not refreshed by this handler.
		if (null != cardback)
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryCardBack_UseCardBack(cardback.ID);
	}

	// 구매 버튼
	public void OnBtnClick_BuyCardBack()
	{
		var cardback = GetStarCardBackData(_selectIndex);
		if (null != cardback)
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryCardBack_Buy(cardback.PriceType, cardback.ID);
	}
	// -------------------------------------------------------

	// -------------------------------------------------------
	// nested class
	// -------------------------------------------------------
	// 보유 여부에 따라 정렬
	private class CardBackSort : IComparer<GDS_ClientDefine.GDS_StarCardBack>
	{
		/// <summary>
		/// A bool compares true above false, so comparing right's ownership with left's puts owned
		/// backs first. Ties fall back to ascending ID.
		/// </summary>
		public int Compare(GDS_ClientDefine.GDS_StarCardBack _left, GDS_ClientDefine.GDS_StarCardBack _right)
		{		
			int compare = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedStarCardBack_ID(_right.ID).CompareTo(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedStarCardBack_ID(_left.ID));
			if (compare == 0)
				return _left.ID.CompareTo(_right.ID);

			return compare;
		}
	}
	// -------------------------------------------------------
}
