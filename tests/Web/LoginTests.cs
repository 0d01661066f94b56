using System;
using System.Collections.Generic;
using System.IO;
using common.net.msg.web;
using Network.Web;
using Network.Web.Client;
using Singleton.Component;
using Singleton.Data;
using StandIn;
using StandIn.Server;
using UnityEngine;
using Xunit;
using request = common.net.msg.web.request;

namespace Tests.Web
{
	// The web jobs from the lobby's login window on, against the servers' stand-in on 127.0.0.1.
	[Collection("Engine")]
	public class LoginTests
	{
		// Runs frames until done, at most 20 seconds: the answers come over real sockets.
		static bool RunUntil(Func<bool> done)
		{
			return Frames.Until(done, 20);
		}

		// The start as a returning guest up to the login window.
		static UI_Window_Main_Login ToLoginWindow()
		{
			Assert.Contains("LobbyController::IEnumInitialize() End.", Frames.StartAsReturningGuest());
			return AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.MAIN_WINDOW_LOGIN) as UI_Window_Main_Login;
		}

		static bool Busy => HttpProtocolManager.GetInstance().IsWaitingResponse;

		static UICommon_Popup ShownBox()
		{
			var box = UnityEngine.Object.FindObjectOfType<UICommon_Popup>();
			return box != null && box.gameObject.activeSelf ? box : null;
		}

		[Fact]
		public void Login_takes_the_account_and_the_session()
		{
			using (Patch.Start())
			using (var web = WebApi.Start(WebApi.PORT))
			{
				// A returning player: named, past the tutorial on this device.
				web.owned.account_info.NICKNAME = "Returning";
				var login = ToLoginWindow();
				PlayerPrefs.SetInt("First_Time_Play", 1);
				login.OnBtnClick_Login();
				Assert.True(RunUntil(() => web.owned.account_info.LAST_LOGIN_DATE != default(DateTime) && !Busy));

				Assert.Equal(web.owned.account_info.ACCOUNT_UID, SceneSharedData.Instance.MyID);
				Assert.Equal(web.owned.character_list[0].CHARACTER_UID, LobbyManager.Get().LobbyStatus.GetInUseCharacter().CHARACTER_UID);
				Assert.Equal(SceneSharedData.Instance.DeviceID, web.owned.account_info.DEVICE_ID);
				Assert.True(SingletonComponent<WebHandler>.Instance.IsAliveSession());
				// A returning player with no unfinished game enters the lobby after the shop list.
				Assert.True(RunUntil(() => LobbyManager.Get().IsEntryLobby));

				// The session cookie now admits a signed-in call.
				var codes = new List<result>();
				HttpProtocolManager.GetInstance().Request(new request.shop_get_list(), r => codes.Add(r.result_code), (code, r) => codes.Add(code));
				Assert.True(RunUntil(() => codes.Count > 0));
				Assert.Equal(new[] { result.success }, codes);
			}
		}

		// Without a session the server answers an error result: it reaches the caller's error handler,
		// or, when the caller gave none, the box that restarts the game.
		[Fact]
		public void An_error_result_takes_the_error_path()
		{
			using (Patch.Start())
			using (WebApi.Start(WebApi.PORT))
			{
				ToLoginWindow();
				var errors = new List<result>();
				bool succeeded = false;

				HttpProtocolManager.GetInstance().Request(new request.shop_get_list(), r => succeeded = true, (code, r) => errors.Add(code));
				Assert.True(RunUntil(() => errors.Count > 0));
				Assert.Equal(new[] { result.invalid_session_id }, errors);

				HttpProtocolManager.GetInstance().Request(new request.shop_get_list(), r => succeeded = true);
				Assert.True(RunUntil(() => ShownBox() != null && ShownBox().txtDesc.text.Contains("HttpProtocolShopGetList")));
				Assert.False(succeeded);
			}
		}
	
		// The server list says the server is under maintenance: a player who is not an admin gets the
		// maintenance box after the login, and the login window stays.
		[Fact]
		public void During_maintenance_a_player_gets_the_maintenance_box()
		{
			string root = Path.Combine(Path.GetTempPath(), "patch_" + Guid.NewGuid().ToString("N"));
			string shipped = Path.Combine(AppContext.BaseDirectory, "Resources", "Patch");
			foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(root, Path.GetRelativePath(shipped, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.WriteAllText(copy, File.ReadAllText(file).Replace("\"Inspection\": false", "\"Inspection\": true"));
			}
			try
			{
				using (Patch.Start(root, Patch.CDN_PORT, Patch.LOG_PORT))
				using (var web = WebApi.Start(WebApi.PORT))
				{
					UI_Window_Main_Login window = ToLoginWindow();
					window.OnBtnClick_Login();
					Assert.True(RunUntil(() => ShownBox() != null));

					Assert.Equal(SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_CONNECTION_SERVERMAINTENANCE", new string[0]), ShownBox().txtDesc.text);
					Assert.True(window.IsShown);
				}
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		// The session ends (here by the client's own logout): the web handler sees the cookie gone,
		// signs out and restarts the game from its first scene.
		[Fact]
		public void Losing_the_session_restarts_the_game()
		{
			using (Patch.Start())
			using (var web = WebApi.Start(WebApi.PORT))
			{
				ToLoginWindow().OnBtnClick_Login();
				Assert.True(RunUntil(() => web.owned.account_info.LAST_LOGIN_DATE != default(DateTime) && !Busy));
				var restarted = new List<string>();
				Application.logMessageReceived += (text, stack, type) => { if (text == "LoadTaskMgr::Restart()") restarted.Add(text); };

				SingletonComponent<WebHandler>.Instance.OnLogout();
				Assert.True(RunUntil(() => restarted.Count > 0 && Engine.LoadedScene == 0));

				Assert.False(WebHandler.WillRestart());
				Assert.Single(restarted);
			}
		}
	}
}
