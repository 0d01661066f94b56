// Stands in for the HSP SDK's Unity plugin: its settings and the controller object through which the SDK's answers reach the game, one frame later, on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NE.Hsp
{
	public static class HSPUnityPlugin
	{
		public static int GameNo { get; set; }
		public static string GameId { get; set; }
		public static string GameVersion { get; set; }
		public static HSPLaunchingZoneType ServiceZone { get; set; }
		public static LogLevelType LogLevel { get; set; }
		public static HSPAndroidMarkets AndroidMarket { get; set; }
		public static HSPIOSMarkets IOSMarket { get; set; }
		public static bool UseUiForVersionCheck { get; set; }
		public static bool UseUiForWelcomeMessage { get; set; }
		public static bool UseUiForMaintenance { get; set; }
	}

	public class HSPUnityPluginController : MonoBehaviour
	{
		public static Action awakeNotifyToHSPMgr;

		public static HSPUnityPluginController Instance { get; private set; }

		public int gameNo;
		public string gameId;
		public string gameVersion;
		public HSPLaunchingZoneType serviceZone;
		public LogLevelType logLevel;
		public HSPAndroidMarkets androidMarket;
		public HSPIOSMarkets iosMarket;
		public bool useUiForVersionCheck;
		public bool useUiForWelcomeMessage;
		public bool useUiForMaintenance;

		private static readonly Queue<Action> s_answers = new Queue<Action>();

		// Answers wait for the controller's next Update, as the native SDK's messages do; with no controller they run at once.
		internal static void Post( Action answer )
		{
			if( Instance == null )
			{
				answer();
				return;
			}
			lock( s_answers )
				s_answers.Enqueue( answer );
		}

		private void Awake()
		{
			Instance = this;
			if( awakeNotifyToHSPMgr != null )
				awakeNotifyToHSPMgr();
		}

		private void Update()
		{
			while( true )
			{
				Action answer;
				lock( s_answers )
				{
					if( s_answers.Count == 0 )
						return;
					answer = s_answers.Dequeue();
				}
				answer();
			}
		}

		private void OnDestroy()
		{
			if( Instance == this )
				Instance = null;
		}
	}
}
