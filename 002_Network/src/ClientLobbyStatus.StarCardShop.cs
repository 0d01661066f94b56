using common;
using common.dto.web;
using System.Collections.Generic;
using common.dto.web.definition;
using System.Linq;
using RenneRa.Window;
using UnityEngine;
using MissionManager = Singleton.Data.SingletonData<MissionMgr>;
using common.net.errorhandle;
using common.logic.game;
using common.net.msg.web.response;

public partial class ClientLobbyStatus
{
	#region 스타카드

	/// <summary>
	/// A card can add two marks: one for evolution, and one for upgrade when it is not at an
	/// evolvable step. The total is capped at 99.
	/// </summary>
	public int GetStarCardUpgradeMarkCount()
	{
		if (OwnedStarCardList == null || OwnedStarCardList.Count <= 0)
			return 0;

		int iCount = 0;

		var Count = OwnedStarCardList.Count;
		for (int i = 0; i < Count; i++)
		{
			if (IsEvolutionEnabledStarCard(OwnedStarCardList[i].STARCARD_UID))
			{
				iCount++;				
			}

			if (IsStarCardAnEvolvableStep(OwnedStarCardList[i].STARCARD_UID) == false && IsUpgradeEnabledStarCard(OwnedStarCardList[i].STARCARD_UID))
			{
				iCount++;				
			}
		}
		
		if (iCount >= 100)
			iCount = 99;

		return iCount;
	}

	public GDS_ClientDefine.GDS_StarCard GetDBStarCard(long StarCardUID, int StarCardID)
	{
		// For an owned card, its stored STARCARD_ID wins and the StarCardID argument is ignored.
		// The argument is used only for cards not owned.
		if (IsOwnedStarCard(StarCardUID) == true)
		{
			STARCARD Card = FindStarCardFromStarCardUID(StarCardUID);
			if (Card != null)
				return GameDB.instance.FindStarCard(Card.STARCARD_ID);
		}
		else
		{
			return GameDB.instance.FindStarCard(StarCardID);
		}

		return null;
	}

	public GDE_StarCardGrade GetStarCardGrade(long StarCardUID)
	{
		if (IsOwnedStarCard(StarCardUID) == true)
		{
			STARCARD Card = FindStarCardFromStarCardUID(StarCardUID);
			if (Card != null)
				return (GDE_StarCardGrade)Card.GRADE;
		}

		// Cards that are not owned, or not found, report GRADE_1.
		return GDE_StarCardGrade.GRADE_1;
	}

	/// <summary> 카드 stack 수. </summary>
	public int GetStarCardStackCount(long StarCardUID)
	{
		if (IsOwnedStarCard(StarCardUID) == true)
		{
			STARCARD Card = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindStarCardFromStarCardUID(StarCardUID);
			if (Card != null)
				return Card.STACK_COUNT;
		}

		// Cards that are not owned report a stack of 0.
		return 0;
	}

	/// <summary> 세트효과 충족 여부. </summary>
	public bool IsCheckSetEffect()
	{
		// Only deck number 1 is checked, using the first entry that has that number.
		var Count = UseDeckList.Count;
		for (int i = 0; i < Count; i++)
		{
			if (UseDeckList[i].DECK_NUM == 1)
				return UseDeckList[i].check_set_buff(OwnedStarCardList);
		}

		return false;
	}
	
    /// <summary>캐릭터 카드의 세트효과를 체크한다.</summary>
    /// <param name="SetEffectID">세트 테이블 ID</param>
    /// <returns>세트효과 충족 여부</returns>
    public bool IsSelectableSetEffect(int SetEffectID)
    {
        // Returns true as soon as the running counts meet the set's requirement. The check runs
        // only after a card that resolves in both the owned list and GameDB, so an empty deck
        // always gives false, even if the required counts are zero.
        var set = GameDB.instance.FindSetEffect(SetEffectID);
        if (set != null)
        {
            var titleCount = 0;
            var maleCount = 0;
            var femaleCount = 0;
            var useStarCardUIDList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetUseCardDeckList();

            var useCardCount = useStarCardUIDList.Count;
            for (int i = 0; i < useCardCount; i++)
            {
                var starCard = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindStarCardFromStarCardUID(useStarCardUIDList[i]);
                if (starCard != null)
                {
                    var card = GameDB.instance.FindStarCard(starCard.STARCARD_ID);
                    if (card != null)
                    {
                        //카드 타입이 같은가?
                        //스타 그룹이 같은가?
                        //제목이 같은가?
                        //성별이 같은가?
                        // 카운트가 충족 됬는가?
                        if (set.Group == GDE_StarGroup.GROUP_0)
                        {
                            if (set.CardType == card.CardType)
                            {
                                if (card.Gender == GDE_Gender.MALE)
                                {
                                    maleCount++;
                                }
                                else if (card.Gender == GDE_Gender.FEMALE)
                                {
                                    femaleCount++;
                                }
                            }

                            if (maleCount >= set.MaleCount && femaleCount >= set.FemaleCount)
                            {
                                return true;
                            }
                        }
                        else if (set.Group == card.Group)
                        {
                            if (set.CardType == card.CardType)
                            {
                                //스타 title이 존재할 경우에만 비교
                                if (string.IsNullOrEmpty(set.Title) || set.Title.Equals(card.Title))
                                {
                                    titleCount++;
                                }
                            }

                            if (titleCount >= set.CardCount)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }
    /// <summary>동일 그룹이고 상위 세트효과를 체크한다.</summary>
    /// <param name="SetEffectID">세트 테이블 ID</param>
    /// <param name="SetEffectName">세트 효과 이름</param>
    /// <returns>세트효과 충족 여부</returns>
    public bool IsNonOverlapGroupHighLevelSetEffect(int SetEffectID, ref string SetEffectName)
    {
        var set = GameDB.instance.FindSetEffect(SetEffectID);
        if (set != null)
        {
            var useSetEffectIDList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetSelectSetEffectIDList();
            if (useSetEffectIDList != null)
            {
                var setEffectCount = useSetEffectIDList.Count;
                for (int i = 0; i < setEffectCount; i++)
                {
                    var overlapSet = GameDB.instance.FindSetEffect(useSetEffectIDList[i]);
                    if (overlapSet != null)
                    {
                        if (set.GroupID == overlapSet.GroupID && set.SetBuff_Grade < overlapSet.SetBuff_Grade)
                        {
                            SetEffectName = UIUtility.GetSetEffect_Name_LK(overlapSet.InName);
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }
    /// <summary>동일 그룹이고 하위 세트효과를 체크한다.</summary>
    /// <param name="SetEffectID">세트 테이블 ID</param>
    /// <param name="SetEffectName">세트 효과 이름</param>
    /// <returns>세트효과 충족 여부</returns>
    public bool IsNonOverlapGroupLowLevelSetEffect(int SetEffectID, ref string SetEffectName)
    {
        var set = GameDB.instance.FindSetEffect(SetEffectID);
        if (set != null)
        {
            var useSetEffectIDList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetSelectSetEffectIDList();
            if (useSetEffectIDList != null)
            {
                var setEffectCount = useSetEffectIDList.Count;
                for (int i = 0; i < setEffectCount; i++)
                {
                    var overlapSet = GameDB.instance.FindSetEffect(useSetEffectIDList[i]);
                    if (overlapSet != null)
                    {
                        if (set.GroupID == overlapSet.GroupID && set.SetBuff_Grade > overlapSet.SetBuff_Grade)
                        {
                            SetEffectName =  UIUtility.GetSetEffect_Name_LK(overlapSet.InName);
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }
    
	/// <summary> 스타카드 변경 마크를 위한 클라이언트 초기화. </summary>
	private void InitClient_StarCard()
	{
		if (OwnedStarCardList != null)
		{
			if (OwnedStarCardList.Count > 0)
			{
				if (PlayerPrefs.HasKey(STARCARD_ID_KEY) == false)
				{
					PlayerPrefs.SetInt(STARCARD_ID_KEY, 1);
					SaveClient_StarCard();
				}
			}
		}
	}

	/// <summary> 스타카드 프리퍼런스 저장. </summary>
	public void SaveClient_StarCard()
	{
		if (OwnedStarCardList != null)
		{
			if (OwnedStarCardList.Count > 0)
			{
				var Count = OwnedStarCardList.Count;
				for (int i = 0; i < Count; i++)
				{
					int StarCardID = OwnedStarCardList[i].STARCARD_ID;
					string Key = GetClient_SaveStarCardKey(StarCardID);
					// Writes 1 only when the ID still resolves to an owned card.
					// IsLoadClient_StarCard treats 0 and a missing key alike, as not seen.
					int iValue = ((FindStarCardFromStarCardID(StarCardID) != null) ? 1 : 0);
					PlayerPrefs.SetInt(Key, iValue);
				}
			}
		}
	}

	/// <summary> 스타카드 프리퍼런스 저장. </summary>
	public void SaveClient_StarCard(long StarCardUID)
	{
		STARCARD Card = FindStarCardFromStarCardUID(StarCardUID);
		if (Card != null)
		{
			string Key = GetClient_SaveStarCardKey(Card.STARCARD_ID);
			int iValue = ((FindStarCardFromStarCardID(Card.STARCARD_ID) != null) ? 1 : 0);
			PlayerPrefs.SetInt(Key, iValue);
		}
	}

	/// <summary> 스타카드 new마크 표시. </summary>
	public bool IsStarCardNewMark()
	{
		if (OwnedStarCardList != null)
		{
			if (OwnedStarCardList.Count > 0)
			{
				var Count = OwnedStarCardList.Count;
				for (int i = 0; i < Count; i++)
				{
					// Any owned card without a stored 1 makes the whole list show the new mark.
					if (IsLoadClient_StarCard(OwnedStarCardList[i].STARCARD_ID) == false)
						return true;
				}
			}
		}

		return false;
	}

	/// <summary> 스타카드 new마크 표시. </summary>
	public bool IsStarCardNewMark(long StarCardUID)
	{
		STARCARD Card = FindStarCardFromStarCardUID(StarCardUID);
		if (Card != null)
			return (IsLoadClient_StarCard(Card.STARCARD_ID) == false);

		return false;
	}

	/// <summary> 스타카드 프리퍼런스 불러오기. </summary>
	public bool IsLoadClient_StarCard(int StarCardID)
	{
		if (PlayerPrefs.HasKey(GetClient_SaveStarCardKey(StarCardID)))
		{
			int iValue = PlayerPrefs.GetInt(GetClient_SaveStarCardKey(StarCardID));
			return (iValue == 1);
		}

		return false;
	}

	/// <summary> 스타카드 프리퍼런스 Key에 ID를 추가. </summary>
	private string GetClient_SaveStarCardKey(int StarCardID)
	{
		// Per-card keys are STARCARD_ID_KEY followed by the card ID. The bare prefix is reserved
		// for the init flag.
		return (STARCARD_ID_KEY + StarCardID.ToString());
	}

	
	/// <summary> 스타카드를 정렬한다. </summary>
	/// <param name="List">정렬할 ref 리스트</param>
	public void SortOwnedStarCardList(ref List<STARCARD> List, SortType SortType)
	{
		List.Sort(new OwnedStarCardSort(SortType));
	}

	/// <summary> 스타카드를 정렬한다. </summary>
	/// <param name="List">정렬할 ref 리스트</param>
	public void SortNotOwnedStarCardList(ref List<GDS_ClientDefine.GDS_StarCard> List)
	{
		List.Sort(new NotOwnedStarCardSort());
	}
	
	/// <summary> 세트효과를 정렬한다. </summary>
	/// <param name="List">정렬할 ref 리스트</param>
	public void SortSetEffectList(ref List<GDS_ClientDefine.GDS_SetBuff> List)
	{
		List.Sort(new SetEffectSort());
	}
	
	#endregion

	#region ShopCategoryList

	public bool isShop_CategoryList { get { return (null != _shopCategoryDic && 0 < _shopCategoryDic.Count); } }
	public int count_ShopCategoryList { get { return (isShop_CategoryList ? _shopCategoryDic.Count : 0); } }

	#endregion

	#region Setter

	/// <summary> 데이터 갱신 타이머. </summary>
	/// <param name="renewal_time"> 시간 </param>
	public void SetRenewalStarCardDate(System.DateTime renewal_time)
	{
		RenewalStarCardDate = renewal_time;
	}	

	public System.DateTime GetRenewalStarCardDate() { return RenewalStarCardDate; }

	#endregion

	#region Shop_Data

	/// <summary> 처음 구입하는 상품 ID. </summary>
	public int STARTER_PACK_PRODUCT_ID { get { return 51001; } }

	/// <summary> SubCategory Type 전달위한 동기화 처리 함수. </summary>
	/// <param name="_price_type"> Price Type </param>
	public void SetSelectSubCategory(GDE_PriceType _price_type)
	{
		SetSelectSubCategory(ConvertPriceTypeToSubCategory(_price_type));
	}
	/// <summary> SubCategory Type 전달위한 동기화 처리 함수. </summary>
	/// <param name="_sub_category_type"> Sub Category Type </param>
	public void SetSelectSubCategory(GDE_ShopSubCategoryType _sub_category_type)
	{
		var window = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.SWIPE_WINDOW_STORE) as UI_Window_Swipe_Store;
		if (null != window)
		{
			window.SetSelectSubCategory(_sub_category_type);
		}
	}
	/// <summary> ACCOUNT_SHOP 정보 갱신. </summary>
	/// <param name="account_Shop"> ACCOUNT_SHOP 정보 </param>
	public void SetAccount_Shop(ACCOUNT_SHOP account_Shop)
	{
		this.Account_Shop = account_Shop;
	}
	/// <summary> ACCOUNT_SHOP 정보 반환. </summary>
	public ACCOUNT_SHOP GetAccountShop() { return Account_Shop; }
	/// <summary> ACCOUNT_SHOP 갱신 시간. </summary>
	public System.DateTime GetAccountShop_StarCardUpdateDate() { return Account_Shop.LAST_STARCARD_UPDATE_DATE; }
	/// <summary> ACCOUNT_SHOP 정보 갱신. </summary>
	/// <param name="renewal_data"> 갱신 데이터 </param>
	public void RenewalAccountShop(ACCOUNT_SHOP renewal_data)
	{
		if (null != renewal_data
		&& 0L < renewal_data.ACCOUNT_UID
		&& renewal_data.ACCOUNT_UID != Account_Shop.ACCOUNT_UID)
		{
			this.Account_Shop = renewal_data;
		}
	}
	/// <summary> 랜덤 카드팩 index의 STARCARD_xx_SLOT 정보 반환.  </summary>
	/// <param name="index"> random card pack index </param>
	public int GetAccountShop_StarCardID(int index)
	{
		// Only slots 1 to 3 exist. Any other index returns 0.
		switch (index)
		{
			case 1: return Account_Shop.STARCARD_SLOT_1;
			case 2: return Account_Shop.STARCARD_SLOT_2;
			case 3: return Account_Shop.STARCARD_SLOT_3;
		}
		return 0;
	}

	#endregion

	#region Shop_GDS

	/// <summary> 상품 리스트 정리. </summary>
	private void SetShop_CategoryData()
	{
		// The dictionary is rebuilt from ProductList each time, so it must be called after every
		// ProductList change, or categories go stale.
		_shopCategoryDic.Clear();
		if (null != ProductList && 0 < ProductList.Count)
		{
			var length = ProductList.Count;
			for (int i = 0; i < length; ++i)
			{
				AddShop_Category(ProductList[i]);
			}
		}
	}
	/// <summary> 상품 정리. </summary>
	/// <param name="_shop_data"> 리스트 검색의 결과로 얻은 상품 </param>
	private void AddShop_Category(GDS_ClientDefine.GDS_Shop _shop_data)
	{
		// Disabled products never enter a category. A second product with the same ID in a
		// category is skipped.
		if (null == _shop_data) { return; }
		if(_shop_data.Disable) { return; }

		List<GDS_ClientDefine.GDS_Shop> category;
		if (_shopCategoryDic.TryGetValue(_shop_data.SubCategoryType, out category))
		{
			int index = category.FindIndex(data => data.ID == _shop_data.ID);
			if (0 > index)
			{
				category.Add(_shop_data);
			}
		}
		else
		{
			category = new List<GDS_ClientDefine.GDS_Shop>();
			category.Add(_shop_data);
			_shopCategoryDic.Add(_shop_data.SubCategoryType, category);
		}
	}
	/// <summary> _shopCategoryDic의 SubCategoryType-Key 리스트 생성. </summary>
	public List<GDE_ShopSubCategoryType> FindShop_CategoryTypeList()
	{
		// Returns null rather than an empty list when there are no categories.
		return (isShop_CategoryList ? _shopCategoryDic.Keys.ToList() : null);
	}
	/// <summary> _shopCategoryDic의 SubCategoryType에 해당하는 shop 리스트 생성. </summary>
	/// <param name="_sub_type"> SubCategoryType  </param>
	public List<GDS_ClientDefine.GDS_Shop> FindShop_CategoryList(GDE_ShopSubCategoryType _sub_type)
	{
		List<GDS_ClientDefine.GDS_Shop> category;
		if (isShop_CategoryList && _shopCategoryDic.TryGetValue(_sub_type, out category))
		{ return category; }
		return null;
	}
	/// <summary> _shopCategoryDic의 SubCategoryType에 해당하는 shop 리스트 개수. </summary>
	/// <param name="_sub_type"> SubCategoryType  </param>
	public int GetCount_ShopCategory(GDE_ShopSubCategoryType _sub_type)
	{
		var category = FindShop_CategoryList(_sub_type);
		return (null != category ? category.Count : 0);
	}

	/// <summary>
	/// Refreshes both the store and the card deck windows, because purchases change both.
	/// </summary>
	private void UpdateStoreUI()
	{
		AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
		AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_STORE);
		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CARDDECK);
	}
	/// <summary> ProductList를 갱신. </summary>
	/// <param name="list"> 서버에서 받은 상품 리스트. </param>
	public void SetProductList(List<GDS_ClientDefine.GDS_Shop> list)
	{
		// Sorting before SetShop_CategoryData keeps every category list in ascending ID order.
		ProductList.Clear();
		ProductList.AddRange(list);
		//상품 아이디 오름차순 나열.
		ProductList.Sort((x, y) => x.ID.CompareTo(y.ID));
		SetShop_CategoryData();
	}
	/// <summary> 구매 가능한 상품의 개수를 넘어서면 리스트에서 삭제. </summary>
	/// <param name="_product_id"> 상품 아이디. </param>
	/// <param name="_limit_count"> 구매 가능 갯수. </param>
	public void RemoveProductList_AccountLimit(int _product_id, int _limit_count)
	{
		if (IsProductAccountLimit(_product_id, _limit_count))
		{
			RemoveProductList(_product_id);
			SetShop_CategoryData();
		}
	}
	/// <summary> 구매 가능한 상품을 리스트에서 삭제. </summary>
	/// <param name="_product_id"> 상품 아이디. </param>
	private void RemoveProductList(int _product_id)
	{
		var product = GetProduct_ID(_product_id);
		if (null != product)
		{
			ProductList.Remove(product);
		}
	}
	/// <summary> 상품이 구매 가능한 개수를 넘어 섰는 지 확인.  </summary>
	/// <param name="_product_id"> int: 구매 할 ID값. </param>
	/// <param name="_limit_count"> int: 제품 구매수. </param>
	public bool IsProductAccountLimit(int _product_id, int _limit_count)
	{
		var product = GetProduct_ID(_product_id);
		if (null != product)
		{
			// An AccountLimit of 0 or less means unlimited. For example, with limit 1, a count of
			// 1 already reaches it.
			return (0 < product.AccountLimit)
				&& (product.AccountLimit <= _limit_count);
		}
		return false;
	}
	/// <summary> 스타터 팩을 구매하였는 지 확인. </summary>
	public bool IsBuyStarterPack()
	{
		var starter_data = GameDB.instance.FindShop(STARTER_PACK_PRODUCT_ID);
		if (null != starter_data)
		{
			// FindBuyProduct_Count returns -1 when there is no record, so no record and zero
			// purchases both count as not bought.
			int count = FindBuyProduct_Count(STARTER_PACK_PRODUCT_ID);
			return (0 < count);
		}
		return false;
	}
	/// <summary> productID에 해당하는 Shop을 반환. </summary>
	/// <param name="productID"> 상품 ID </param>
	public GDS_ClientDefine.GDS_Shop GetProduct_ID(int productID)
	{
		if (null != ProductList && 0 < ProductList.Count)
		{
			return ProductList.Find(data => data.ID == productID);
		}
		return null;
	}
	/// <summary> billing 코드에 해당하는 상품을 반환. </summary>
	/// <param name="_builling_code"> (구글)상품코드 </param>
	public GDS_ClientDefine.GDS_Shop GetProduct_ID(string _builling_code)
	{
		if (!string.IsNullOrEmpty(_builling_code)
			&& null != ProductList
			&& 0 < ProductList.Count)
		{
			return ProductList.Find(data => data.BillingCode == _builling_code);
		}
		return null;
	}
	/// <summary> ProductList에서 StarCardID에 해당하는 Shop을 반환. </summary>
	/// <param name="_goods_value"> StarCardID </param>
	public GDS_ClientDefine.GDS_Shop GetProduct_RandomStarcardByID(int _goods_value)
	{
		if (null != ProductList && 0 < ProductList.Count)
		{
			return ProductList.Find(data => data.GoodsValue == _goods_value && data.GoodsType == GDE_GoodsType.STARCARD);
		}
		return null;
	}
	/// <summary> ProductList에서 SubCategoryType에 해당하는 Shop을 반환. </summary>
	/// <param name="_sub_type"> SubCategoryType </param>
	public GDS_ClientDefine.GDS_Shop GetProduct_First(GDE_ShopSubCategoryType _sub_type)
	{
		if (null != ProductList && 0 < ProductList.Count)
		{
			return ProductList.Find(data => data.SubCategoryType == _sub_type);
		}
		return null;
	}
	/// <summary> starCardID에 해당하는 Product의 구입 가능 총 횟수. </summary>
	/// <param name="_start_card_id"> 구입할 정보의 StarCardID </param>
	public int GetBuyStarCardLimitCount(int _start_card_id)
	{
		var starCard = GameDB.instance.FindStarCard(_start_card_id);
		if (null != starCard)
		{
			// RCARD cards use their own purchase limit constant.
			return (starCard.CardType == GDE_StarCardType.RCARD)
				? GameDB.instance.FindConstance("RandomCardShop_Rcard_Count")
				: GameDB.instance.FindConstance("RandomCardShop_Limit");
		}
		return 0;
	}
	/// <summary> starCardID에 해당하는 Product의 구입 가능 잔여 횟수. </summary>
	/// <param name="_start_card_id"> 구입할 정보의 StarCardID </param>
	public int GetBuyStarCardCount(int _start_card_id)
	{
		// Remaining purchases are the limit minus BUY_COUNT, clamped at 0. No record gives the
		// full limit, and no matching product gives 0.
		int buyCount = 0;
		var product = GetProduct_RandomStarcardByID(_start_card_id);
		if (null != product)
		{
			var maxBuyCount = GetBuyStarCardLimitCount(_start_card_id);
			var buyStarCardData = FindBuyProduct_Data(product.ID);
			if (null != buyStarCardData)
			{
				buyCount = (buyStarCardData.BUY_COUNT < maxBuyCount)
				? maxBuyCount - buyStarCardData.BUY_COUNT : 0;
			}
			else
			{
				buyCount = maxBuyCount;
			}
		}
		return buyCount;
	}
	/// <summary> buyCount에 해당하는 GoldCost. </summary>
	/// <param name="_web_shop"> GDS_ClientDefine.GDS_Shop </param>
	/// <param name="_buy_count"> 현재 구입 시도 횟수 </param>
	public int GetHundredGold(GDS_ClientDefine.GDS_Shop _web_shop, int _buy_count)
	{
		int total = 0;
		var shopStarCard = GameDB.instance.FindStarCard(_web_shop.GoodsValue);
		if (null != shopStarCard)
		{
			var product = GameDB.instance.FindShop(_web_shop.ID);
			if (null != product)
			{
				int maxBuyCount = GetBuyStarCardLimitCount(_web_shop.GoodsValue);
				// RCARD cards are priced by a constant instead of the product Price.
				int goldBuyCost = (shopStarCard.CardType == GDE_StarCardType.RCARD)
				? GameDB.instance.FindConstance("RandomCardShop_Rcard_Price") : product.Price;
				// hundredBuyCount is the first step index summed. It is clamped at 0 so the loop
				// never starts below step 1.
				int hundredBuyCount = (_buy_count < maxBuyCount) ? maxBuyCount - _buy_count : 0;
				for (var i = hundredBuyCount; i < maxBuyCount; ++i)
				{
					total += (i + 1) * goldBuyCost;
				}
			}
		}
		return total;
	}
	/// <summary> 부족한 다이아를 골드로 교환 할 때, 부족한 다이아의 개수. </summary>
	/// <param name="_not_enough_gold"> 부족한 다이아 값 </param>
	public int GetGoldExchangeDia(long _not_enough_gold)
	{
		int rate = GameDB.instance.FindConstance("DiaExchangeGold");
		int exchangeDia = 1;
		if (rate < _not_enough_gold)
		{
			var noneRest = (0L < (_not_enough_gold % rate)) ? 1 : 0;
			exchangeDia = (int)(_not_enough_gold / rate) + noneRest;
		}
		return exchangeDia;
	}
	/// <summary> 상품 구매 요청을 위한 최종 가격. </summary>
	/// <param name="_web_shop"> 상품 정보 </param>
	/// <param name="_count">상품 구매 횟수</param>
	private int GetBuyShopPrice(GDS_ClientDefine.GDS_Shop _web_shop, int _count)
	{
		if (null != _web_shop)
		{
			// A single purchase uses the flat Price. Larger counts use the escalating gold total.
			return (1 < _count) ? GetHundredGold(_web_shop, _count) : _web_shop.Price;
		}
		return 0;
	}

	#endregion


	#region Shop_Product
	/// <summary> ProductList를 갱신. </summary>
	/// <param name="list"> 서버에서 받은 상품구매 내역 리스트. </param>
	public void SetProductPurchaseList(List<ACCOUNT_BUY_PRODUCT> list)
	{
		ProductPurchaseList.Clear();
		ProductPurchaseList.AddRange(list);
	}
	/// <summary> ProductList를 갱신. </summary>
	/// <param name="_dic"> 서버에서 받은 해당하는 Category의 상품 리스트. </param>
	public void SetProductPurchaseDictionary(Dictionary<int, ACCOUNT_BUY_PRODUCT> _dic)
	{
		// Each entry may remove a product and rebuild the categories, once per removal.
		var e = _dic.GetEnumerator();
		while (e.MoveNext())
		{
			SetAccountBuyProduct(e.Current.Value);
		}
	}
	/// <summary> 구매 가능한 상품 리스트 정리. </summary>
	/// <param name="_buy_info"> ProductID에 해당하는 상품 구매 정보. </param>
	private void SetAccountBuyProduct(ACCOUNT_BUY_PRODUCT _buy_info)
	{
		// The record is updated first, so the limit check sees the new BUY_COUNT.
		RenewalProductPurchase(_buy_info);
		RemoveProductList_AccountLimit(_buy_info.PRODUCT_ID, _buy_info.BUY_COUNT);
	}
	/// <summary> ProductPurchaseList에 buy 정보 갱신. </summary>
	/// <param name="renewal_data"> 갱신할 데이터 </param>
	public void RenewalProductPurchase(ACCOUNT_BUY_PRODUCT renewal_data)
	{
		if (null != renewal_data)
		{
			// Upserts by PRODUCT_ID: an existing record is replaced, otherwise the new one is
			// appended.
			int index = FindBuyProduct_Index(renewal_data.PRODUCT_ID);
			if (0 <= index)
			{
				ProductPurchaseList[index] = renewal_data;
			}
			else
			{
				ProductPurchaseList.Add(renewal_data);
			}
		}
	}
	/// <summary> ProductID에 해당하는 구매 정보 반환. </summary>
	/// <param name="_product_id"> 상품 ID </param>
	public ACCOUNT_BUY_PRODUCT FindBuyProduct_Data(int _product_id)
	{
		if (null != ProductPurchaseList && 0 < ProductPurchaseList.Count)
		{
			return ProductPurchaseList.Find(data => data.PRODUCT_ID == _product_id);
		}
		return null;
	}
	/// <summary> ProductID에 해당하는 구매 정보 index 반환. </summary>
	/// <param name="_product_id"> 상품 ID. </param>
	public int FindBuyProduct_Index(int _product_id)
	{
		if (null != ProductPurchaseList && 0 < ProductPurchaseList.Count)
		{
			return ProductPurchaseList.FindIndex(data => data.PRODUCT_ID == _product_id);
		}
		return -1;
	}
	/// <summary> ProductID에 해당하는 상품의 구매한 횟스. </summary>
	/// <param name="_product_id"> 상품 ID. </param>
	public int FindBuyProduct_Count(int _product_id)
	{
		int index = FindBuyProduct_Index(_product_id);
		if (0 <= index)
		{ return ProductPurchaseList[index].BUY_COUNT; }
		// -1 means no purchase record exists for the product.
		return -1;
	}

	#endregion

	#region Shop_Buy_StarCard
	/// <summary> LOBBY __ 카드 구매 처리. </summary>
	/// <param name="_star_card_id"> StarCardID </param>
	/// <param name="_count"> 구매 횟수 </param>
	public void TryBuy_StarCard(int _star_card_id, int _count)
	{
		if (CheckStore_Currency_StartCardID(_star_card_id, _count))
		{
			PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_GOLD_PAY);
			// Kept so DoShop_ProductList can re-init the open buy popup for this card. It is reset
			// to 0 when the currency check fails.
			_buyStarCardID = _star_card_id;
			OnRequest_ShopBuyStarCard(_star_card_id, _count);
		}
		else
		{
			_buyStarCardID = 0;
			NotifyMsgBox_Currency_StartCardID(_star_card_id, _count);
		}
	}
	/// <summary> LOBBY __ 카드 구매 처리 결과. </summary>
	/// <param name="_response"> 구매 처리 결과의 response </param>
	private void DoBuy_StarCard(buy_random_starcard _response)
	{
		SetAccount(_response.account_info);
		AddStarCard(_response.starcard_info);
		RenewalProductPurchase(_response.account_buy_product_info);
		UpdateStoreUI();
		MissionManager.Instance.TryMission_Completeion();
		// After the purchase, the product list is requested again. Its handler re-inits the buy
		// popup with _buyStarCardID.
		OnRequest_ShopProductList(false);
		// The slide sound plays only when the stack grew by more than one.
		if (1 < _response.delta_stack_count)
		{
			PlaySound_UI.Play(PlaySound_UI.UISoundType.SLIDE_STARCARD);
		}
	}
	/// <summary> shop_get_list응답.  </summary>
	private void DoShop_ProductList(shop_get_list _response)
	{
		// The product list is set before purchase records and before the UI refresh, so the store
		// draws from the new data.
		SetRenewalStarCardDate(_response.reset_random_starcard_date);
		SetProductList(_response.shop_list);
		SetAccount_Shop(_response.account_shop_info);
		SetProductPurchaseList(_response.account_buy_product_list);
		UpdateStoreUI();
		var window = AbstractGlobalInstance<WindowOutGameManager>.Get()
		.GetWindow(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD) as UI_PopUpWindow_Store_BuyStarcard;
		if (null != window && window.IsShown)
		{
			window.Init(_buyStarCardID);
		}
	}
	#endregion

	#region Shop_Buy_CardPack
	/// <summary> LOBBY __ 카드팩 구매 처리. </summary>
	/// <param name="_shop_id"> int: Shop ID </param>
	public void TryBuy_CardPack(int _shop_id)
	{
		if (CheckStore_Currency_ShopID(_shop_id))
		{
			OnRequest_ShopBuyCardPack(_shop_id);
		}
		else
		{
			NotifyMsgBox_Currency_ShopID(_shop_id);
		}
	}
	/// <summary> LOBBY __ 카드팩 구매 처리 결과. </summary>
	/// <param name="_response"> 구매 처리 결과의 response </param>
	private void DoBuy_CardPack(buy_gacha _response)
	{
		SetAccount(_response.account_info);
		RenewalStarCardList(_response.starcard_list);
		RenewalCharacter(_response.character_info);
		AddDice(_response.dice_info);
		SetAccountBuyProduct(_response.account_buy_product_info);
		SetOwnedItemList(_response.item_list);
		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData_AllSwipeWindow();
		MissionManager.Instance.TryMission_Completeion();
		// The buy popup is hidden before the gacha popup opens. Init is skipped while the gacha
		// popup is already shown.
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK, true);
		var popWindow = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_GACHA) as UI_PopUpWindow_Gacha;
		if (null != popWindow && false == popWindow.IsShown)
		{
			popWindow.Init(_response);
			AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_GACHA, true);
		}
	}
	#endregion

	#region Shop_Buy_Package
	/// <summary> LOBBY __ Package 구매 처리. </summary>
	/// <param name="_shop_id"> int: Shop ID </param>
	public void TryBuy_Package(int _shop_id)
	{
		OnRequest_ShopBuyPackage(_shop_id);
	}
	/// <summary> LOBBY:Notice __ Package 구매 처리 결과. </summary>
	/// <param name="_response"> 구매 처리 결과의 response </param>
	private void DoBuy_Package(buy_package _response)
	{
		SetAccount(_response.account_info);
		RenewalStarCardList(_response.starcard_list);
		RenewalCharacter(_response.character_info);
		AddDice(_response.dice_info);
		SetAccountBuyProduct(_response.account_buy_product_info);
		SetOwnedItemList(_response.item_list);
		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData_AllSwipeWindow();
		MissionManager.Instance.TryMission_Completeion();
	}
	#endregion

	#region Shop_Buy_Currency
	/// <summary> LOBBY __ 다이아 및 골드 구매 처리. </summary>
	/// <param name="_shop_id">int: Shop ID</param>
	public void TryBuy_Currency(int _shop_id)
	{
		var product = GetProduct_ID(_shop_id);
		if (null == product) { return; }

		// REAL-priced products go through the in-app store when HSPMgr.useInapp is set, and
		// otherwise go straight to the server. Other products act only for the GOLD sub-category;
		// anything else does nothing.
		if (GDE_PriceType.REAL == product.PriceType)
		{
			if (HSPMgr.useInapp)
			{
				PurchaseUtil.Purchase(product.BillingCode);
			}
			else
			{
				OnRequest_ShopBuyCurrency_Dia(_shop_id);
			}
		}
		else if (GDE_ShopSubCategoryType.GOLD == product.SubCategoryType)
		{
			if (CheckStore_Currency_ShopID(_shop_id))
			{
				OnRequest_ShopBuyCurrency_Gold(_shop_id);
			}
			else
			{
				NotifyMsgBox_Currency_ShopID(_shop_id);
			}
		}
	}
	/// <summary> LOBBY:Store __ 다이아 구매 처리 결과. </summary>
	/// <param name="_response"> 구매 처리 결과의 response </param>
	public void DoBuy_Currency_Dia(buy_dia _response)
	{
		// The product ID is passed so the gain effect can match the bought item.
		AbstractGlobalInstance<LobbyUI>.Get().RelatedStoreUI_ShowGettingGoldGem(_response.account_buy_product_info.PRODUCT_ID, 100000L, UnityEngine.Vector3.zero);
		SetAccount(_response.account_info);
		SetAccountBuyProduct(_response.account_buy_product_info);
		var controller = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.MAIN_WINDOW_CONTROLLER) as UI_Window_Main_Controller;
		controller.SetMoneyAniTime(0.8f, 1.0f);
		UpdateStoreUI();
		MissionManager.Instance.TryMission_Completeion();
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL, true);
		PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_DIAS_GAIN);
	}
	/// <summary> LOBBY:Store __ 골드구매 처리 결과. </summary>
	/// <param name="_response"> 구매 처리 결과의 response </param>
	public void DoBuy_Currency_Gold(buy_gold _response)
	{
		AbstractGlobalInstance<LobbyUI>.Get().RelatedStoreUI_ShowGettingGoldGem(_response.account_buy_product_info.PRODUCT_ID, 100000L, UnityEngine.Vector3.zero);
		SetAccount(_response.account_info);
		SetAccountBuyProduct(_response.account_buy_product_info);
		var controller = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.MAIN_WINDOW_CONTROLLER) as UI_Window_Main_Controller;
		controller.SetMoneyAniTime(1.0f, 1.0f);
		UpdateStoreUI();
		MissionManager.Instance.TryMission_Completeion();
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL, true);
		PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_GOLDS_GAIN);
	}
	#endregion
	//골드 or 다이아
	/// <summary> 필요한 재화량을 보유하였는 확인 "골드 부족시 다이아 구입". </summary>
	/// <param name="_price"> 비교 가격. </param>
	/// <param name="_pop_up_id"> Confirm Button 저장 팝업. </param>
	/// <param name="_window_id"> 팝업 리턴 윈도우 </param>
	public void TryBuy_NotEnouchGold(long _price, PopUpID _pop_up_id, WindowID _window_id = 0)
	{
		// Nothing happens when gold already covers the price. Otherwise the shortfall and return
		// window are stored for OnMsgEvent_NotEnoughGold.
		long ownGold = GetAccountGold();
		if (ownGold < _price)
		{
			_renewalWindowID = _window_id;
			_notEnouchGold = _price - ownGold;
			AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(_pop_up_id, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_PURCHASE_COST
				, OnMsgEvent_NotEnoughGold, 0, 3, 0, GetGoldExchangeDia(_notEnouchGold));
		}
	}
	/// <summary> 필요한 재화량을 보유하였는 확인 "다이아 구입". </summary>
	/// <param name="_pop_up_id"> Confirm Button 저장 팝업. </param>
	public void TryBuy_NotEnouchDia(PopUpID _pop_up_id)
	{
		AbstractGlobalInstance<LobbyUI>.Get()
		.CreateMessageBox(_pop_up_id, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_PURCHASE, OnMsgEvent_NotEnoughDia, 0, 0, 0, 0);
	}
	/// <summary> LOBBY:Store __ 부족한 골드 구매 결과 처리. </summary>
	/// <param name="_not_enough_gold"> 부족한 골드 </param>
	public void TryBuy_ExchangeGold(long _not_enough_gold)
	{
		int rate = GameDB.instance.FindConstance("DiaExchangeGold");
		int dia_cost = GetGoldExchangeDia(_not_enough_gold);
		// The gold requested is always a whole multiple of the rate, so it can exceed the
		// shortfall. With rate 100 and a shortfall of 250, 3 diamonds buy 300 gold. A shortfall
		// below the rate still buys one full rate.
		int gold_value = (_not_enough_gold < rate) ? rate : rate * dia_cost;
		if (CheckStore_Currency(GDE_PriceType.DIAMOND, dia_cost))
		{
			OnRequest_ExchangeGold(gold_value);
		}
		else
		{
			TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_DICE);
		}
	}
	/// <summary> LOBBY:Store __ 부족한 골드 구매 결과 처리. </summary>
	/// <param name="_account"> 갱신된 계정 정보 </param>
	private void DoBuy_ExchangeGold(common.dto.web.ACCOUNT _account)
	{
		SetAccount(_account);
		AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
		AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
	}
}
