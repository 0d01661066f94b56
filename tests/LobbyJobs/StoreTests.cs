using System;
using System.Collections.Generic;
using System.Linq;
using RenneRa.Window;
using StandIn;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// The store's purchases on a new account, from the store page's tiles and buy windows through the web client to
	// the server's wallet and back.
	[Collection("Engine")]
	public class StoreTests : IDisposable
	{
		readonly Lobby m_lobby = new Lobby();

		public void Dispose()
		{
			m_lobby.Dispose();
		}

		// The store page's group of a category (the page makes it once the shop list has come).
		public static T Group<T>(GDE_ShopSubCategoryType category) where T : UIComponent_RelatedStore_ProductBase
		{
			var store = Field<UI_SubWindow_Store>(Window<UI_Window_Swipe_Store>(WindowID.SWIPE_WINDOW_STORE), "SubWindow_Store");
			return store.GetComponentsInChildren<T>(true).Single(g => g.subCategoryType == category);
		}

		// All the random star cards the store's tile sells until its reset, in one go (the new account's 3001, three
		// R cards: 1000, 2000 and 3000 gold).
		public static void BuyStarCards(Lobby lobby)
		{
			var tile = Group<UIComponent_RelatedStore_ProductStarCardContainer>(GDE_ShopSubCategoryType.STAR).GetComponentsInChildren<UIComponent_Product_StarCard>(true).Single();
			lobby.Do(() => tile.OnBtnClick_Purchase());
			lobby.Do(() => Window<UI_PopUpWindow_Store_BuyStarcard>(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD).OnBtnClick_Buy_Hundred());
		}

		[Fact]
		public void Gold_bought_with_dia_from_the_gold_group_the_wallets_plus_opens()
		{
			var lobby = m_lobby;
			long gold = lobby.Account.GOLD;
			int dia = lobby.Account.FREE_DIA;
			lobby.Do(() => Window<UI_Window_Main_Controller>(WindowID.MAIN_WINDOW_CONTROLLER).OnBtnClick_GoldBuy());
			var group = Group<UIComponent_RelatedStore_ProductCurrencyContainer>(GDE_ShopSubCategoryType.GOLD);
			lobby.Do(() => group.GetComponentsInChildren<UIComponent_Product_Currency>(true).Single(t => t.ProductID == 11001).OnBtnClick_Purchase());
			lobby.Do(() => Window<UI_PopUpWindow_Store_BuyNormal>(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL).OnBtnClick_Buy());
			Assert.Equal(gold + 11000, lobby.Account.GOLD);
			Assert.Equal(dia - 10, lobby.Account.FREE_DIA);
			Assert.Equal(lobby.Account.GOLD, lobby.Status.GetAccountGold());
			Assert.False(Shown(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL));
			Assert.Empty(lobby.Exceptions());
		}

		[Fact]
		public void A_card_pack_bought_from_its_tile_shows_what_came_until_the_dia_runs_out()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			var tile = Group<UIComponent_RelatedStore_ProductGachaContainer>(GDE_ShopSubCategoryType.GASA).GetComponentsInChildren<UIComponent_Product_CardPack>(true).Single();
			var pack = Window<UI_PopUpWindow_Store_BuyCardPack>(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK);
			var gacha = Window<UI_PopUpWindow_Gacha>(WindowID.POPUP_WINDOW_GACHA);
			int dia = lobby.Account.FREE_DIA;

			// A pack is gold or a star card: the gacha window's first step shows which, and how much.
			long gold = lobby.Account.GOLD;
			int stacks = status.GetOwnedStarCardList().Sum(c => c.STACK_COUNT);
			lobby.Do(() => tile.OnBtnClick_Purchase());
			Assert.True(Shown(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK));
			lobby.Do(() => pack.OnBtnClick_Buy());
			Assert.Equal(dia - 50, lobby.Account.FREE_DIA);
			Assert.True(Shown(WindowID.POPUP_WINDOW_GACHA));
			var came = Field<List<Client_GachaData.GachaData>>(gacha, "_gachaDataList")[0];
			Assert.Equal(lobby.Account.GOLD - gold, came.curGold - came.prevGold);
			Assert.Equal(status.GetOwnedStarCardList().Sum(c => c.STACK_COUNT) - stacks, came.starcardCount);
			Assert.True(lobby.Account.GOLD > gold || status.HasOwnedStarCard(came.starcardID));

			// The second pack spends the last of the new account's 100 dia; a third is refused before any request,
			// with the box that leads to the dia page.
			lobby.Do(() => { gacha.HideWindow(false); tile.OnBtnClick_Purchase(); pack.OnBtnClick_Buy(); });
			Assert.Equal(0, lobby.Account.FREE_DIA);
			int sent = lobby.Sent;
			lobby.Do(() => { gacha.HideWindow(false); tile.OnBtnClick_Purchase(); pack.OnBtnClick_Buy(); });
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			Assert.Empty(lobby.Exceptions());
		}

		[Fact]
		public void A_random_star_card_bought_from_its_tile()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			long gold = lobby.Account.GOLD;
			var tile = Group<UIComponent_RelatedStore_ProductStarCardContainer>(GDE_ShopSubCategoryType.STAR).GetComponentsInChildren<UIComponent_Product_StarCard>(true).Single();
			lobby.Do(() => tile.OnBtnClick_Purchase());
			lobby.Do(() => Window<UI_PopUpWindow_Store_BuyStarcard>(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD).OnBtnClick_Buy_One());
			Assert.Equal(gold - 1000, lobby.Account.GOLD);	// the new account's card, 3001, is an R card: RandomCardShop_Rcard_Price
			Assert.True(status.HasOwnedStarCard(3001));
			Assert.Equal(1, status.FindBuyProduct_Count(31001));
			Assert.Empty(lobby.Exceptions());
		}

		[Fact]
		public void A_package_and_the_gold_a_purchase_lacks_are_bought_with_dia()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			long gold = lobby.Account.GOLD;
			int dia = lobby.Account.FREE_DIA;
			lobby.Do(() => status.TryBuy_Package(41001));
			Assert.Equal(dia - 30, lobby.Account.FREE_DIA);
			Assert.Equal(gold + 2000, status.GetAccountGold());
			Assert.True(status.HasOwnedStarCard(1001));

			// Short of gold: the box offers dia for the gold missing, at DiaExchangeGold a dia.
			gold = lobby.Account.GOLD;
			lobby.Do(() => status.TryBuy_NotEnouchGold(gold + 250, PopUpID.NOT_ENOUGH_GOLD_PURCHASE_DICE, WindowID.SWIPE_WINDOW_STORE));
			lobby.Do(() => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Accept());
			Assert.Equal(gold + 300, status.GetAccountGold());
			Assert.Equal(dia - 33, lobby.Account.FREE_DIA);
			Assert.Empty(lobby.Exceptions());
		}

		[Fact]
		public void A_real_money_product_is_refused_unpaid_and_delivered_through_the_web_once_paid()
		{
			var lobby = m_lobby;
			int cash = lobby.Account.CASH_DIA;
			int sent = lobby.Sent;
			var buy = Window<UI_PopUpWindow_Store_BuyNormal>(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL);
			lobby.Do(() => Window<UI_Window_Main_Controller>(WindowID.MAIN_WINDOW_CONTROLLER).OnBtnClick_CashBuy());
			lobby.Do(() => Group<UIComponent_RelatedStore_ProductCurrencyContainer>(GDE_ShopSubCategoryType.CASH).GetComponentsInChildren<UIComponent_Product_Currency>(true).Single().OnBtnClick_Purchase());
			lobby.Do(() => buy.OnBtnClick_Buy());
			Assert.Contains(lobby.Log, l => l.Contains("[HSP] purchase of 'dia_100' refused"));
			Assert.Equal(sent, lobby.Sent);
			Assert.Equal(cash, lobby.Account.CASH_DIA);

			HSPBilling.Paid = true;
			try
			{
				lobby.Do(() => buy.OnBtnClick_Buy());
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
