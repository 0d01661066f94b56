// Stands in for the Toast analytics SDK: it only reports what it is told.
using UnityEngine;

namespace Toast.Analytics
{
	public static class GameAnalytics
	{
		public static void setDebugMode( bool enable )
		{
			Debug.Log( "[Analytics] debug mode " + enable );
		}

		// 0 is the SDK's success.
		public static int initializeSdk( string appId, string companyId, string appVersion, bool useLoggingUserId )
		{
			Debug.Log( string.Format( "[Analytics] initialize {0} {1} version {2}", appId, companyId, appVersion ) );
			return 0;
		}

		public static void traceActivation()
		{
			Debug.Log( "[Analytics] activation" );
		}

		public static void traceDeactivation()
		{
			Debug.Log( "[Analytics] deactivation" );
		}

		public static void tracePurchase( string itemCode, float payment, float unitCost, string currency, int level )
		{
			Debug.Log( string.Format( "[Analytics] purchase {0} {1} {2}", itemCode, payment, currency ) );
		}
	}

	public class GameAnalyticsUnityPluginController : MonoBehaviour
	{
	}
}
