/*
 * Android market values; NONE is -1, so default(HSPAndroidMarkets) is GOOGLE at zero.
 */
namespace NE.Hsp
{
	public enum HSPAndroidMarkets
	{
		NONE = -1,
		GOOGLE,
		TSTORE,
		_360,
		BAIDU,
		XIAOMI,
		UC,
		BILIBILI,
		FLYME,
		_37,
		RAKUTEN,
		HUAWEI,
		OPPO,
		WANDOU,
		ANZHI,
		OTAKU,
		OTAKUCHANNEL
	}
}
