using System.Linq;
using RenneRa.Window;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// The option window's jobs: settings, coupon, linking the guest to a platform, resetting the account, language.
	[Collection("Engine")]
	public class OptionTests : IClassFixture<Lobby>
	{
		readonly Lobby m_lobby;

		public OptionTests(Lobby lobby)
		{
			m_lobby = lobby;
		}

		static void Page(UI_PopupWindow_Option option, int index)
		{
			option.toggleGroup.SetToggleOn(index);
			option.toggleGroup.OnClickToggle(index);
		}

		[Fact]
		public void Settings_coupon_linking_reset_and_language()
		{
			var lobby = m_lobby;
			var option = Window<UI_PopupWindow_Option>(WindowID.POPUP_WINDOW_OPTION);
			var message = Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);

			// Settings: the music a step down, kept when the window closes, and the music playing turned down with it.
			var music = SoundMgr.Instance.GetComponent<AudioSource>();
			Assert.True(music.isPlaying);
			lobby.Do(() => { LobbyUI.Get().RelatedWorldTour_ShowOption(); Page(option, 1); });
			float bgm = option.optionPage.bgmSlider.value;
			lobby.Do(() => { option.optionPage.OnBtnClicked_BGM(false); option.HideWindow(false); });
			Assert.Equal(bgm - 0.1f, GameOption.BGMVolume, 3);
			Assert.Equal(bgm - 0.1f, music.volume, 3);

			// Coupon: an empty key is refused without a request; a key on issue mails its reward once.
			lobby.Do(() => { LobbyUI.Get().RelatedWorldTour_ShowOption(); Page(option, 1); option.optionPage.OnClick_Coupon(); });
			var coupon = option.optionPage.coupon;
			int sent = lobby.Sent;
			lobby.Do(() => coupon.OnClick_Send());
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			lobby.Do(() => message.OnBtnClick_Confirm());
			var typed = new GameObject("coupon").AddComponent<Text>();
			typed.text = "welcome";
			lobby.Do(() => { coupon.OnInput_Coupon(typed); coupon.OnClick_Send(); });
			Assert.Contains(lobby.Web.owned.mail_list, m => m.ATTACH_TYPE == (byte)GDE_RewardType.GOLD && m.ATTACH_VALUE_1 == 1000);
			lobby.Do(() => { message.OnBtnClick_Confirm(); coupon.OnClick_Send(); });
			Assert.Single(lobby.Web.owned.mail_list);
			lobby.Do(() => message.OnBtnClick_Confirm());

			// The guest account is linked to a Google account at HSP; the game asks to restart.
			lobby.Do(() => { Page(option, 0); option.guestToPlatformBox.OnClick_GuestToGoogle(); });
			Assert.True(HSPMgr.Instance.IsPlatformLogin());
			Assert.Contains(lobby.Log, l => l.Contains("[HSP] member") && l.Contains("mapped to GOOGLE"));

			// Reset: the code shown retyped; the server starts the account over and the game asks to restart.
			var reset = Window<UI_PopupWindow_Option_ResetAccount>(WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT);
			lobby.Do(() => option.OnBtnClicked_ResetAccount());
			lobby.Do(() => { reset.inputText.text = Field<string>(reset, "_resetCode"); reset.OnBtnClicked_Reset(); });
			Assert.Null(lobby.Account.NICKNAME);
			Assert.False(Shown(WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT));
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			Assert.Empty(lobby.Exceptions());

			// Language: another one chosen is kept, and the game starts again in it.
			Language other = Language.CHINESES_SIMPLIFIED;
			lobby.Do(() => { Page(option, 2); option.languagePage.toggleGroup.SetToggleOn((int)other); option.languagePage.toggleGroup.OnClickToggle((int)other); option.HideWindow(false); });
			Assert.Equal(other, GameOption.SelectedLanguage);
			Assert.Contains(lobby.Log, l => l.Contains("LoadTaskMgr::Restart()"));
			Assert.True(lobby.Until(() => lobby.Log.Last().Contains("IEnumInitialize() End.")));
			Assert.Equal("Restart", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_OPTION_RESTART"));	// the English text where no other is known
			Assert.Empty(lobby.Exceptions());	// the teardown reaches the released singletons
		}
	}
}
