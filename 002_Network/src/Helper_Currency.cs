using System.Globalization;

/// <summary>
/// Price texts: the plain form is the currency code and the amount ("USD 0.99"); the native form
/// is written as the currency's own culture writes it ("$0.99").
/// </summary>
public static class Helper_Currency
{
	public static string MakeFormattedPrice(string _currency, double _price)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0} {1:#,0.##}", _currency, _price);
	}

	/// <summary>
	/// The store gives the amount in millionths: "990000" is 0.99.
	/// </summary>
	public static string MakeFormattedPrice(string _currency, string _price_micro)
	{
		long micro;
		long.TryParse(_price_micro, out micro);
		return MakeFormattedPrice(_currency, micro / 1000000.0);
	}

	public static string GetFormattedCurrencyString(string _currency, double _price)
	{
		foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
		{
			if (new RegionInfo(culture.Name).ISOCurrencySymbol == _currency)
				return _price.ToString("C", culture);
		}
		return MakeFormattedPrice(_currency, _price);
	}
}
