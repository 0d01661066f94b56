// Stands in for the HSP SDK's billing (products from hsp-products.json, purchase, item delivery): a purchase is refused unless a test has set StandIn.HSPBilling.Paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using NE.Hsp;

namespace StandIn
{
	public static class HSPBilling
	{
		// Only tests set this: with it, a purchase is paid and its items wait for delivery.
		public static bool Paid { get; set; }
	}
}

public class HSPPaymentItemInfo
{
	private readonly long m_itemId;
	private readonly string m_name;
	private readonly int m_provideType;
	private readonly int m_useType;
	private readonly string m_description;
	private readonly string m_information;
	private readonly int m_quantity;

	public HSPPaymentItemInfo( long itemId, string name, int provideType, int useType, string description, string information, int quantity )
	{
		m_itemId = itemId;
		m_name = name;
		m_provideType = provideType;
		m_useType = useType;
		m_description = description;
		m_information = information;
		m_quantity = quantity;
	}

	public long GetItemID() { return m_itemId; }
	public string GetItemName() { return m_name; }
	public int GetItemProvideType() { return m_provideType; }
	public int GetItemUseType() { return m_useType; }
	public string GetItemDescription() { return m_description; }
	public string GetItemInfomation() { return m_information; }
	public int GetItemQuantity() { return m_quantity; }
}

public class HSPPaymentProductInfo
{
	private readonly HSPPayment.ProductRow m_row;
	private readonly List<HSPPaymentItemInfo> m_items = new List<HSPPaymentItemInfo>();

	internal HSPPaymentProductInfo( HSPPayment.ProductRow row )
	{
		m_row = row;
		foreach( var item in row.items ?? new List<HSPPayment.ItemRow>() )
			m_items.Add( new HSPPaymentItemInfo( item.itemId, item.name, item.provideType, item.useType, item.description, item.information, item.quantity ) );
	}

	public string GetProductID() { return m_row.productId; }
	public string GetProductName() { return m_row.name; }
	public string GetProductDescription() { return m_row.description; }
	public double GetPrice() { return m_row.price; }
	public string GetCurrency() { return m_row.currency; }
	public string GetProductInformation() { return m_row.information; }
	public string GetValidStartDate() { return m_row.validStartDate; }
	public string GetValidEndDate() { return m_row.validEndDate; }
	public List<HSPPaymentItemInfo> GetItemInfoList() { return m_items; }
}

public class GoogleProductInfo
{
	public string mProductId;
	public string mTitle;
	public string mDescription;
	public string mCurrencyCode;
	public string mPriceAmountMicro;
}

public class StoreProductInfo
{
	public string mProductIdentifier;
	public string mPrice;
	public string mlocalizedTitle;
	public string mlocalizedDescription;
	public string mCurrencyCode;
}

public static class HSPPayment
{
	public interface HSPProductInfosCB
	{
		void onProductInfos( List<HSPPaymentProductInfo> productInfos, HSPResult result );
	}

	public interface HSPGoogleProductInfoCB
	{
		void onProductInfos( List<GoogleProductInfo> googleProductInfoList );
	}

	public interface HSPStoreProductInfoCB
	{
		void onProductInfos( List<StoreProductInfo> storeProductInfoList );
	}

	public interface HSPPurchaseCB
	{
		void OnPurchase( HSPResult result );
	}

	internal class ItemRow
	{
		public long itemId { get; set; }
		public string name { get; set; }
		public int provideType { get; set; }
		public int useType { get; set; }
		public string description { get; set; }
		public string information { get; set; }
		public int quantity { get; set; }
	}

	internal class ProductRow
	{
		public string productId { get; set; }
		public string name { get; set; }
		public string description { get; set; }
		public double price { get; set; }
		public string currency { get; set; }
		public string information { get; set; }
		public string validStartDate { get; set; }
		public string validEndDate { get; set; }
		public List<ItemRow> items { get; set; }
	}

	// The products registered with the billing service: hsp-products.json beside the program.
	private static List<HSPPaymentProductInfo> Catalogue()
	{
		var list = new List<HSPPaymentProductInfo>();
		string path = Path.Combine( AppContext.BaseDirectory, "hsp-products.json" );
		if( !File.Exists( path ) )
			return list;
		foreach( var row in JsonSerializer.Deserialize<List<ProductRow>>( File.ReadAllText( path ) ) )
			list.Add( new HSPPaymentProductInfo( row ) );
		return list;
	}

	public static void LoadProductInfos( HSPProductInfosCB callback )
	{
		var products = Catalogue();
		HSPUnityPluginController.Post( () => callback.onProductInfos( products, HSPResult.Success() ) );
	}

	// The platform store's view of the same products; prices in micro units.
	public static void LoadGoogleIabProductInfos( List<string> productIds, HSPGoogleProductInfoCB callback )
	{
		var infos = new List<GoogleProductInfo>();
		foreach( var product in Catalogue() )
		{
			if( productIds.Contains( product.GetProductID() ) )
				infos.Add( new GoogleProductInfo { mProductId = product.GetProductID(), mTitle = product.GetProductName(), mDescription = product.GetProductDescription(),
					mCurrencyCode = product.GetCurrency(), mPriceAmountMicro = ( (long)Math.Round( product.GetPrice() * 1000000 ) ).ToString() } );
		}
		HSPUnityPluginController.Post( () => callback.onProductInfos( infos ) );
	}

	public static void Purchase( string productId, HSPPurchaseCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			var product = Catalogue().Find( p => p.GetProductID() == productId );
			if( !StandIn.HSPBilling.Paid || product == null || !HSPCore.IsLoggedIn )
			{
				Debug.Log( string.Format( "[HSP] purchase of '{0}' refused: not paid", productId ) );
				callback.OnPurchase( HSPResult.Failure( HSP_RESULT_CODE.CANCEL, "not paid" ) );
				return;
			}
			HSPItemDelivery.Add( product );
			Debug.Log( string.Format( "[HSP] purchase of '{0}' paid", productId ) );
			callback.OnPurchase( HSPResult.Success() );
		} );
	}
}

public static class HSPItemDelivery
{
	public interface HSPRequestItemDeliveryCB
	{
		void OnRequestItemDelivery( HSPResult result, long transactionId, List<HSPItemInfo> itemInfoList, string receipt );
	}

	public class HSPItemInfo
	{
		private readonly long m_itemId;
		private readonly long m_sequence;
		private readonly int m_quantity;
		private readonly string m_storeId;
		private readonly long m_sentMemberNo;

		internal HSPItemInfo( long itemId, long sequence, int quantity, string storeId, long sentMemberNo )
		{
			m_itemId = itemId;
			m_sequence = sequence;
			m_quantity = quantity;
			m_storeId = storeId;
			m_sentMemberNo = sentMemberNo;
		}

		public long GetItemId() { return m_itemId; }
		public long GetItemSequence() { return m_sequence; }
		public int GetQuantity() { return m_quantity; }
		public string GetStoreId() { return m_storeId; }
		public long GetSentMemberNo() { return m_sentMemberNo; }
	}

	private static readonly List<HSPItemInfo> s_waiting = new List<HSPItemInfo>();
	private static readonly List<string> s_products = new List<string>();
	private static long s_sequence;

	internal static void Add( HSPPaymentProductInfo product )
	{
		long memberNo = HSPCore.GetInstance().GetMemberNo();
		foreach( var item in product.GetItemInfoList() )
			s_waiting.Add( new HSPItemInfo( item.GetItemID(), ++s_sequence, item.GetItemQuantity(), "GOOGLE", memberNo ) );
		s_products.Add( product.GetProductID() );
	}

	// Hands over every paid item not yet delivered, with one transaction; with none waiting the list and receipt are empty.
	public static void RequestItemDelivery( HSPRequestItemDeliveryCB callback )
	{
		HSPUnityPluginController.Post( () =>
		{
			var items = new List<HSPItemInfo>( s_waiting );
			string receipt = items.Count == 0 ? string.Empty : string.Join( ",", s_products );
			long transactionId = items.Count == 0 ? 0 : DateTime.UtcNow.Ticks;
			s_waiting.Clear();
			s_products.Clear();
			callback.OnRequestItemDelivery( HSPResult.Success(), transactionId, items, receipt );
		} );
	}
}

public class HSPRanking
{
}
