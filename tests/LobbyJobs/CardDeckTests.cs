using System.Linq;
using common.dto.web;
using RenneRa.Window;
using StandIn.Server;
using UnityEngine;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// A player with a male and a female normal card and a board card stacked to evolve.
	public class CollectorLobby : Lobby
	{
		public CollectorLobby() : base(owned =>
		{
			owned.AddStarCard(1001);
			owned.AddStarCard(601);
			owned.AddStarCard(1002, 5).GRADE = 0;
			owned.deck_list[0].DECK_SLOT_1 = owned.AddStarCard(3001).STARCARD_UID;
			owned.deck_list[0].DECK_SLOT_2 = owned.AddStarCard(4001).STARCARD_UID;
		})
		{
		}

		public STARCARD Card(int id) => Web.owned.starcard_list.Find(c => c.STARCARD_ID == id && c.DESTROY == 0);
	}

	// The card deck's jobs from its windows: deck slots, set effects, upgrade, promotion to a black card, card backs.
	[Collection("Engine")]
	public class CardDeckTests : IClassFixture<CollectorLobby>
	{
		readonly CollectorLobby m_lobby;

		public CardDeckTests(CollectorLobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void Deck_set_effect_upgrade_promotion_and_card_back()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			var deck = Window<UI_Window_Swipe_CardDeck>(WindowID.SWIPE_WINDOW_CARDDECK);
			var male = lobby.Card(1001);
			var female = lobby.Card(601);

			lobby.Do(() => { deck.ActiveChangeCardDeck(male.STARCARD_UID); deck.OnChangeCardDeck_Start(0); });
			lobby.Do(() => { deck.ActiveChangeCardDeck(female.STARCARD_UID); deck.OnChangeCardDeck_Start(1); });
			Assert.Equal(new[] { male.STARCARD_UID, female.STARCARD_UID }, status.GetUseCardDeckList().Take(2));
			Assert.Equal(female.STARCARD_UID, lobby.Web.owned.deck_list[0].DECK_SLOT_2);

			// Set_Duet (a male and a female normal card) chosen from the set effect window's list.
			lobby.Do(() => LobbyUI.Get().RelatedCardDeckUI_ShowStarCardSetEffect());
			var effects = Window<UI_Window_RelatedCardDeck_StarCardSetEffect>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_SETEFFECT);
			lobby.Do(() => effects.GetComponentsInChildren<UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot>(true).First(s => Field<int>(s, "SetEffectID") == 1).OnBtnClick_Slot());
			Assert.Equal(1, lobby.Web.owned.deck_list[0].BUFF_ID_1);
			Assert.Contains(1, status.GetSelectSetEffectIDList());

			// Set_Debut_3 wants two black Debut cards the deck lacks: a box, no request.
			int sent = lobby.Sent;
			lobby.Do(() => effects.GetComponentsInChildren<UIComponent_RelatedCardDeck_StarCardSetEffectWindow_SetEffectSlot>(true).First(s => Field<int>(s, "SetEffectID") == 3).OnBtnClick_Slot());
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			lobby.Do(() => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Close());

			// The board card of no grade, opened from the deck, goes to the promotion windows and becomes the black card.
			long gold = lobby.Account.GOLD;
			var board = deck.GetComponentsInChildren<UIComponent_OwnedDeck>(true).First(c => c.StarCardUID == lobby.Card(1002).STARCARD_UID);
			lobby.Do(() => { board.OnBtnClick_Card(); board.OnBtnClick_Information(); });
			lobby.Do(() => Window<UI_Window_RelatedCardDeck_StarCardInformation>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION).OnBtnClick_Upgrade());
			Assert.True(Shown(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK));
			lobby.Do(() => Window<UI_Window_RelatedCardDeck_StarCardPromotionAsk>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK).OnBtnClicked_Confirm());
			lobby.Do(() => Window<UI_Window_RelatedCardDeck_StarCardPromotionReconfirm>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_RECONFIRM).OnBtnClicked_Confirm());
			Assert.True(status.HasOwnedStarCard(2001));
			Assert.Null(lobby.Card(1002));
			Assert.Equal(gold - 1000, status.GetAccountGold());

			// Card backs: the gold one bought, then used.
			lobby.Do(() => WindowOutGameManager.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_STARCARD_BACK));
			var backs = Window<UI_PopUpWindow_CardBack>(WindowID.POPUP_WINDOW_STARCARD_BACK);
			lobby.Do(() => backs.GetComponentsInChildren<UIComponent_PopUp_StarCardBackSlot>(true)[1].OnBtnClick_Select());
			lobby.Do(() => backs.OnBtnClick_BuyCardBack());
			Assert.True(status.IsOwnedStarCardBack_ID(2));
			Assert.Equal(gold - 6000, status.GetAccountGold());
			lobby.Do(() => { backs.GetComponentsInChildren<UIComponent_PopUp_StarCardBackSlot>(true)[1].OnBtnClick_Select(); backs.OnBtnClick_SaveSelectSlot(); });
			Assert.Equal(2, status.GetUseStarCardBackID());
			Assert.Equal(1, lobby.Web.owned.starcard_back_list.Find(b => b.STARCARD_BACK_ID == 2).ISUSE_STARCARD_BACK);

			// A card put into the empty third slot: the change ends and the owned list no longer shows it.
			var spare = lobby.Card(3001);
			lobby.Do(() => { deck.ActiveChangeCardDeck(spare.STARCARD_UID); deck.OnChangeCardDeck_Start(2); });
			Assert.Equal(spare.STARCARD_UID, lobby.Web.owned.deck_list[0].DECK_SLOT_3);
			Assert.False(Field<RectTransform>(deck, "TrickPanel").gameObject.activeSelf);
			Assert.False(Field<RectTransform>(deck, "ChangeCardDeckContainer").gameObject.activeSelf);
			Assert.DoesNotContain(Field<System.Collections.Generic.List<UIComponent_OwnedDeck>>(deck, "OwnedCardDeckList"), c => c.gameObject.activeSelf && c.StarCardUID == spare.STARCARD_UID);
			Assert.Empty(lobby.Exceptions());
		}
	}

	// A new player's card: three bought from the store, upgraded from its view, opened from the card deck.
	[Collection("Engine")]
	public class NewCardDeckTests : IClassFixture<Lobby>
	{
		readonly Lobby m_lobby;

		public NewCardDeckTests(Lobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void A_star_card_upgraded_from_its_view_opened_in_the_deck()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			StoreTests.BuyStarCards(lobby);
			var bought = status.GetOwnedStarCardList().Single();
			Assert.Equal(3, bought.STACK_COUNT);
			long gold = lobby.Account.GOLD;

			var card = Window<UI_Window_Swipe_CardDeck>(WindowID.SWIPE_WINDOW_CARDDECK).GetComponentsInChildren<UIComponent_OwnedDeck>(true).Single(c => c.StarCardUID == bought.STARCARD_UID);
			lobby.Do(() => card.OnBtnClick_Card());
			lobby.Do(() => card.OnBtnClick_Information());
			Assert.True(Shown(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION));
			lobby.Do(() => Window<UI_Window_RelatedCardDeck_StarCardInformation>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION).OnBtnClick_Upgrade());
			Assert.Equal(2, status.FindStarCardFromStarCardUID(bought.STARCARD_UID).GRADE);
			Assert.Equal(0, lobby.Web.owned.starcard_list.Single().STACK_COUNT);
			Assert.Equal(gold - 300, status.GetAccountGold());
			Assert.Empty(lobby.Exceptions());
		}
	}
}
