using System.Collections.Generic;
using UnityEngine;

/*
 * 상점에서 보여질 스타카드(랜덤 카드 슬롯) 상품 컨테이너 입니다.
 */
public class UIComponent_RelatedStore_ProductStarCardContainer : UIComponent_RelatedStore_ProductBase
{
	private const int SLOT_COUNT = 3;

	private readonly List<UIComponent_Product_StarCard> _productList = new List<UIComponent_Product_StarCard>();

	public UIComponent_RelatedStore_ProductStarCardContainer() : base(ShopGroupType.StarCard)
	{ }

	/// <summary>
	/// The account's random card slots (1 to 3) this period; an empty slot shows no tile.
	/// </summary>
	public override void SetUIData()
	{
		Transform holder = (null != layoutGroup) ? layoutGroup.transform : transform;
		int shown = 0;
		// Slots are numbered from 1 to SLOT_COUNT, not from 0.
		for (int slot = 1; slot <= SLOT_COUNT; ++slot)
		{
			int starCardID = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountShop_StarCardID(slot);
			// An ID of 0 marks an empty slot. It gets no tile, so the filled slots pack together:
			// with slots 1 and 3 filled, two tiles show and shown ends at 2.
			if (0 == starCardID)
				continue;

			if (_productList.Count <= shown)
				_productList.Add(UIComponent_Product_StarCard.CreateComponent(holder));
			// shown counts tiles used, apart from slot, so tile indexes never skip.
			_productList[shown++].SetUIData(starCardID);
		}
		for (int i = shown; i < _productList.Count; ++i)
			_productList[i].gameObject.SetActive(false);

		Align(shown);
	}

	public static UIComponent_RelatedStore_ProductStarCardContainer CreateComponent(Transform parent)
	{
		return UIUtility.Attach<UIComponent_RelatedStore_ProductStarCardContainer>(UIUtility.CreateComponent_OutGame("UIComponent_RelatedStore_ProductStarCardContainer"), parent, true);
	}
}
