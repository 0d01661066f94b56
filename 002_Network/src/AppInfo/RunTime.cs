namespace AppInfo
{
	public class RunTime
	{
		public const string PRODUCT_NAME			= "Marble";
		public const string APP_ID_ANDROID			= "com.zalvatec.worldtour";         //패키징용 
		public const string APP_ID_IOS_ENTERPRISE	= "com.dalletix.stamp.IosEnt";           //개발자 빌드용
		public const string APP_ID_IOS_APPSTORE		= "com.zalvatec.worldtour";          //패키징용 

		public const string GAME_VERSION_AOS = "1.0.1";
		public const string GAME_VERSION_IOS = "1.0.1";

		public const int STORE_VERSION_CODE_REAL_AOS = 14;
		public const string STORE_VERSION_CODE_REAL_IOS = "14";

		public const int STORE_VERSION_CODE_AOS = 2;
		public const string STORE_VERSION_CODE_IOS = "4";

		// The game's number at the sign-in service, as HSPMgr.HSPGameNo gives it to the SDK.
		public const int game_no = 0;

		private static string _versionPath;
		private static string _curVersionCode = null;

		public static string curAppID
		{
			get{
				#if UNITY_ANDROID
				return APP_ID_ANDROID;
				#else
				return APP_ID_IOS_APPSTORE;
				#endif
			}
		}
		public static string curGameVersion 
		{
			get{
				#if UNITY_ANDROID
				return GAME_VERSION_AOS;
				#else
				return GAME_VERSION_IOS;
				#endif
			}
		}
		public static string curVersionCode
		{
			get{
				if(string.IsNullOrEmpty(_curVersionCode))
				{
					_curVersionCode = STORE_VERSION_CODE_REAL_AOS.ToString();
				}
				return _curVersionCode;
			}
		}
		
		public static string versionPath
		{
			get{
				if (string.IsNullOrEmpty(_versionPath))
				{
					_versionPath = curGameVersion.Replace(".","_"); 
				}
				return _versionPath; 
			}
		}
	}
}
