/*
 * Keeps product info keyed by product id. LoadProductInfo rebuilds the whole table from the
 * billing server list, and then Addinfos_iOS or AddInfos_Android extend entries that already exist
 * with store data. Store ids with no loaded entry are logged and skipped, so LoadProductInfo has
 * to run first. Lookups go through GetProductInfo, which needs a non-empty id that is present.
 * FindValidProductInfo also needs isValid, and HasProductID and GetFormattedPrice build on that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using Singleton.Data;


public class ProductInfoMgr : SingletonData<ProductInfoMgr>
{
	// 상품 아이디로 상품 ProductInfo를 찾는 딕셔너리
	private Dictionary<string/*product id*/, ProductInfo> _productInfoDic = new Dictionary<string, ProductInfo>();

	private StringBuilder _productInfoLog = new StringBuilder();


	//====================================================================
	// public Method
	//====================================================================
	public ProductInfoMgr()
	{

	}

	protected override bool InitInstance()
	{


		return true;
	}
	protected override void ReleaseInstance()
	{

	}

	// 유효한 상품 정보가 있는지 확인
	public bool HasProductID(string _product_id)
	{
		// 유효한 ProductInfo를 찾지 못하면 없는 상품이기 때문에 false.
		return (null != FindValidProductInfo(_product_id));
	}
	// 유효한 상품 정보 찾기
	public ProductInfo FindValidProductInfo(string _product_id)
	{
		ProductInfo info = GetProductInfo(_product_id);

		if (null != info)
		{
			// An entry that exists but is invalid is logged and treated as missing, so
			// HasProductID returns false for it.
			if (true == info.isValid)
				return info;
			else
				Debug.LogErrorFormat("Invalid ProductInfo. product id = '{0}'", _product_id); // 상품 문제
		}

		return null;
	}
	private ProductInfo GetProductInfo(string _product_id)
	{
		ProductInfo product_info = null;

		// A null or empty id returns null without touching the dictionary, which would throw on a
		// null key.
		if (false == string.IsNullOrEmpty(_product_id))
		{
			if (true == _productInfoDic.TryGetValue(_product_id, out product_info))
				return product_info;
		}

		return null;
	}

	// 포멧 가격을 얻는다.
	public string GetFormattedPrice(string _product_id, float _default_price)
	{
		ProductInfo product_info = FindValidProductInfo(_product_id);

		if (null != product_info &&
			false == string.IsNullOrEmpty(product_info.formattedPriceString))
			return product_info.formattedPriceString;

		// Used when the product is missing, invalid or has no store-formatted string, so the
		// caller's default price is formatted as USD.
		return Helper_Currency.MakeFormattedPrice("USD", _default_price);
	}

	// 빌링 서버에서 받는 상품 정보를 가지고 ProductInfo를 초기화한다.
	public void LoadProductInfo(List<HSPPaymentProductInfo> _infos, out List<string> _ids)
	{
		// The caller always gets a new list, holding the ids in input order.
		_ids = new List<string>();
		_ids.Clear();
		// The whole table is replaced, so any earlier platform extensions are lost and must be
		// added again after a reload.
		_productInfoDic.Clear();

		// ProductInfo 구조체에서 사용할 수 있는 형태로 변환한다.
		foreach (HSPPaymentProductInfo product_info in _infos)
		{
			_ids.Add(product_info.GetProductID());
			// Dictionary.Add throws on a duplicate id. In that case the entries before it stay in
			// the table and _ids already holds the duplicate.
			_productInfoDic.Add(product_info.GetProductID(), new ProductInfo(product_info));
		}
	}
	// 다른 플랫폼 정보를 추가.
	public void Addinfos_iOS(List<StoreProductInfo> _infos)
	{
		// The received count is logged before matching, so it can be compared with the "Failed
		// set" logs that follow.
		string log = string.Format("recv product count. '{0}'", _infos.Count);
		ExceptionHandler.Instance.SendLog(log);

		foreach (StoreProductInfo info in _infos)
		{
			// iOS store entries are matched by mProductIdentifier, and Android entries by
			// mProductId.
			ProductInfo product_info = GetProductInfo(info.mProductIdentifier);
			if (null == product_info)
			{
				log = string.Format("Failed set to extend product info. {0}", info.mProductIdentifier);
				ExceptionHandler.Instance.SendLog(log);

				continue;
			}

			product_info.AddInfo_iOS(info);
		}
	}
	public void AddInfos_Android(List<GoogleProductInfo> _infos)
	{
		foreach (GoogleProductInfo info in _infos)
		{
			ProductInfo product_info = GetProductInfo(info.mProductId);
			if (null == product_info)
			{
				string log = string.Format("Failed set to extend product info. {0}", info.mProductId);
				ExceptionHandler.Instance.SendLog(log);

				continue;
			}

			product_info.AddInfo_Android(info);
		}
	}


	public void ShowProductInfos()
	{
		int count = 0;
		int total = _productInfoDic.Count;

		Dictionary<string, ProductInfo>.Enumerator e = _productInfoDic.GetEnumerator();
		while (e.MoveNext())
		{
			// The one builder is reset for each product, so each log line describes one product
			// only. A null entry still resets it and is then skipped.
			_productInfoLog.Remove(0, _productInfoLog.Length);
			_productInfoLog.AppendFormat("onProductInfos product index : {0}/{1}\n", ++count, total);

			ProductInfo product = e.Current.Value;
			if (null == product) continue;

			_productInfoLog.AppendFormat("product valid state : {0}\n", product.isValid);
			_productInfoLog.AppendFormat("product product id : {0}\n", product.productID);
			_productInfoLog.AppendFormat("product name : {0}, exName{1}\n", product.productName, product.exProductName);
			_productInfoLog.AppendFormat("product price : {0}, exMicroPrice : {1}\n", product.price, product.exPriceMicro);
			_productInfoLog.AppendFormat("product currency : {0}, exCurrency : {1}\n", product.currency, product.exCurrency);
			_productInfoLog.AppendFormat("product formatted price : {0}\n", product.formattedPriceString);

			foreach (HSPPaymentItemInfo itemInfo in product.paymentInfoList)
			{
				HSPPaymentItemInfo item = new HSPPaymentItemInfo(itemInfo.GetItemID(), itemInfo.GetItemName(),
					(int)itemInfo.GetItemProvideType(), (int)itemInfo.GetItemUseType(), itemInfo.GetItemDescription(), itemInfo.GetItemInfomation(), itemInfo.GetItemQuantity());

				_productInfoLog.AppendFormat("     item id : {0}\n", item.GetItemID());
				_productInfoLog.AppendFormat("     item name : {0}\n", item.GetItemName());
				_productInfoLog.AppendFormat("     item info : {0}\n", item.GetItemInfomation());
				_productInfoLog.AppendFormat("     item desc : {0}\n", item.GetItemDescription());
				_productInfoLog.AppendFormat("     provide type : {0}\n", item.GetItemProvideType());
				_productInfoLog.AppendFormat("     item quantity : {0}\n", item.GetItemQuantity());
				_productInfoLog.AppendFormat("     item use type : {0}", item.GetItemUseType());
			}

			// Logged as an error when the platform price micro or currency is empty, which means
			// the store data never extended this product.
			if(string.IsNullOrEmpty(product.exPriceMicro) || string.IsNullOrEmpty(product.exCurrency))
				Debug.LogErrorFormat("invalid onProductInfos product infos\n{0}", _productInfoLog);
			else
				Debug.LogFormat("onProductInfos product infos\n{0}", _productInfoLog);
		}
	}
}
