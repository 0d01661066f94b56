using UnityEngine;
using Singleton.Component;

/// <summary>
/// Whether the current game server takes coupons, as its entry in the server list says.
/// </summary>
public class CouponMgr : SingletonComponent<CouponMgr>
{
	public void GetCoupon()
	{
		Debug.LogFormat("CouponMgr server = '{0}' coupon = '{1}'", ServerConfig.curGameServerType, ServerConfig.IsCurrentServerCoupon());
	}
}
