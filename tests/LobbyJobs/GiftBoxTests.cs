using System.Linq;
using RenneRa.Window;
using StandIn.Server;
using UnityEngine;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// A player with three wins today: every box of the world tour is due.
	public class WinnerLobby : Lobby
	{
		public WinnerLobby() : base(owned => owned.account_info.DAILY_WIN_COUNT = 3)
		{
		}
	}

	// The world tour's gift boxes and the gold after a watched ad, from their buttons to the account.
	[Collection("Engine")]
	public class GiftBoxTests : IClassFixture<WinnerLobby>
	{
		readonly WinnerLobby m_lobby;

		public GiftBoxTests(WinnerLobby lobby)
		{
			m_lobby = lobby;
		}

		long Wealth => m_lobby.Account.GOLD + m_lobby.Web.owned.starcard_list.Sum(c => c.STACK_COUNT);

		[Fact]
		public void Each_box_opens_once_and_the_ad_gold_follows_a_watched_ad()
		{
			var lobby = m_lobby;
			var tour = Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR);
			var message = Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);

			long wealth = Wealth;
			lobby.Do(() => { tour.giftBoxFree.Init(); tour.giftBoxFree.OnBtnClick_Box(); });
			Assert.True(Wealth > wealth);
			Assert.NotEqual(default, lobby.Account.LAST_OPEN_FREE_BOX_DATE);
			Assert.True(Shown(WindowID.POPUP_WINDOW_GACHA));
			lobby.Do(() => Window<UI_PopUpWindow_Gacha>(WindowID.POPUP_WINDOW_GACHA).HideWindow(false));

			wealth = Wealth;
			lobby.Do(() => { tour.giftBoxWin.Init(); tour.giftBoxWin.OnBtnClick_Box(); });
			Assert.True(Wealth > wealth);
			Assert.Equal(1, lobby.Account.PREMIUM_BOX_REWARDED);
			lobby.Do(() => Window<UI_PopUpWindow_Gacha>(WindowID.POPUP_WINDOW_GACHA).HideWindow(false));

			wealth = Wealth;
			lobby.Do(() => tour.giftBoxADS.OnBtnClick_ADS());	// on since the lobby opened
			lobby.Do(() => message.OnBtnClick_Confirm());
			Assert.True(Wealth > wealth);
			lobby.Do(() => Window<UI_PopUpWindow_Gacha>(WindowID.POPUP_WINDOW_GACHA).HideWindow(false));

			long gold = lobby.Account.GOLD;
			var monitor = UIComponent_RelatedWorldTour_OfficeMap_Monitor.CreateComponent(tour.transform);
			monitor.transform.position = new UnityEngine.Vector3(120, 80, 0);
			lobby.Do(() => monitor.OnClickButton());
			lobby.Do(() => message.OnBtnClick_Confirm());
			Assert.Equal(gold + 300, lobby.Status.GetAccountGold());
			// The gold's icon starts on the goods image, which the window places at the monitor.
			var goods = Window<UI_Window_RelatedStore_Getting_Goods>(WindowID.RELATED_STORE_WINDOW_GETTING_GOODS);
			Assert.Equal(Field<UILinker>(goods, "Linker").GetLinked_Image("Goods").transform.position, Field<UnityEngine.Transform>(goods, "trMovingObjRoot").GetChild(0).position);
			Assert.Equal(1, lobby.Status.GetBonusBoxRewardCount());

			// The free box again, before its hour: the box says so and nothing is sent.
			int sent = lobby.Sent;
			lobby.Do(() => message.HideWindow(false));
			lobby.Do(() => { tour.giftBoxFree.Init(); tour.giftBoxFree.OnBtnClick_Box(); });
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			Assert.Empty(lobby.Exceptions());
		}
	}
}
