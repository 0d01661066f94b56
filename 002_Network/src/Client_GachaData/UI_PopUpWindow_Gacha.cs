/*
 * Turns a server reward response into a queue of single reward steps and shows them one at a time
 * before opening a result window. Each Init overload fills _gachaDataList from a purchase, gift
 * box or mail response, then hands the list to the result window and sets the box theme.
 * ShowWindow calls StartGacha, which shows the UI for the head entry. The next button either
 * finishes the current step's animation or drops the head entry and shows the next one. When the
 * queue is empty, the button opens the result window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Client_GachaData
{
	/// <summary>
	/// One reward step. Each SetData_ method calls Clear first, so only the fields of its own
	/// gachaType hold values and every other field reads zero.
	/// </summary>
	public class GachaData
	{
		public GachaType gachaType;
		public long prevGold;
		public long curGold;
		public int prevDia;
		public int curDia;
		public int characterID;
		public int diceID;
		public int starcardID;
		public int starcardCount;
		public int itemID;

		public GachaData()
		{
			
		}

		public void SetData_Gold(long _prev_gold, long _cur_gold)
		{
			Clear();
			gachaType = GachaType.Gold;
			prevGold = _prev_gold;
			curGold = _cur_gold;
		}

		public void SetData_Dia(int _prev_dia, int _cur_dia)
		{
			Clear();
			gachaType = GachaType.Dia;
			prevDia = _prev_dia;
			curDia = _cur_dia;
		}

		public void SetData_Charcter(long _prev_gold, long _cur_gold, int _character_id)
		{
			Clear();
			gachaType = GachaType.Character;
			prevGold = _prev_gold;
			curGold = _cur_gold;
			characterID = _character_id;
		}

		public void SetData_Dice(long _prev_gold, long _cur_gold, int _dice_id)
		{
			Clear();
			gachaType = GachaType.Dice;
			prevGold = _prev_gold;
			curGold = _cur_gold;
			diceID = _dice_id;
		}

		public void SetData_Starcard(int _starcard_id, int _count)
		{
			Clear();
			gachaType = GachaType.StarCard;
			starcardID = _starcard_id;
			starcardCount = _count;
		}

		public void SetData_Item(int _item_id)
		{
			Clear();
			gachaType = GachaType.Item;
			itemID = _item_id;
		}

		/// <summary>
		/// Resets the type to None and every field to zero; the window also calls it on an entry
		/// before dropping it from the queue.
		/// </summary>
		public void Clear()
		{
			gachaType = GachaType.None;
			prevGold = 0;
			curGold = 0;
			prevDia = 0;
			curDia = 0;
			characterID = 0;
			diceID = 0;
			starcardID = 0;
			starcardCount = 0;
			itemID = 0;
		}
	}
}

public class UI_PopUpWindow_Gacha : UI_PopUpWindow_Base
{
	// -------------------------------------------------------
	// private / protected - 변수 등등 설정
	// -------------------------------------------------------
	public Text cachaCountText;
	public UIComponent_PopUp_GachaBox gachaBox;
	public List<UIComponent_PopUp_Gacha> gachaUIList;
	public List<GameObject> showEffectList;
	public List<GameObject> hideEffectList;

	private Animation _animaion;
	/// <summary>
	/// Queue of reward steps. Index 0 is the step on screen; the list is rebuilt by each Init and
	/// consumed from the front by RemoveGacha.
	/// </summary>
	private List<Client_GachaData.GachaData> _gachaDataList = new List<Client_GachaData.GachaData>();
	/// <summary>
	/// Running gold total while the queue is built, so the gold, character and dice entries chain
	/// their prev and cur values one after another.
	/// </summary>
	private long _cachaGold;
	/// <summary>
	/// Set while StartGacha runs; the advance branch of the next button ignores clicks while it is
	/// true, and it stays true if StartGacha found an empty queue.
	/// </summary>
	private bool _isStartGacha = false;
	private UIComponent_PopUp_Gacha _curGachaUI;
	private UI_PopUpWindow_GachaResult _gachaResult;
	// -------------------------------------------------------

	// -------------------------------------------------------
	// Unitiy function 등등
	// -------------------------------------------------------
	public UI_PopUpWindow_Gacha() : base(RenneRa.Window.WindowID.POPUP_WINDOW_GACHA, false) { }

	protected override void InitWindow()
	{
		_animaion = GetComponent<Animation>();
	}

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);

		ShowEffectList();

		// 갸차 시작
		StartGacha();
	}

	public override void HideWindow(bool isAnimation)
	{
		// Clears every entry and the queue and resets the gold total, current UI and flag, so the
		// next Init starts from nothing.
		if (IsGachaDataList())
		{
			int count = _gachaDataList.Count;
			for (int i = 0; i < count; ++i)
				_gachaDataList[i].Clear();

			_gachaDataList.Clear();
		}

		_cachaGold = 0;
		_curGachaUI = null;
		_isStartGacha = false;

		base.HideWindow(isAnimation);
	}
	// -------------------------------------------------------

	// -------------------------------------------------------
	// UI_PopUpWindow_Gacha functions
	// -------------------------------------------------------
	public void Init(common.net.msg.web.response.buy_gacha _response)
	{
		if (null == _response)
			return;

		// AddGold must run before AddCharacter and AddDice, because it seeds _cachaGold and they
		// extend it.
		_gachaDataList.Clear();

		// 골드
		AddGold(_response.delta_gold, _response.character_sell_gold, _response.dice_sell_gold);
		// 별 카드
		AddStarCard(_response.delta_starcard_list);
		// 다이아
		AddDia(_response.delta_free_dia);
		// 캐릭터
		AddCharacter(_response.character_info, _response.character_sell_gold);
		// 주사위
		AddDice(_response.dice_info, _response.dice_sell_gold);
		// 아이템
		AddItem(_response.item_list);

		// 구매 상품 정보
		var shop = common.util.singleton<common.GameDB>.instance.FindShop(_response.account_buy_product_info.PRODUCT_ID);
		// The result window and box theme are set only when the product maps to a shop row whose
		// GoodsValue is positive; that value is used as the gacha list id.
		if (null != shop)
		{
			if (0 < shop.GoodsValue)
			{
				// 결과 화면 셋팅
				AddData_GachaResult(shop.GoodsValue);
			}
		}
	}

	public void Init(common.net.msg.web.response.gift_box_open _response)
	{
		if (null == _response)
			return;

		// Same build order as the purchase overload, but the gacha list id comes straight from
		// open_product_id with no shop lookup.
		_gachaDataList.Clear();

		// 골드
		AddGold(_response.delta_gold, _response.character_sell_gold, _response.dice_sell_gold);
		// 별 카드
		AddStarCard(_response.delta_starcard_list);
		// 다이아
		AddDia(_response.delta_free_dia);
		// 캐릭터
		AddCharacter(_response.character_info, _response.character_sell_gold);
		// 주사위
		AddDice(_response.dice_info, _response.dice_sell_gold);
		// 아이템
		AddItem(_response.item_list);

		// 결과 화면 셋팅
		AddData_GachaResult(_response.open_product_id);
	}

	public void Init(common.net.msg.web.response.mail_gacha_receive _response)
	{
		if (null == _response)
			return;

		// Same build order again, with the gacha list id taken from open_product_id.
		_gachaDataList.Clear();

		// 골드
		AddGold(_response.delta_gold, _response.character_sell_gold, _response.dice_sell_gold);
		// 별 카드
		AddStarCard(_response.delta_starcard_list);
		// 다이아
		AddDia(_response.delta_free_dia);
		// 캐릭터
		AddCharacter(_response.character_info, _response.character_sell_gold);
		// 주사위
		AddDice(_response.dice_info, _response.dice_sell_gold);
		// 아이템
		AddItem(_response.item_list);

		// 결과 화면 셋팅
		AddData_GachaResult(_response.open_product_id);
	}

	private void InitUI()
	{
		// 가챠 수
		if (null != cachaCountText)
		{
			// Shows the steps left after the one on screen, e.g. 5 queued entries display "4".
			int count = IsGachaDataList() ? (_gachaDataList.Count - 1) : 0;
			cachaCountText.text = count.ToString();
		}
	}

	private void SetGachaBox(GDE_ShopGachaType _gacha_type)
	{
		if (null != gachaBox)
			gachaBox.Init(_gacha_type);
	}

	private void StartGacha()
	{
		// 가챠 시작 플래그
		_isStartGacha = true;

		// 초기화
		InitUI();

		// 모든 UI 숨김
		HideGachaList();

		// 가챠 시작
		if (IsGachaDataList())
		{
			var data = _gachaDataList[0];
			if (null != data)
			{
				// The step's UI is chosen by using the enum's int value as an index, so
				// gachaUIList must be ordered to match the GachaType values.
				int gachaType = (int)data.gachaType;
				_curGachaUI = gachaUIList[gachaType];
				_curGachaUI.OpenSubWindow();
				_curGachaUI.Init(data, _animaion);
			}

			// 가챠 시작 플래그 변경
			_isStartGacha = false;
		}
	}

	private void ShowEffectList()
	{
		int count = showEffectList.Count;
		for (int i = 0; i < count; ++i)
			Helper_UI.SetActive(showEffectList[i], true);
	}

	public void HideGachaList()
	{
		int count = gachaUIList.Count;
		for (int i = 0; i < count; ++i)
			gachaUIList[i].CloseSubWindow();
	}

	public void HideEffectList()
	{
		// Turns off both lists. showEffectList is turned on again by ShowEffectList, while
		// hideEffectList is only ever switched off here.
		int count = showEffectList.Count;
		for (int i = 0; i < count; ++i)
			Helper_UI.SetActive(showEffectList[i], false);

		count = hideEffectList.Count;
		for (int i = 0; i < count; ++i)
			Helper_UI.SetActive(hideEffectList[i], false);
	}

	private void RemoveGacha()
	{
		// Drops only the head entry, clearing it first; a null head is left in place.
		if (IsGachaDataList() && null != _gachaDataList[0])
		{
			_gachaDataList[0].Clear();
			_gachaDataList.RemoveAt(0);
		}
	}

	private bool IsGachaDataList()
	{
		return (null != _gachaDataList && 0 < _gachaDataList.Count);
	}

	// 현재 가차 정보가 블랙 카드인지 검사한다.
	private bool CheckCurDataBlackCard()
	{
		if (IsGachaDataList())
		{
			var curData = _gachaDataList[0];
			// Only entries with a positive starcardID are looked up in GameDB, so gold, dice and
			// other steps always report false.
			if (null != curData && 0 < curData.starcardID)
			{
				GDS_ClientDefine.GDS_StarCard db_starcard = common.util.singleton<common.GameDB>.instance.FindStarCard(curData.starcardID);
				if (GDE_StarCardType.Black == db_starcard.CardType)
					return true;
			}
		}

		return false;
	}

	// for the 가차 결과
	private void AddData_GachaResult(int _gacha_list_id)
	{
		// Finds the gacha row for the id. The result window is fetched from the window manager
		// once, cached, and given the gacha type and this list object.
		var db_gacha = common.util.singleton<common.GameDB>.instance.FindGachaInfo(_gacha_list_id);
		if (null != db_gacha)
		{
			//가챠 박스의 테마도 변경하야한다.
			if (null == _gachaResult)
				_gachaResult = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_GACHA_RESULT) as UI_PopUpWindow_GachaResult;

			if (null != _gachaResult)
				_gachaResult.SetData(db_gacha.GachaType, _gachaDataList);

			SetGachaBox(db_gacha.GachaType);
		}
	}

	private void OpenGachaResult()
	{
		// Does nothing if no result window was cached or if it is already shown; it is shown in
		// the lobby first and then initialised.
		if (null != _gachaResult && !_gachaResult.IsShown)
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(_gachaResult.WndID);
			_gachaResult.Init();
		}
	}

	// -------------------------------------------------------
	// 데이터 셋팅
	// -------------------------------------------------------
	private void AddGold(long _gold, long _character_gold, long _dice_gold)
	{
		long curGold = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountGold();
		// The account gold already includes every delta, so the deltas are subtracted to find the
		// starting amount. E.g. current 1000, gold 100, character sell 50, dice sell 30 gives prev
		// 820 and _cachaGold 920.
		long prevGold = (curGold - (_gold + _character_gold + _dice_gold));
		// Set even when no gold entry is added, so AddCharacter and AddDice still start from the
		// right base.
		_cachaGold = prevGold + _gold;

		// 골드가 쌓일때만 등록 한다.
		if (prevGold < _cachaGold)
		{
			Client_GachaData.GachaData gacha = new Client_GachaData.GachaData();

			// 변경 정보 셋팅
			gacha.SetData_Gold(prevGold, _cachaGold);

			// 리스트 셋팅
			_gachaDataList.Add(gacha);
		}
	}

	private void AddStarCard(List<KeyValuePair<int, int>> _starcard_list)
	{
		// Each pair's Key is the star card id and its Value the count; pairs with a Key of zero or
		// below are skipped.
		if (null == _starcard_list || _starcard_list.Count <= 0)
			return;

		int count = _starcard_list.Count;
		for (int i = 0; i < count; ++i)
		{
			// 별 카드
			if (0 < _starcard_list[i].Key)
			{
				Client_GachaData.GachaData gacha = new Client_GachaData.GachaData();

				// 변경 정보 셋팅
				gacha.SetData_Starcard(_starcard_list[i].Key, _starcard_list[i].Value);

				// 리스트 셋팅
				_gachaDataList.Add(gacha);
			}
		}
	}

	private void AddDia(int _dia)
	{
		int curCash = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountCashSum();
		// Only a positive delta adds an entry, e.g. current 500 and delta 20 gives a step from 480
		// to 500; a zero or negative delta adds nothing.
		int prevCash = (curCash - _dia);

		// 다이아가 쌓일때만 등록 한다.
		if (prevCash < curCash)
		{
			Client_GachaData.GachaData gacha = new Client_GachaData.GachaData();

			// 변경 정보 셋팅
			gacha.SetData_Dia(prevCash, curCash);

			// 리스트 셋팅
			_gachaDataList.Add(gacha);
		}
	}

	private void AddCharacter(common.dto.web.CHARACTER _char_data, long _sell_gold)
	{
		if (null != _char_data && 0 < _char_data.CHARACTER_UID)
		{
			// Adds the sell gold to the running total, continuing the AddGold example with a step
			// from 920 to 970.
			long prevGold = _cachaGold;
			_cachaGold += _sell_gold;

			Client_GachaData.GachaData gacha = new Client_GachaData.GachaData();

			// 변경 정보 셋팅
			gacha.SetData_Charcter(prevGold, _cachaGold, _char_data.CHARACTER_ID);

			// 리스트 셋팅
			_gachaDataList.Add(gacha);
		}
	}

	private void AddDice(common.dto.web.DICE _dice_data, long _sell_gold)
	{
		if (null != _dice_data && 0 < _dice_data.DICE_UID)
		{
			// Continues the chain, e.g. 970 to 1000, which ends at the current account gold when
			// all three deltas came from the same response.
			long prevGold = _cachaGold;
			_cachaGold += _sell_gold;

			Client_GachaData.GachaData gacha = new Client_GachaData.GachaData();

			// 변경 정보 셋팅
			gacha.SetData_Dice(prevGold, _cachaGold, _dice_data.DICE_ID);

			// 리스트 셋팅
			_gachaDataList.Add(gacha);
		}
	}

	private void AddItem(List<common.dto.web.CHARACTER_ITEM> _item_list)
	{
		if (null != _item_list && 0 < _item_list.Count)
		{
			int count = _item_list.Count;
			for (int i = 0; i < count; ++i)
			{
				// 아이템
				GDS_ClientDefine.GDS_CharacterItem db_item = common.util.singleton<common.GameDB>.instance.FindItem(_item_list[i].ITEM_ID, (GDE_ItemGrade)_item_list[i].GRADE);
				if (null != db_item)
				{
					Client_GachaData.GachaData gacha = new Client_GachaData.GachaData();

					// 변경 정보 셋팅
					gacha.SetData_Item(db_item.ID);

					// 리스트 셋팅
					_gachaDataList.Add(gacha);
				}
			}
		}
	}
	// -------------------------------------------------------

	// -------------------------------------------------------
	// Button Event
	// -------------------------------------------------------
	public void OnBtnClick_NextCacha()
	{
		// Clicks are ignored until a step's UI exists and is active in the hierarchy.
		if (null == _curGachaUI)
			return;

		if (!_curGachaUI.gameObject.activeInHierarchy)
			return;

		// 가차 결과 확인
		if (_curGachaUI.isStartAni)
		{
			// While the step's animation runs, a click skips to its end state, except for a black
			// card while IsPlayingAni(0) reports true.
			if (CheckCurDataBlackCard() && _curGachaUI.IsPlayingAni(0))
				return;

			// 텍스트만 변경 시킨다.
			_curGachaUI.StartAniText();

			// 애니메이션 종료 효과
			_curGachaUI.Loop_Animation();
		}
		else
		{
			// 현재 등록한 리스트 삭제
			if (!_isStartGacha)
			{
				// Drops the shown step, then shows the next one or, once the queue is empty, opens
				// the result window.
				RemoveGacha();

				if (IsGachaDataList())
					StartGacha();
				else
					OpenGachaResult();
			}
		}
	}
	// -------------------------------------------------------
}
