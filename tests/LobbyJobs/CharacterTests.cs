using System.Collections;
using System.Linq;
using common.dto.web;
using RenneRa.Window;
using StandIn.Server;
using UnityEngine;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// A player with gold to spend, little dia, a second character, and five plain microphones.
	public class RichLobby : Lobby
	{
		public RichLobby() : base(owned =>
		{
			owned.account_info.GOLD = 100000;
			owned.account_info.FREE_DIA = 50;
			owned.character_list.Add(new CHARACTER { CHARACTER_UID = owned.NextUid(), CHARACTER_ID = 1001 });
			for (int i = 0; i < 5; i++)
				owned.item_list.Add(new CHARACTER_ITEM { ITEM_UID = owned.NextUid(), ITEM_ID = 100 });
		})
		{
		}
	}

	// Characters, voices, dice and items, from the character windows through the web to the owned lists.
	[Collection("Engine")]
	public class CharacterTests : IClassFixture<RichLobby>
	{
		/// <summary>
		/// One RichLobby serves every test of the class, so the purchases below change what later
		/// tests start from.
		/// </summary>
		readonly RichLobby m_lobby;

		public CharacterTests(RichLobby lobby)
		{
			m_lobby = lobby;
		}

		// Clicks the list slot of the window's entry that holds the given id (slots follow the list's order).
		static void Select<TSlot>(Component window, string list, System.Func<object, bool> holds, System.Action<TSlot> click) where TSlot : Component
		{
			// If no entry holds the id, index is -1 and the array lookup throws
			// IndexOutOfRangeException. Slots are taken with inactive ones included, in list
			// order.
			int index = ((IList)Field<object>(window, list)).Cast<object>().ToList().FindIndex(d => holds(d));
			click(window.GetComponentsInChildren<TSlot>(true)[index]);
		}

		[Fact]
		public void Character_voice_dice_and_item_jobs_change_the_owned_lists()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			var owned = lobby.Web.owned;
			var swipe = Window<UI_Window_Swipe_Character>(WindowID.SWIPE_WINDOW_CHARACTER);
			var characters = Field<UI_SubWindow_SelectCharacter>(swipe, "SubWindow_SelectCharacter");
			var dice = Field<UI_SubWindow_SelectDice>(swipe, "SubWindow_SelectDice");

			lobby.Do(() => swipe.OnTanBtnClick_Character());
			lobby.Do(() => Select<UIComponent_CharacterSlot>(characters, "CharacterDataList", d => Field<CHARACTER>(d, "Data")?.CHARACTER_ID == 1001, s => s.OnBtnClicked_Slot()));
			lobby.Do(() => characters.OnBtnClick_Confirm());
			Assert.Equal(1001, lobby.Account.USE_CHARACTER_ID);
			Assert.Equal(1001, status.GetInUseCharacter().CHARACTER_ID);

			// Argument 0 of Purchase_Dual pays in gold, 1 in dia, following the dual price list's
			// order.
			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowCharacterPurchase(2); Window<UI_Window_RelatedCharacter_CharacterPurchase>(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE).OnBtnClick_Purchase_Dual(0); });
			Assert.True(status.IsOwnedCharacterFromCharID(2));
			// 100000 - 50000: the character's gold price.
			Assert.Equal(50000, status.GetAccountGold());

			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowVoicePurchase(2); Window<UI_Window_RelatedCharacter_VoicePurchase>(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE).OnBtnClick_Purchase(); });
			Assert.True(status.IsPurchasedVoiceFromCharID(2));
			// The voice costs 3000: 50000 → 47000.
			Assert.Equal(47000, status.GetAccountGold());

			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowDicePurchase(2, 0); Window<UI_Window_RelatedCharacter_DicePurchase>(WindowID.RELATED_CHARACTER_WINDOW_DICE_PURCHASE).OnBtnClick_Purchase_Dual(0); });
			Assert.True(status.HasOwnedDice(2));
			// The dice costs 20000: 47000 → 27000.
			Assert.Equal(27000, status.GetAccountGold());
			lobby.Do(() => swipe.OnTanBtnClick_Dice());
			lobby.Do(() => Select<UIComponent_DiceSlot>(dice, "DiceDataList", d => Field<DICE>(d, "Data")?.DICE_ID == 2, s => s.OnBtnClicked_Slot()));
			lobby.Do(() => dice.OnBtnClick_Confirm());
			// ISUSE_DICE 1 marks the dice chosen for use.
			Assert.Equal(1, owned.dice_list.Find(d => d.DICE_ID == 2).ISUSE_DICE);
			lobby.Do(() => dice.OnBtnClick_Upgrade());
			Assert.Equal(2, status.GetDiceLevel(owned.dice_list.Find(d => d.DICE_ID == 2).DICE_UID));
			// The dice upgrade to level 2 costs 1000: 27000 → 26000.
			Assert.Equal(26000, status.GetAccountGold());

			// Items: one put on the character in use and taken off, one sold.
			long user = status.GetInUseCharacter().CHARACTER_UID;
			var items = owned.item_list.Select(i => i.ITEM_UID).ToList();
			var detail = Window<UI_Window_RelatedCharacter_ItemDetailInfo>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO);
			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowItemDetailInfo(user, items[0], 1); detail.OnBtnClick_Equip(); });
			Assert.Equal(user, status.FindItemByItemUID(items[0]).EQUIP_CHARACTER_UID);
			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowItemDetailInfo(user, items[0], 0); detail.OnBtnClick_UnEquip(); });
			// Index 0 is still items[0]; no item has been removed yet.
			Assert.Equal(0, owned.item_list[0].EQUIP_CHARACTER_UID);
			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowItemDetailInfo(user, items[4], 1); detail.OnBtnClick_Sell(); });
			// Selling asks first; nothing is sent until the box is accepted.
			lobby.Do(() => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Accept());
			Assert.False(status.IsOwnedItem(items[4]));
			// The microphone sells for 50: 26000 → 26050.
			Assert.Equal(26050, status.GetAccountGold());

			// Upgrade: the three other microphones picked from the list raise the first a grade, for its price.
			var upgrade = Window<UI_Window_RelatedCharacter_ItemUpgrade>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE);
			// The price of the grade the item has before the upgrade.
			long price = common.GameDB.instance.FindItem(100, 0).EvolvePrice;
			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowItemDetailInfo(user, items[0], 1); detail.OnBtnClick_Upgrade(); });
			foreach (long material in items.Skip(1).Take(3))
				lobby.Do(() => Field<UI_ScrollContent_ItemList>(upgrade, "ScrollContent").GetComponentsInChildren<UIComponent_ItemSlot>(true).First(s => s.ItemUID == material).OnBtnClick_Slot());
			lobby.Do(() => upgrade.OnBtnClick_Upgrade());
			Assert.Equal(1, status.FindItemByItemUID(items[0]).GRADE);
			// Three materials were used up and items[4] was sold, so of the five only items[0] is
			// left.
			Assert.Equal(new[] { items[0] }, owned.item_list.Select(i => i.ITEM_UID));
			Assert.Equal(26050 - price, status.GetAccountGold());

			// 50 dia cannot buy the 100-dia price of a character: a box, no request.
			int sent = lobby.Sent;
			lobby.Do(() => { LobbyUI.Get().RelatedCharacterUI_ShowCharacterPurchase(2); Window<UI_Window_RelatedCharacter_CharacterPurchase>(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE).OnBtnClick_Purchase_Dual(1); });
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));

			// Nor the gold left its 50000-gold price: the shortfall box offers dia for the gold missing.
			lobby.Do(() => { Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Close(); LobbyUI.Get().RelatedCharacterUI_ShowCharacterPurchase(2); Window<UI_Window_RelatedCharacter_CharacterPurchase>(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE).OnBtnClick_Purchase_Dual(0); });
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			// The shortfall is the price minus the gold held: with 24000 held it would be 26000.
			Assert.Equal(50000 - status.GetAccountGold(), Field<long>(status, "_notEnouchGold"));
			Assert.Empty(lobby.Exceptions());
		}
	}
}
