/*
 * Holds one store product built from an HSPPaymentProductInfo, with server values for price, dates
 * and item list, which platform store data can then overlay. The ex-prefixed properties are filled
 * only by AddInfo_iOS or AddInfo_Android. productName, productDesc and currency prefer those
 * values when they are non-empty, and isValid turns true only after one of those calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class ProductInfo
{
	private string _productName = string.Empty;
	private string _productDesc = string.Empty;
	private string _currency = string.Empty;

    /// <summary>
    /// Rebuilt from the received item list in the constructor and exposed directly through
    /// paymentInfoList, so callers share this list instance.
    /// </summary>
    private List<HSPPaymentItemInfo> _paymentInfoList = new List<HSPPaymentItemInfo>();


    public ProductInfo(HSPPaymentProductInfo _recv_info)
    {
        isValid = false;

        productID = _recv_info.GetProductID();
        _productName = _recv_info.GetProductName();
        _productDesc = _recv_info.GetProductDescription();
        price = _recv_info.GetPrice();
        _currency = _recv_info.GetCurrency();
        productInfomation = _recv_info.GetProductInformation();
        validStartDate = _recv_info.GetValidStartDate();
        validEndDate = _recv_info.GetValidEndDate();

        // Payment. item info
        _paymentInfoList.Clear();
        foreach (var item in _recv_info.GetItemInfoList())
        {
            // Provide and use types are stored as ints.
            var payment = new HSPPaymentItemInfo(item.GetItemID(), item.GetItemName(), (int)item.GetItemProvideType(), (int)item.GetItemUseType(),
                item.GetItemDescription(), item.GetItemInfomation(), item.GetItemQuantity());

            _paymentInfoList.Add(payment);
        }

        // Fallback formatting from the server currency and price, kept until an AddInfo call
        // replaces it.
        formattedPriceString = Helper_Currency.MakeFormattedPrice(_currency, price);
    }


    public bool isValid { get; private set; }
    public string productID { get; private set; }
    public double price { get; private set; }
    public string productInfomation { get; private set; }
    public string validStartDate { get; private set; }
    public string validEndDate { get; private set; }

    public string exProductName { get; private set; }
    public string exProductDesc { get; private set; }
    public string exCurrency { get; private set; }
    public string exPriceMicro { get; private set; }

	public string productName { get { if( !string.IsNullOrEmpty(exProductName) ) { return exProductName; } return _productName; } }
	public string productDesc { get { if( !string.IsNullOrEmpty(exProductDesc) ) { return exProductDesc; } return _productDesc; } }
	public string currency { get { if( !string.IsNullOrEmpty(exCurrency) ) { return exCurrency; } return _currency; } }

	public string formattedPriceString { get; private set; }

	public List<HSPPaymentItemInfo> paymentInfoList { get{ return _paymentInfoList; } }

	/// <summary>
	/// If mPrice does not parse as a double, the server price is kept and formatted with the
	/// store's currency code.
	/// </summary>
	public void AddInfo_iOS( StoreProductInfo _info )
	{
		double price_numeric = price;
		try {
			price_numeric = double.Parse( _info.mPrice );	// mPrice에는 숫자만 있음
		}
		catch
		{
			// pass.
		}

		// try native formatting.
		if(true) {
			formattedPriceString = Helper_Currency.GetFormattedCurrencyString(_info.mCurrencyCode, price_numeric);
		}

		// This path has no micro price, so exPriceMicro becomes empty.
		SetProductInfo( _info.mlocalizedTitle, _info.mlocalizedDescription, _info.mCurrencyCode, "" );
	}

	/// <summary>
	/// Formats from the micro amount string rather than from price, and keeps that string as
	/// exPriceMicro.
	/// </summary>
	public void AddInfo_Android( GoogleProductInfo _info )
	{
		// USD의 경우 마이크로로 표시해줌. 동기화에 문제가 발생.
		formattedPriceString = Helper_Currency.MakeFormattedPrice(_info.mCurrencyCode, _info.mPriceAmountMicro);
		SetProductInfo( _info.mTitle, _info.mDescription, _info.mCurrencyCode, _info.mPriceAmountMicro );
	}

	/// <summary>
	/// Marks the product valid even when the store values are empty; empty values then fall back to
	/// server values through the getters.
	/// </summary>
	void SetProductInfo( string _product_name, string _product_desc, string _currency, string _price_micro )
	{
		isValid = true;
		exProductName = _product_name;
		exProductDesc = _product_desc;
		exCurrency = _currency;
		exPriceMicro = _price_micro;
	}
}
