using System.Globalization;

/// <summary>
/// A store price as players read it: the currency's sign and its usual number of decimals, e.g.
/// "$0.99" or "₩1,100"; a currency without a known sign is written by its code.
/// </summary>
public static class Helper_Currency
{
	public static string MakeFormattedPrice(string _currency_code, double _price)
	{
		return GetFormattedCurrencyString(_currency_code, _price);
	}

	/// <summary>
	/// The price in millionths, as the stores send it: "990000" is 0.99.
	/// </summary>
	public static string MakeFormattedPrice(string _currency_code, string _price_micro)
	{
		long micro;
		if (!long.TryParse(_price_micro, NumberStyles.Integer, CultureInfo.InvariantCulture, out micro))
			return string.Empty;

		return GetFormattedCurrencyString(_currency_code, micro / 1000000.0);
	}

	public static string GetFormattedCurrencyString(string _currency_code, double _price)
	{
		string code = (_currency_code ?? string.Empty).ToUpperInvariant();
		switch (code)
		{
		case "USD": return "$" + _price.ToString("#,0.00", CultureInfo.InvariantCulture);
		case "EUR": return "€" + _price.ToString("#,0.00", CultureInfo.InvariantCulture);
		case "GBP": return "£" + _price.ToString("#,0.00", CultureInfo.InvariantCulture);
		case "KRW": return "₩" + _price.ToString("#,0", CultureInfo.InvariantCulture);
		case "JPY": return "¥" + _price.ToString("#,0", CultureInfo.InvariantCulture);
		default: return (code + " " + _price.ToString("#,0.##", CultureInfo.InvariantCulture)).Trim();
		}
	}
}
