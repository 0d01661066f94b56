using System.Collections.Generic;

/// <summary>
/// Mobile country codes (ITU-T E.212) by two-letter country code; 0 for a country not listed.
/// </summary>
public static class MccCode
{
	private static readonly Dictionary<string, short> _mcc = new Dictionary<string, short>
	{
		{ "kr", 450 },
		{ "jp", 440 },
		{ "cn", 460 },
		{ "tw", 466 },
		{ "hk", 454 },
		{ "us", 310 },
		{ "gb", 234 },
		{ "de", 262 },
		{ "fr", 208 },
	};

	public static short GetMcc(string _country_code)
	{
		short mcc;
		return _mcc.TryGetValue((_country_code ?? string.Empty).ToLowerInvariant(), out mcc) ? mcc : (short)0;
	}
}
