using System;
using System.Collections.Generic;
using System.Diagnostics;
using RenneRa.Window;
using StandIn;
using StandIn.Server;
using UnityEngine;

namespace Tests.LobbyJobs
{
	// A returning guest with a nickname, past the tutorial, signed in through the login window and into the lobby.
	public sealed class Lobby : IDisposable
	{
		public readonly WebApi Web;
		public readonly List<string> Log = new List<string>();
		readonly IDisposable m_patch;

		public Lobby()
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("key_is_agree_terms", 1);
			PlayerPrefs.SetString("LoginType", "GUEST");
			PlayerPrefs.SetInt("First_Time_Play", 1);
			Application.logMessageReceived += (text, stack, type) => Log.Add(text);
			m_patch = Patch.Start();
			Web = WebApi.Start(WebApi.PORT);
			Web.owned.account_info.NICKNAME = "tester";
			Program.RegisterScenes();
			Engine.LoadScene(0);
			Until(() => Log.Exists(l => l.Contains("LobbyController::IEnumInitialize() End.")));
			((UI_Window_Main_Login)WindowOutGameManager.Get().GetWindow(WindowID.BEGIN_OUTGAME_MAIN_WINDOW)).OnBtnClick_Login();
			Until(() => Web.owned.account_info.LAST_LOGIN_DATE != default && !Busy);
			// The login asks for the shop list without entering; the tutorial's windows enter with it.
			if (!LobbyManager.Get().IsEntryLobby)
				Status.OnRequest_ShopProductList(true);
			Until(() => LobbyManager.Get().IsEntryLobby && !Busy);
		}

		public static bool Busy => Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse;

		public ClientLobbyStatus Status => LobbyManager.Get().LobbyStatus;

		// Runs frames until the condition holds (the web answers arrive on the client's own thread between frames).
		public bool Until(Func<bool> done, double seconds = 20)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < seconds)
				Engine.Step();
			return done();
		}

		public void Dispose()
		{
			Web.Dispose();
			m_patch.Dispose();
			PlayerPrefs.DeleteAll();
		}
	}
}
