using System;
using Network.Web.Client;
using RenneRa.Window;
using StandIn;
using StandIn.Server;
using UnityEngine;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.Start
{
	[Collection("Engine")]
	public class PlayerInputTests
	{
		// The player's lines reach the game's own handlers: a tap logs in, the nickname is typed and created, a key
		// closes the option window; a line it cannot carry out is logged and the game goes on.
		[Fact]
		public void Taps_typing_and_keys_reach_the_game()
		{
			using (Patch.Start())
			using (WebApi web = WebApi.Start(WebApi.PORT))
			{
				web.owned.account_info.NICKNAME = "";
				web.owned.account_info.LAST_LOGIN_DATE = DateTime.Now;
				var log = Frames.StartAsReturningGuest();
				PlayerPrefs.SetInt("First_Time_Play", 1);

				UserInput.Perform("tap UI_Window_Main_Login.OnBtnClick_Login");
				Assert.True(Frames.Until(() => Shown(WindowID.MAIN_WINDOW_CREATE_NICKNAME) && !HttpProtocolManager.GetInstance().IsWaitingResponse, 20));
				UserInput.Perform("type UI_Window_Main_CreateNickName.OnInput_NickName Mina12");
				UserInput.Perform("tap UI_Window_Main_CreateNickName.OnBtnClick_Create");
				Assert.True(Frames.Until(() => LobbyManager.Get().IsEntryLobby, 20));
				Assert.Equal("Mina12", web.owned.account_info.NICKNAME);

				UserInput.Perform("tap UI_Window_Main_Controller.OnBtnClick_Option");
				Assert.True(Shown(WindowID.POPUP_WINDOW_OPTION));
				UserInput.Perform("key Escape");
				Engine.Step();
				Assert.False(Shown(WindowID.POPUP_WINDOW_OPTION));

				UserInput.Perform("tap UI_Window_Main_Controller.OnBtnClick_Login");
				Assert.Contains("[player] cannot carry out 'tap UI_Window_Main_Controller.OnBtnClick_Login': UI_Window_Main_Controller has no public method OnBtnClick_Login without an argument", log);
				Assert.DoesNotContain(log, l => l.StartsWith("[Exception]"));
			}
		}

		// --scene loads a dev tool's scene by name: the map viewer builds map_1 and places the game camera it uses.
		[Fact]
		public void A_dev_tool_scene_is_loaded_by_name()
		{
			Engine.Reset();
			Assert.Equal(2, Program.Main(new[] { "--scene", "NoSuchScene" }));

			Assert.Equal(0, Program.Main(new[] { "--scene", "MapBatchTest", "--frames", "1" }));

			Assert.Equal("MapBatchTest", Engine.LoadedSceneName);
			Assert.NotNull(AbstractGlobalInstance<GameMapManager>.Get().GetBlock(12));
			Assert.Equal(-10f, AbstractGlobalInstance<GameCamera>.Get().transform.position.z);
		}
	}
}
