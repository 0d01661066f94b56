using System.Linq;
using RenneRa.Window;
using StandIn;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// The store's purchases, from the store's buy windows through the web client to the server's wallet and back.
	[Collection("Engine")]
	public class StoreTests : IClassFixture<Lobby>
	{
		readonly Lobby m_lobby;

		public StoreTests(Lobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void Buying_with_gold_and_dia_changes_the_wallet_and_owned_lists()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			Assert.NotNull(status.GetProduct_ID(11001));	// the login's shop list

			long gold = lobby.Account.GOLD;
			int dia = lobby.Account.FREE_DIA;
			lobby.Do(() => { var w = Window<UI_PopUpWindow_Store_BuyNormal>(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL); w.Init(11001); w.OnBtnClick_Buy(); });
			Assert.Equal(gold + 11000, lobby.Account.GOLD);
			Assert.Equal(dia - 10, lobby.Account.FREE_DIA);
			Assert.Equal(lobby.Account.GOLD, status.GetAccountGold());

			gold = lobby.Account.GOLD;
			int stacks = status.GetOwnedStarCardList().Sum(c => c.STACK_COUNT);
			lobby.Do(() => { var w = Window<UI_PopUpWindow_Store_BuyCardPack>(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK); w.Init(21001); w.OnBtnClick_Buy(); });
			Assert.Equal(dia - 60, lobby.Account.FREE_DIA);
			Assert.True(lobby.Account.GOLD > gold || status.GetOwnedStarCardList().Sum(c => c.STACK_COUNT) > stacks);
			Assert.True(Shown(WindowID.POPUP_WINDOW_GACHA));

			gold = lobby.Account.GOLD;
			lobby.Do(() => { var w = Window<UI_PopUpWindow_Store_BuyStarcard>(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD); w.Init(3001); w.OnBtnClick_Buy_One(); });
			Assert.Equal(gold - 1000, lobby.Account.GOLD);	// the first R card of the list costs RandomCardShop_Rcard_Price
			Assert.True(status.HasOwnedStarCard(3001));
			Assert.Equal(1, status.FindBuyProduct_Count(31001));

			gold = lobby.Account.GOLD;
			lobby.Do(() => status.TryBuy_Package(41001));
			Assert.Equal(dia - 90, lobby.Account.FREE_DIA);
			Assert.Equal(gold + 2000, status.GetAccountGold());
			Assert.True(status.HasOwnedStarCard(1001));

			// Short of gold: the box offers dia for the gold missing, at DiaExchangeGold a dia.
			gold = lobby.Account.GOLD;
			lobby.Do(() => status.TryBuy_NotEnouchGold(gold + 250, PopUpID.NOT_ENOUGH_GOLD_PURCHASE_DICE, WindowID.SWIPE_WINDOW_STORE));
			lobby.Do(() => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Accept());
			Assert.Equal(gold + 300, status.GetAccountGold());
			Assert.Equal(dia - 93, lobby.Account.FREE_DIA);

			// 7 dia left: the card pack's 50 is refused before any request, with the box that leads to the dia page.
			int sent = lobby.Sent;
			Assert.False(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			lobby.Do(() => { var w = Window<UI_PopUpWindow_Store_BuyCardPack>(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK); w.Init(21001); w.OnBtnClick_Buy(); });
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			Assert.Empty(lobby.Exceptions());
		}

		[Fact]
		public void A_real_money_product_is_refused_unpaid_and_delivered_through_the_web_once_paid()
		{
			var lobby = m_lobby;
			int cash = lobby.Account.CASH_DIA;
			int sent = lobby.Sent;
			lobby.Do(() => { var w = Window<UI_PopUpWindow_Store_BuyNormal>(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL); w.Init(12001); w.OnBtnClick_Buy(); });
			Assert.Contains(lobby.Log, l => l.Contains("[HSP] purchase of 'dia_100' refused"));
			Assert.Equal(sent, lobby.Sent);
			Assert.Equal(cash, lobby.Account.CASH_DIA);

			HSPBilling.Paid = true;
			try
			{
				lobby.Do(() => { var w = Window<UI_PopUpWindow_Store_BuyNormal>(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL); w.Init(12001); w.OnBtnClick_Buy(); });
				lobby.Do(() => Window<UI_PopUpWindow_StarterPack>(WindowID.POPUP_WINDOW_STARTER_PACK).OnBtnClick_Buy());
			}
			finally
			{
				HSPBilling.Paid = false;
			}
			Assert.Equal(cash + 110, lobby.Status.GetAccountCashSum() - lobby.Account.FREE_DIA);
			Assert.Equal(1, lobby.Status.FindBuyProduct_Count(12001));
			// The starter pack (a lobby event) arrives as a mail with its dia.
			Assert.Equal(300, lobby.Status.FindMailData(lobby.Status.GetMailCount() - 1).ATTACH_VALUE_1);
			Assert.Equal(1, lobby.Status.FindBuyProduct_Count(51001));
			Assert.Empty(lobby.Exceptions());
		}
	}
}
