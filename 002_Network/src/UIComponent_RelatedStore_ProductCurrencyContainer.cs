using System.Collections.Generic;
using UnityEngine;

/*
 * 상점에서 보여질 재화 상품 컨테이너 입니다.
 */
public class UIComponent_RelatedStore_ProductCurrencyContainer : UIComponent_RelatedStore_ProductBase
{
	/// <summary>
	/// Tiles are only ever added to this list, never removed, so a tile made on one call is reused
	/// on later calls.
	/// </summary>
	private readonly List<UIComponent_Product_Currency> _productList = new List<UIComponent_Product_Currency>();

	public UIComponent_RelatedStore_ProductCurrencyContainer() : base(ShopGroupType.Currency)
	{ }

	protected UIComponent_RelatedStore_ProductCurrencyContainer(ShopGroupType _type) : base(_type)
	{ }

	/// <summary>
	/// One tile a product of the container's category; tiles are reused and the extra ones hidden.
	/// </summary>
	public override void SetUIData()
	{
		// The products come from the lobby's shop table for subCategoryType, which the base class
		// holds.
		List<GDS_ClientDefine.GDS_Shop> products = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindShop_CategoryList(subCategoryType);
		// A null category list counts as zero products, so every existing tile is hidden.
		int count = (null != products) ? products.Count : 0;
		// Without a layout group, new tiles go straight under this object.
		Transform holder = (null != layoutGroup) ? layoutGroup.transform : transform;

		for (int i = 0; i < count; ++i)
		{
			if (_productList.Count <= i)
				_productList.Add(CreateProduct(holder));
			_productList[i].SetUIData(products[i].ID);
		}
		// Tiles beyond the product count are hidden rather than destroyed, ready for a longer list
		// later.
		for (int i = count; i < _productList.Count; ++i)
			_productList[i].gameObject.SetActive(false);

		Align(count);
	}

	/// <summary>
	/// A subclass overrides this to pick the tile type, while sharing the fill and hide logic
	/// above.
	/// </summary>
	protected virtual UIComponent_Product_Currency CreateProduct(Transform holder)
	{
		return UIComponent_Product_Currency.CreateComponent(holder);
	}

	public static UIComponent_RelatedStore_ProductCurrencyContainer CreateComponent(Transform parent)
	{
		return UIUtility.Attach<UIComponent_RelatedStore_ProductCurrencyContainer>(UIUtility.CreateComponent_OutGame("UIComponent_RelatedStore_ProductCurrencyContainer"), parent, true);
	}
}
