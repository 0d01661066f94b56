using UnityEngine;

/*
 * 상점에서 보여질 카드팩(뽑기) 상품 컨테이너 입니다.
 */
public class UIComponent_RelatedStore_ProductGachaContainer : UIComponent_RelatedStore_ProductCurrencyContainer
{
	public UIComponent_RelatedStore_ProductGachaContainer() : base(ShopGroupType.Gacha)
	{ }

	/// <summary>
	/// Card pack tiles go into the same list, so UIComponent_Product_CardPack must derive from
	/// UIComponent_Product_Currency.
	/// </summary>
	protected override UIComponent_Product_Currency CreateProduct(Transform holder)
	{
		return UIComponent_Product_CardPack.CreateComponent(holder);
	}

	/// <summary>
	/// The `new` modifier hides the base factory, so this one must be called through this type to
	/// load the gacha prefab.
	/// </summary>
	public static new UIComponent_RelatedStore_ProductGachaContainer CreateComponent(Transform parent)
	{
		return UIUtility.Attach<UIComponent_RelatedStore_ProductGachaContainer>(UIUtility.CreateComponent_OutGame("UIComponent_RelatedStore_ProductGachaContainer"), parent, true);
	}
}
