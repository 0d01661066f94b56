using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using common.dto.web;
using RenneRa.Window;
using StandIn.Server;
using UnityEngine;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// A player of a week ago: last week's first place unrewarded, star dust, four cards towards the
	// collector mission (the mission before it rewarded), a friend, four mails (dia, gacha, gold, box), and tutorial chapter 1 played.
	public class TravellerLobby : Lobby
	{
		public TravellerLobby() : base(owned =>
		{
			var account = owned.account_info;
			account.LAST_LOGIN_DATE = DateTime.Today.AddDays(-7);
			account.GOLD = 20000;
			account.STAR_DUST = 10;
			account.PREV_RANK = 1;
			account.RANK_REWARD_FLAG = 1;
			foreach (int card in new[] { 1001, 1002, 601, 602 })
				owned.AddStarCard(card, 3);
			owned.mission_items.Find(m => m.mission_id == 2).rewarded = true;
			owned.friend_list.Add(new FRIEND { FRIEND_ACCOUNT_UID = 77, NICKNAME = "friend", POLY = 500 });
			owned.mail_list.Add(new MAIL { MAIL_UID = 901, ATTACH_TYPE = (byte)GDE_RewardType.DIA, ATTACH_VALUE_1 = 50, CREATE_DATE = DateTime.Now, EXPIRE_TIME = 86400 });
			owned.mail_list.Add(new MAIL { MAIL_UID = 902, ATTACH_TYPE = (byte)GDE_RewardType.GACHA_LIMIT, ATTACH_VALUE_1 = 1, CREATE_DATE = DateTime.Now, EXPIRE_TIME = 86400 });
			owned.mail_list.Add(new MAIL { MAIL_UID = 903, ATTACH_TYPE = (byte)GDE_RewardType.GOLD, ATTACH_VALUE_1 = 300, CREATE_DATE = DateTime.Now, EXPIRE_TIME = 86400 });
			owned.mail_list.Add(new MAIL { MAIL_UID = 904, ATTACH_TYPE = (byte)GDE_RewardType.UID_BOX, ATTACH_VALUE_1 = 1, CREATE_DATE = DateTime.Now, EXPIRE_TIME = 86400 });
			owned.tutorial_chapter_list[0] = new KeyValuePair<int, bool>(1, true);
		})
		{
		}
	}

	// The world tour's jobs from its windows through the web to the account and back.
	[Collection("Engine")]
	public class WorldTourTests : IClassFixture<TravellerLobby>
	{
		readonly TravellerLobby m_lobby;

		public WorldTourTests(TravellerLobby lobby)
		{
			m_lobby = lobby;
		}

		static UI_Window_Swipe_WorldTour Tour => Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR);
		static UI_Window_PopUp_MessageBox Message => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);

		// A tap on a page's tab of the craft window.
		public static void Page(UI_Window_RelatedWorldTour_Craft craft, int index)
		{
			craft.toggleGroup.SetToggleOn(index);
			craft.toggleGroup.OnClickToggle(index);
		}

		// A craft page's slot of a card or item (its id; an owned card's uid on the break page).
		public static UIComponent_RelatedWorldTour_CraftCardSlot Slot(RelatedWorldTour_CraftPage page, long id)
		{
			return page.GetComponentsInChildren<UIComponent_RelatedWorldTour_CraftCardSlot>(true).First(s => s.gameObject.activeSelf && Field<long>(s, "_cardUID") == id);
		}

		[Fact]
		public void Office_poly_craft_mission_and_collection()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			var owned = lobby.Web.owned;

			var office = Window<UI_Window_RelatedWorldTour_OfficeEdit>(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT);
			int dia = status.GetAccountCashSum();
			lobby.Do(() => { Tour.OnBtnClick_OfficeEditing(); office.OnBtnClick_Next(); office.OnBtnClikc_Purchase(); });
			Assert.True(status.IsOwnedOffice(2));
			Assert.Equal(dia - 100, status.GetAccountCashSum());
			int user = status.GetInUseCharacter().CHARACTER_ID;
			lobby.Do(() => { status.RenewalOfficeDeployCharID(0, user); office.OnBtnClick_Select(); });
			Assert.Equal(2, status.GetInUseOffice().OFFICE_ID);
			Assert.Equal(user, owned.office_list.Find(o => o.OFFICE_ID == 2).OFFICE_SLOT_1);

			lobby.Do(() => Tour.OnBtnClick_WorldTour());
			Assert.Equal(10000, status.GetAccountPoly());
			Assert.True(Lobby.Shown(WindowID.RELATED_WORLDTOUR_FREE_MONEY_CHARGE));
			Assert.Equal("10,000", Window<UI_Window_RelatedWorldTour_FreeMoneyCharge>(WindowID.RELATED_WORLDTOUR_FREE_MONEY_CHARGE).polyText.text);

			// A star card made from star dust: the craft window's star card page, its slot of the card.
			var craft = Window<UI_Window_RelatedWorldTour_Craft>(WindowID.RELATED_WORLDTOUR_CRAFT);
			long gold = status.GetAccountGold();
			lobby.Do(() => Tour.OnBtnClick_Craft());
			lobby.Do(() => Page(craft, 1));
			lobby.Do(() => Slot(craft.craftStarCard, 603).OnBtnClick_Select());
			lobby.Do(() => craft.craftStarCard.OnBtnClick_Make());
			lobby.Do(() => Message.OnBtnClick_Confirm());
			Assert.True(status.HasOwnedStarCard(603));
			Assert.Equal(gold - 1000, status.GetAccountGold());
			Assert.Equal(5, status.GetAccountStarDust());

			// Five cards collected: the mission button opens the window with the collector mission complete, and its slot takes the reward.
			lobby.Do(() => Tour.OnBtnClick_Mission());
			Assert.True(MissionMgr.Instance.IsMissionComplete(3));
			Assert.True(Shown(WindowID.RELATED_WORLDTOUR_MISSION));
			gold = status.GetAccountGold();
			var mission = Window<UI_Window_RelatedWorldTour_Mission>(WindowID.RELATED_WORLDTOUR_MISSION);
			lobby.Do(() => mission.GetComponentsInChildren<UIComponent_RelatedWorldTour_MissionSlot>(true).First(s => s.itemID == 3).OnClickReward());
			Assert.True(MissionMgr.Instance.IsMissionReward(3));
			Assert.Equal(gold + 2000, status.GetAccountGold());

			// The Debut album (1001, 1002) is complete: the window lists the categories, the first one's first album is picked.
			gold = status.GetAccountGold();
			lobby.Do(() => UserInput.Perform("tap UI_Window_Swipe_WorldTour.OnBtnClick_Collection"));
			UserInput.Perform("look UI_Window_RelatedWorldTour_Collection");
			Assert.Contains(lobby.Log, l => l.StartsWith("[look]") && l.Contains("CategorySlot#1 Menu_Text:"));
			Assert.True(status.IsSaveServer_Collection(1));
			lobby.Do(() => UserInput.Perform("tap UIComponent_RelatedWorldTour_Collection_CategorySlot#1.OnBtnClick_Slot"));
			lobby.Do(() => UserInput.Perform("tap RelatedWorldTour_Collection_Reward.OnBtnClick_Reward"));
			Assert.False(status.IsSaveServer_Collection(1));
			Assert.Equal(gold + 1000, status.GetAccountGold());
			Assert.Empty(lobby.Exceptions());
		}

		[Fact]
		public void Login_rewards_ranking_mail_friends_and_tutorial_reward()
		{
			var lobby = m_lobby;
			var status = lobby.Status;

			// The first login of the day: attendance day 1 (500 gold), shown on entering the lobby.
			Assert.True(status.isAttendReward);
			Assert.Equal(1, status.curAttendDay);
			Assert.True(Shown(WindowID.RELATED_WORLDTOUR_ATTENDANCE));
			// Last week's first place: 100 dia and 10000 gold, taken on entering.
			Assert.False(status.rankingRewardFlag);
			Assert.Equal(0, lobby.Account.RANK_REWARD_FLAG);
			Assert.True(Shown(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD));

			// The ranking window opens on the week's list with the player's own row, no tab tapped.
			lobby.Do(() => UserInput.Perform("tap UI_Window_Swipe_WorldTour.OnBtnClick_Ranking"));
			UserInput.Perform("look UI_Window_RelatedWorldTour_Ranking");
			Assert.Contains(lobby.Log, l => l.StartsWith("[look]") && l.EndsWith("Ranking_Name_Text: tester"));
			var week = status.GetRanking_AllList(true);
			Assert.Equal(new[] { "friend", "tester" }, week.Select(u => u.nickname).OrderBy(n => n));
			Assert.Equal(week.Select(u => u.poly).OrderByDescending(p => p), week.Select(u => u.poly));
			Assert.Equal(1, status.GetRanking_AllList(false)[0].rank);

			lobby.Do(() => Tour.OnBtnClick_Friend());
			Assert.True(status.HasFriend(77));

			int dia = status.GetAccountCashSum();
			lobby.Do(() => Tour.OnBtnClick_MailBox());
			var box = Window<UI_Window_RelatedWorldTour_MailBox>(WindowID.RELATED_WORLDTOUR_MAIL_BOX);
			lobby.Do(() => box.GetComponentsInChildren<UIComponent_RelatedWorldTour_MailBoxSlot>(true).First(s => s.itemID == 901).OnBtnClick_Receive());
			Assert.Equal(dia + 50, status.GetAccountCashSum());
			UserInput.Perform("look UIComponent_PopUp_MailBox_GetItemSlot");
			Assert.Contains(lobby.Log, l => l.StartsWith("[look]") && l.EndsWith(" x 50"));
			lobby.Do(() => box.GetComponentsInChildren<UIComponent_RelatedWorldTour_MailBoxSlot>(true).First(s => s.itemID == 902).OnBtnClick_Receive());
			Assert.True(Shown(WindowID.POPUP_WINDOW_GACHA));

			// Take-all: the gold mail is taken and listed, the box mail stays; with only the box left nothing is sent.
			long gold = status.GetAccountGold();
			lobby.Do(() => UserInput.Perform("tap UI_Window_RelatedWorldTour_MailBox.OnBtnClick_AllReceive"));
			Assert.Equal(gold + 300, status.GetAccountGold());
			Assert.Equal(new long[] { 904 }, lobby.Web.owned.mail_list.Select(m => m.MAIL_UID));
			Assert.Equal(904, status.FindMailData(0).MAIL_UID);
			Assert.Equal(1, status.GetMailCount());
			UserInput.Perform("look UIComponent_PopUp_MailBox_GetItemSlot");
			Assert.Contains(lobby.Log, l => l.StartsWith("[look]") && l.EndsWith(" x 300"));
			int sent = lobby.Sent;
			lobby.Do(() => box.OnBtnClick_AllReceive());
			Assert.Equal(sent, lobby.Sent);

			gold = status.GetAccountGold();
			var chapters = Window<UI_Window_RelatedWorldTour_TutorialChapter>(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER);
			lobby.Do(() => { LobbyUI.Get().RelatedWorldTour_ShowTutorialChapter(); chapters.OnBtnClick_CH1_Reward(); });
			lobby.Do(() => Message.OnBtnClick_Confirm());
			Assert.Equal(gold + 1000, status.GetAccountGold());
			Assert.True(lobby.Web.owned.tutorial_chapter_rewarded_list[0].Value);
			Assert.Empty(lobby.Exceptions());
		}
	}

	// A new player's craft: star cards bought from the store broken into star dust, an item made with it and put on.
	[Collection("Engine")]
	public class NewCraftTests : IClassFixture<Lobby>
	{
		readonly Lobby m_lobby;

		public NewCraftTests(Lobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void A_card_broken_into_star_dust_makes_an_item_that_is_equipped()
		{
			var lobby = m_lobby;
			var status = lobby.Status;
			var message = Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);
			StoreTests.BuyStarCards(lobby);
			var card = status.GetOwnedStarCardList().Single();

			// Each Make breaks one of the three stacks picked into Craft_Break_StarDust.
			var craft = Window<UI_Window_RelatedWorldTour_Craft>(WindowID.RELATED_WORLDTOUR_CRAFT);
			lobby.Do(() => Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR).OnBtnClick_Craft());
			lobby.Do(() => WorldTourTests.Slot(craft.craftBreak, card.STARCARD_UID).OnBtnClick_Select());
			for (int i = 0; i < 3; i++)
				lobby.Do(() => { craft.craftBreak.OnBtnClick_Make(); message.OnBtnClick_Confirm(); });
			Assert.Equal(6, status.GetAccountStarDust());
			Assert.Equal(0, status.FindStarCardFromStarCardUID(card.STARCARD_UID).STACK_COUNT);

			long gold = status.GetAccountGold();
			lobby.Do(() => WorldTourTests.Page(craft, 2));
			lobby.Do(() => WorldTourTests.Slot(craft.craftItem, 1).OnBtnClick_Select());
			lobby.Do(() => { craft.craftItem.OnBtnClick_Make(); message.OnBtnClick_Confirm(); });
			var item = status.GetOwnedItemList().Single();
			Assert.Equal(100, item.ITEM_ID);
			Assert.Equal(1, status.GetAccountStarDust());
			Assert.Equal(gold - 500, status.GetAccountGold());

			// One star dust left: the next item is refused with a box, without a request.
			int sent = lobby.Sent;
			lobby.Do(() => craft.craftItem.OnBtnClick_Make());
			Assert.Equal(sent, lobby.Sent);
			Assert.True(Shown(WindowID.POPUP_WINDOW_MESSAGEBOX));
			lobby.Do(() => { message.OnBtnClick_Confirm(); craft.HideWindow(false); });

			// Put on the character in use, from its item window's list.
			var swipe = Window<UI_Window_Swipe_Character>(WindowID.SWIPE_WINDOW_CHARACTER);
			var supervise = Window<UI_Window_RelatedCharacter_ItemSupervise>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
			lobby.Do(() => swipe.OnTanBtnClick_Character());
			lobby.Do(() => Field<UI_SubWindow_SelectCharacter>(swipe, "SubWindow_SelectCharacter").OnBtnClick_ItemSupervise());
			lobby.Do(() => Field<UI_ScrollContent_ItemList>(supervise, "ScrollContent").GetComponentsInChildren<UIComponent_ItemSlot>(true).First(s => s.ItemUID == item.ITEM_UID).OnBtnClick_Slot());
			lobby.Do(() => Window<UI_Window_RelatedCharacter_ItemDetailInfo>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO).OnBtnClick_Equip());
			Assert.Equal(status.GetInUseCharacter().CHARACTER_UID, lobby.Web.owned.item_list.Single().EQUIP_CHARACTER_UID);
			Assert.Empty(lobby.Exceptions());
		}
	}
}
