// Stands in for the web API's lobby side: the store, gift boxes, paid deliveries, and the rewards they give, by the game data's rows.
using System;
using System.Collections.Generic;
using System.Linq;
using common;
using common.dto;
using common.dto.web;
using common.net.msg.web;
using GDS_ClientDefine;
using request = common.net.msg.web.request;
using response = common.net.msg.web.response;

namespace StandIn.Server
{
	public partial class WebApi
	{
		private readonly Random m_random = new Random();

		private void Lobby()
		{
			On<request.buy_gacha, response.buy_gacha>((q, a) =>
			{
				var bought = Buy(q.product_id, 1, GDE_ShopSubCategoryType.GASA, row => a.open_product_id = row.GoodsValue, out a.account_buy_product_info);
				return bought == result.success ? Open(a.open_product_id, out a.delta_gold, out a.delta_starcard_list, out a.starcard_list) : bought;
			});
			On<request.buy_package, response.buy_package>((q, a) =>
			{
				// A package gives its star card and, as its bonus, gold.
				a.starcard_list = new List<STARCARD>();
				return Buy(q.product_id, 1, GDE_ShopSubCategoryType.NONE, row =>
				{
					a.starcard_list.Add(owned.AddStarCard(row.GoodsValue));
					Account.GOLD += row.GoodsBonusValue;
				}, out a.account_buy_product_info);
			});
			On<request.purchase_cash, response.purchase_cash>((q, a) =>
			{
				// Only what the store's receipt names is delivered, once per transaction.
				var info = q.purchase_info;
				if (info == null || string.IsNullOrEmpty(info.receipt) || m_transactions.Contains(info.transaction_id))
					return result.invalid_parameter;
				var paid = info.receipt.Split(',');
				var rows = info.item_infos.Select(i => GameDB.instance.FindShop((int)i.item_id)).ToList();
				if (rows.Exists(row => row == null || row.PriceType != GDE_PriceType.REAL || !paid.Contains(row.BillingCode)))
					return result.failed_to_buy_product_invalid_product_id;
				m_transactions.Add(info.transaction_id);
				a.account_buy_product_info = new Dictionary<int, ACCOUNT_BUY_PRODUCT>();
				a.mail_list = new List<MAIL>();
				for (int i = 0; i < rows.Count; i++)
				{
					var row = rows[i];
					int quantity = Math.Max(1, info.item_infos[i].item_quantity);
					var bought = Counted(row.ID, quantity);
					a.account_buy_product_info[row.ID] = bought;
					// A lobby event (no store page) arrives by mail; store goods go to the wallet as paid dia.
					if (row.SubCategoryType == GDE_ShopSubCategoryType.NONE)
						a.mail_list.Add(Mail(GDE_RewardType.DIA, (row.GoodsValue + row.GoodsBonusValue) * quantity, 0, row.InName));
					else
						Account.CASH_DIA += (row.GoodsValue + row.GoodsBonusValue) * quantity;
				}
				return result.success;
			});

			On<request.gift_box_open, response.gift_box_open>((q, a) =>
			{
				var grade = GameDB.instance.FindUserGrade(Account.USER_GRADE_ID);
				var now = DateTime.Now;
				if (grade != null && q.product_id == grade.WinGiftID && Account.DAILY_WIN_COUNT >= GameDB.instance.FindConstance("WinGiftBox_WinCount") && Account.PREMIUM_BOX_REWARDED == 0)
				{
					Account.PREMIUM_BOX_REWARDED = 1;
					Account.LAST_OPEN_PREMIUM_BOX_DATE = now;
				}
				else if (grade != null && q.product_id == grade.FreeGiftID && Account.LAST_OPEN_FREE_BOX_DATE.AddSeconds(GameDB.instance.FindConstance("FreeGiftBox_Timer")) < now)
					Account.LAST_OPEN_FREE_BOX_DATE = now;
				else if (q.product_id == GameDB.instance.FindConstance("UnityADS_FreeBox") && Account.LAST_OPEN_BONUS_BOX_DATE.AddSeconds(GameDB.instance.FindConstance("UnityADS_FreeBox_Timer")) < now)
					Account.LAST_OPEN_BONUS_BOX_DATE = now;
				else
					return result.invalid_parameter;
				a.open_product_id = q.product_id;
				return Open(q.product_id, out a.delta_gold, out a.delta_starcard_list, out a.starcard_list);
			});
			On<request.bonus_box_open, response.bonus_box_open>((q, a) =>
			{
				// The gold a watched ad gives, a few times a day (the wait between is the button's).
				var now = DateTime.Now;
				if (Account.LAST_OPEN_BONUS_BOX_DATE.Date != now.Date)
					Account.BONUS_BOX_REWARD_COUNT = 0;
				if (Account.BONUS_BOX_REWARD_COUNT >= GameDB.instance.FindConstance("UnityADS_FreeGold_Count"))
					return result.invalid_parameter;
				Account.BONUS_BOX_REWARD_COUNT++;
				Account.LAST_OPEN_BONUS_BOX_DATE = now;
				Account.GOLD += GameDB.instance.FindShop(ADS_GOLD_PRODUCT).GoodsValue;
				return result.success;
			});

			On<request.starcard_evolve, response.starcard_evolve>((q, a) =>
			{
				// A board card of no grade, with the stack its evolve row asks, becomes the black card chosen.
				var card = owned.starcard_list.Find(c => c.STARCARD_UID == q.starcard_uid && c.DESTROY == 0);
				var row = card == null ? null : GameDB.instance.FindStarCard(card.STARCARD_ID);
				var step = row == null || row.CardType != GDE_StarCardType.BOARD || card.GRADE != (byte)GDE_StarCardGrade.NONE ? null
					: (GameDB.instance.FindStarCardEvolve(row.EvolveID) ?? new List<GDS_StarCardEvolve>()).Find(e => e.StarCardID == q.evolve_starcard_id);
				if (step == null || card.STACK_COUNT < step.StackCount)
					return result.invalid_parameter;
				var paid = Pay(GDE_PriceType.GOLD, step.EvolveGold, GDE_PriceType.GOLD, result.failed_to_starcard_upgrade_not_enough_gold, result.failed_to_starcard_upgrade_not_enough_gold, result.failed_to_starcard_upgrade_not_enough_gold);
				if (paid != result.success)
					return paid;
				card.STACK_COUNT -= step.StackCount;
				card.DESTROY = (byte)(card.STACK_COUNT == 0 ? 1 : 0);
				a.starcard_list = new List<STARCARD> { card, owned.AddStarCard(step.StarCardID) };
				return result.success;
			});

			On<request.item_upgrade, response.item_upgrade>((q, a) =>
			{
				// Three other unequipped items are used up to raise an item a grade, for its grade's price.
				a.upgrade_item_info = owned.item_list.Find(i => i.ITEM_UID == q.item_uid);
				var materials = owned.item_list.Where(i => q.material_item_uid_list.Contains(i.ITEM_UID) && i != a.upgrade_item_info && i.EQUIP_CHARACTER_UID == 0).ToList();
				var row = a.upgrade_item_info == null ? null : GameDB.instance.FindItem(a.upgrade_item_info.ITEM_ID, (GDE_ItemGrade)a.upgrade_item_info.GRADE);
				if (row == null)
					return result.failed_to_item_upgrade_invalid_item_uid;
				if (GameDB.instance.FindItem(row.GroupID, (GDE_ItemGrade)(a.upgrade_item_info.GRADE + 1)) == null)
					return result.failed_to_item_upgrade_max_grade;
				if (materials.Count < ITEM_UPGRADE_MATERIALS)
					return result.failed_to_item_upgrade_not_enough_material_count;
				var paid = Pay(GDE_PriceType.GOLD, row.EvolvePrice, GDE_PriceType.GOLD, result.failed_to_item_upgrade_not_enough_gold, result.failed_to_item_upgrade_not_enough_gold, result.failed_to_item_upgrade_not_enough_gold);
				if (paid != result.success)
					return paid;
				a.upgrade_item_info.GRADE++;
				owned.item_list.RemoveAll(materials.Contains);
				a.remove_item_uid_list = materials.Select(i => i.ITEM_UID).ToList();
				return result.success;
			});

			On<request.recharge_poly, response.recharge_poly>((q, a) =>
			{
				// A player short of the poly a match needs gets it back up to that.
				long least = GameDB.instance.FindUserGrade(GDE_UserGrade.HG_5).MinPoly;
				if (Account.POLY >= least)
					return result.invalid_parameter;
				Account.POLY = least;
				return result.success;
			});
			On<request.get_ranking_list, response.get_ranking_list>((q, a) =>
			{
				// This week ranks the player among the friends by poly; last week keeps the rank it ended with.
				var week = new List<ranking_user> { Ranked(Account.ACCOUNT_UID, Account.NICKNAME, Account.POLY) };
				week.AddRange(owned.friend_list.Select(f => Ranked(f.FRIEND_ACCOUNT_UID, f.NICKNAME, f.POLY)));
				week = week.OrderByDescending(u => u.poly).ToList();
				for (int i = 0; i < week.Count; i++)
					week[i].rank = i + 1;
				var end = DateTime.Today.AddDays(7 - (int)DateTime.Today.DayOfWeek);
				a.curr_rank = Account.CURR_RANK = week.FindIndex(u => u.account_uid == Account.ACCOUNT_UID) + 1;
				a.snapshot = new ranking_snapshot { snapshot_date = DateTime.Today, end_time = end, ranking = week };
				a.friend_snapshot = new ranking_snapshot { snapshot_date = DateTime.Today, end_time = end, ranking = week };
				a.prev_snapshot = new ranking_snapshot { snapshot_date = end.AddDays(-7), end_time = end.AddDays(-7) };
				if (Account.PREV_RANK > 0)
					a.prev_snapshot.ranking.Add(new ranking_user { account_uid = Account.ACCOUNT_UID, nickname = Account.NICKNAME, rank = Account.PREV_RANK });
				return result.success;
			});
			On<request.get_ranking_reward, response.get_ranking_reward>((q, a) =>
			{
				// Last week's rank earns its rows of the reward table, once.
				if (Account.RANK_REWARD_FLAG == 0 || Account.PREV_RANK <= 0)
					return result.invalid_parameter;
				foreach (var row in GameDB.instance.GetRankingReward(Account.PREV_RANK))
					Give(row.RewardType, row.RewardValue, 0);
				Account.RANK_REWARD_FLAG = 0;
				a.rank = Account.PREV_RANK;
				a.poly = Account.POLY;
				return result.success;
			});

			On<request.star_dust_craft, response.star_dust_craft>((q, a) =>
			{
				// Broken star cards give star dust for each stack.
				a.starcard_info = owned.starcard_list.Find(c => c.STARCARD_UID == q.starcard_uid && c.DESTROY == 0);
				if (a.starcard_info == null || q.delta_stack_count <= 0 || a.starcard_info.STACK_COUNT < q.delta_stack_count)
					return result.invalid_parameter;
				a.starcard_info.STACK_COUNT -= q.delta_stack_count;
				a.starcard_info.DESTROY = (byte)(a.starcard_info.STACK_COUNT == 0 ? 1 : 0);
				a.delta_star_dust = q.delta_stack_count * GameDB.instance.FindConstance("Craft_Break_StarDust");
				Account.STAR_DUST += a.delta_star_dust;
				return result.success;
			});
			On<request.starcard_craft, response.starcard_craft>((q, a) =>
			{
				var db = GameDB.instance;
				if (db.FindStarCard(q.starcard_id) == null || q.delta_stack_count <= 0)
					return result.invalid_parameter;
				var spent = Craft(db.FindConstance("Craft_StarCard_StarDust") * q.delta_stack_count, db.FindConstance("Craft_StarCard_Gold") * q.delta_stack_count);
				if (spent != result.success)
					return spent;
				a.starcard_info = owned.AddStarCard(q.starcard_id, q.delta_stack_count);
				a.delta_stack_count = q.delta_stack_count;
				return result.success;
			});
			On<request.item_craft, response.item_craft>((q, a) =>
			{
				var db = GameDB.instance;
				var row = db.FindCharacterItem(q.craft_item_id);
				if (row == null)
					return result.invalid_parameter;
				var spent = Craft(db.FindConstance("Craft_Item_StarDust"), db.FindConstance("Craft_Item_Gold"));
				if (spent != result.success)
					return spent;
				a.item_info = new CHARACTER_ITEM { ITEM_UID = owned.NextUid(), ITEM_ID = row.GroupID, GRADE = (byte)row.Grade, CREATE_DATE = DateTime.Now };
				owned.item_list.Add(a.item_info);
				return result.success;
			});

			On<request.mail_receive, response.mail_receive>((q, a) =>
			{
				a.remove_mail_info = owned.mail_list.Find(m => m.MAIL_UID == q.mail_uid);
				if (a.remove_mail_info == null || Gacha(a.remove_mail_info))
					return result.invalid_parameter;
				var mail = a.remove_mail_info;
				owned.mail_list.Remove(mail);
				Give((GDE_RewardType)mail.ATTACH_TYPE, mail.ATTACH_VALUE_1, mail.ATTACH_VALUE_2);
				switch ((GDE_RewardType)mail.ATTACH_TYPE)
				{
				case GDE_RewardType.UID_CHARACTER:
					a.character_info = owned.character_list.Find(c => c.CHARACTER_ID == mail.ATTACH_VALUE_1);
					break;
				case GDE_RewardType.UID_DICE:
					a.dice_info = owned.dice_list.Find(d => d.DICE_ID == mail.ATTACH_VALUE_1);
					break;
				case GDE_RewardType.UID_STARCARD:
					a.starcard_info = owned.starcard_list.Find(c => c.STARCARD_ID == mail.ATTACH_VALUE_1 && c.DESTROY == 0);
					break;
				case GDE_RewardType.UID_EQUIP:
					a.item_info = owned.item_list.Last();
					break;
				case GDE_RewardType.UID_STARCARD_BACK:
					a.starcard_back_info = owned.starcard_back_list.Find(b => b.STARCARD_BACK_ID == mail.ATTACH_VALUE_1);
					break;
				}
				return result.success;
			});
			On<request.mail_gacha_receive, response.mail_gacha_receive>((q, a) =>
			{
				// A gacha mail opens the box its first value names.
				a.remove_mail_info = owned.mail_list.Find(m => m.MAIL_UID == q.mail_uid);
				if (a.remove_mail_info == null || !Gacha(a.remove_mail_info))
					return result.invalid_parameter;
				var opened = Open(a.remove_mail_info.ATTACH_VALUE_1, out a.delta_gold, out a.delta_starcard_list, out a.starcard_list);
				if (opened == result.success)
				{
					owned.mail_list.Remove(a.remove_mail_info);
					a.open_product_id = a.remove_mail_info.ATTACH_VALUE_1;
				}
				return opened;
			});

			On<request.mail_all_receive, response.mail_all_receive>((q, a) =>
			{
				// Every mail but the boxes, each given as mail_receive gives one; the account and the owned lists follow.
				a.remove_mail_info = owned.mail_list.Where(m => !s_boxes.Contains((GDE_RewardType)m.ATTACH_TYPE)).ToList();
				if (a.remove_mail_info.Count == 0)
					return result.failed_to_mail_all_receive_mail_count_0;
				foreach (var mail in a.remove_mail_info)
				{
					owned.mail_list.Remove(mail);
					Give((GDE_RewardType)mail.ATTACH_TYPE, mail.ATTACH_VALUE_1, mail.ATTACH_VALUE_2);
				}
				return result.success;
			});

			On<request.coupon_reward, response.header>((q, a) =>
			{
				// A coupon on issue sends its reward by mail, once an account.
				KeyValuePair<GDE_RewardType, int> reward;
				string key = (q.coupon_key ?? string.Empty).Trim().ToUpperInvariant();
				if (!s_coupons.TryGetValue(key, out reward) || !owned.used_coupons.Add(key))
					return result.invalid_parameter;
				Mail(reward.Key, reward.Value, 0, "Coupon " + key);
				return result.success;
			});

			On<request.mission_completion, response.mission_completion>((q, a) =>
			{
				a.mission_datas = new common.dto.mission.data { items = Missions(), stats = owned.mission_stats };
				return result.success;
			});
			On<request.mission_reveive_reward, response.mission_reveive_reward>((q, a) =>
			{
				var row = GameDB.instance.GetMissionByID(q.mission_id);
				a.mission_item = Missions().Find(m => m.mission_id == q.mission_id);
				if (row == null || a.mission_item == null || !a.mission_item.completed || a.mission_item.rewarded)
					return result.invalid_parameter;
				Give(row.ClearRewardType, row.ClearReward, 0);
				a.mission_item.rewarded = true;
				// A repeating mission starts over from what its stat holds beyond the count.
				if (row.RepeatType == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY)
				{
					Stat(row.StatEnum).stat_value -= row.Count;
					a.mission_item = new common.dto.mission.item { mission_id = row.ID, completed = false, rewarded = true };
				}
				else
					owned.mission_items.Find(m => m.mission_id == row.ID).rewarded = true;
				a.mission_stats = owned.mission_stats;
				return result.success;
			});
		}

		private static ranking_user Ranked(long uid, string nickname, long poly)
		{
			return new ranking_user { account_uid = uid, nickname = nickname, poly = poly, score = poly };
		}

		private static bool Gacha(MAIL mail)
		{
			var type = (GDE_RewardType)mail.ATTACH_TYPE;
			return type == GDE_RewardType.GACHA_LIMIT || type == GDE_RewardType.GACHA_SCOUT || type == GDE_RewardType.GACHA_JCOM || type == GDE_RewardType.GACHA_FRIEND || type == GDE_RewardType.GACHA_EVENT;
		}

		/// <summary>
		/// Crafting spends star dust, within what the best grade reached allows a week, and gold.
		/// </summary>
		private result Craft(int dust, int gold)
		{
			if (Account.LAST_USE_STAR_DUST_DATE < DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek))
				Account.WEEKLY_USE_STAR_DUST = 0;
			var grade = GameDB.instance.FindUserGrade(Account.BEST_USER_GRADE_ID);
			if (grade == null || Account.WEEKLY_USE_STAR_DUST + dust > grade.CraftStardustUseLimit || Account.STAR_DUST < dust)
				return result.invalid_parameter;
			var paid = Pay(GDE_PriceType.GOLD, gold, GDE_PriceType.GOLD, result.failed_to_buy_product_not_enough_gold, result.failed_to_buy_product_not_enough_gold, result.failed_to_buy_product_not_enough_gold);
			if (paid != result.success)
				return paid;
			Account.STAR_DUST -= dust;
			Account.WEEKLY_USE_STAR_DUST += dust;
			Account.LAST_USE_STAR_DUST_DATE = DateTime.Now;
			return result.success;
		}

		/// <summary>
		/// The first login of a day counts a day of attendance (seven, then again) and gives its reward.
		/// </summary>
		private void Attend(DateTime last)
		{
			var attendance = owned.attendance_info;
			attendance.REWARD_FLAG = 0;
			if (last.Date >= DateTime.Today)
				return;
			attendance.ATTENDANCE_COUNT = (byte)(attendance.ATTENDANCE_COUNT % GameDB.instance.DB_Attendance.DataList.Count + 1);
			var row = GameDB.instance.FindAttendance(attendance.ATTENDANCE_COUNT);
			if (row != null)
				Give(row.RewardType, row.RewardCount, 0);
			attendance.REWARD_FLAG = 1;
		}

		/// <summary>
		/// The missions whose stat has reached their count (and whose required mission was rewarded),
		/// each once; the collector stat is the number of star cards owned.
		/// </summary>
		private List<common.dto.mission.item> Missions()
		{
			Stat(GDE_Mission_Stat.STAT_COLLECTOR).stat_value = owned.starcard_list.Count(c => c.DESTROY == 0);
			var done = new List<common.dto.mission.item>();
			foreach (var row in GameDB.instance.DB_Mission.DataList.Values)
			{
				var state = owned.mission_items.Find(m => m.mission_id == row.ID);
				bool open = row.Appear_ReqMissionID == 0 || owned.mission_items.Exists(m => m.mission_id == row.Appear_ReqMissionID && m.rewarded);
				if (state.rewarded || (open && Stat(row.StatEnum).stat_value >= row.Count))
					done.Add(new common.dto.mission.item { mission_id = row.ID, completed = true, rewarded = state.rewarded });
			}
			return done;
		}

		private common.dto.mission.stat Stat(GDE_Mission_Stat stat)
		{
			var found = owned.mission_stats.Find(s => s.stat_enum == stat);
			if (found == null)
				owned.mission_stats.Add(found = new common.dto.mission.stat { stat_enum = stat });
			return found;
		}

		/// <summary>
		/// A reward of the game data's kinds: currencies to the wallet, owned things to their lists
		/// (a character, dice or card back already owned is not given twice).
		/// </summary>
		private void Give(GDE_RewardType type, int value_1, int value_2)
		{
			switch (type)
			{
			case GDE_RewardType.GOLD:
				Account.GOLD += value_1;
				break;
			case GDE_RewardType.DIA:
				Account.FREE_DIA += value_1;
				break;
			case GDE_RewardType.POLY:
				Account.POLY += value_1;
				break;
			case GDE_RewardType.UID_STARCARD:
				owned.AddStarCard(value_1, Math.Max(1, value_2));
				break;
			case GDE_RewardType.UID_CHARACTER:
				if (!owned.character_list.Exists(c => c.CHARACTER_ID == value_1))
					owned.character_list.Add(new CHARACTER { CHARACTER_UID = owned.NextUid(), CHARACTER_ID = value_1 });
				break;
			case GDE_RewardType.UID_DICE:
				if (!owned.dice_list.Exists(d => d.DICE_ID == value_1))
					owned.dice_list.Add(new DICE { DICE_UID = owned.NextUid(), DICE_ID = value_1, LEV = 1 });
				break;
			case GDE_RewardType.UID_STARCARD_BACK:
				if (!owned.starcard_back_list.Exists(b => b.STARCARD_BACK_ID == value_1))
					owned.starcard_back_list.Add(new STARCARD_BACK { STARCARD_BACK_UID = owned.NextUid(), STARCARD_BACK_ID = value_1 });
				break;
			case GDE_RewardType.UID_EQUIP:
				owned.item_list.Add(new CHARACTER_ITEM { ITEM_UID = owned.NextUid(), ITEM_ID = value_1, GRADE = (byte)Math.Max(1, value_2) });
				break;
			}
		}

		// The shop row of the gold a watched ad gives (the client shows its icon).
		private const int ADS_GOLD_PRODUCT = 60001;
		// The item upgrade window's material slots.
		private const int ITEM_UPGRADE_MATERIALS = 3;
		private readonly HashSet<long> m_transactions = new HashSet<long>();
		// The mails a take-all leaves: the boxes, opened one by one.
		private static readonly GDE_RewardType[] s_boxes = { GDE_RewardType.UID_BOX, GDE_RewardType.UID_BOXSET, GDE_RewardType.UID_LUCKYBOX, GDE_RewardType.UID_LUCKYBOXSET, GDE_RewardType.UID_SELECTBOX, GDE_RewardType.UID_SELECTBOXSET };
		// The coupons on issue and what each gives.
		private static readonly Dictionary<string, KeyValuePair<GDE_RewardType, int>> s_coupons = new Dictionary<string, KeyValuePair<GDE_RewardType, int>>
		{
			{ "WELCOME", new KeyValuePair<GDE_RewardType, int>(GDE_RewardType.GOLD, 1000) },
		};

		private ACCOUNT_BUY_PRODUCT Counted(int product_id, int count)
		{
			var bought = owned.account_buy_product_list.Find(p => p.PRODUCT_ID == product_id);
			if (bought == null)
			{
				bought = new ACCOUNT_BUY_PRODUCT { PRODUCT_ID = product_id, FIRST_BUY_DATE = DateTime.Now };
				owned.account_buy_product_list.Add(bought);
			}
			bought.BUY_COUNT += count;
			return bought;
		}

		/// <summary>
		/// Random star cards cost more with each one bought since the list's reset; other goods cost
		/// their price each.
		/// </summary>
		private static long PriceOf(GDS_Shop row, int before, int count)
		{
			if (row.SubCategoryType != GDE_ShopSubCategoryType.STAR)
				return (long)row.Price * count;
			var card = GameDB.instance.FindStarCard(row.GoodsValue);
			long each = card != null && card.CardType == GDE_StarCardType.RCARD ? GameDB.instance.FindConstance("RandomCardShop_Rcard_Price") : row.Price;
			return Enumerable.Range(before + 1, count).Sum(n => n * each);
		}

		// How many of a random star card the list sells until its reset.
		private static int StarLimit(GDS_Shop row)
		{
			var card = GameDB.instance.FindStarCard(row.GoodsValue);
			return GameDB.instance.FindConstance(card != null && card.CardType == GDE_StarCardType.RCARD ? "RandomCardShop_Rcard_Count" : "RandomCardShop_Limit");
		}

		/// <summary>
		/// Opens a gacha box: one draw from its random list by weight, gold within the box's range
		/// or a star card (not a tutorial one) with the box's stack.
		/// </summary>
		private result Open(int gacha_id, out long delta_gold, out List<KeyValuePair<int, int>> delta_cards, out List<STARCARD> cards)
		{
			delta_gold = 0;
			delta_cards = new List<KeyValuePair<int, int>>();
			cards = new List<STARCARD>();
			var box = GameDB.instance.FindGachaInfo(gacha_id);
			var draws = box == null ? new List<GDS_GachaRandomList>() : GameDB.instance.FindGachaRandomList(box.RandomListID);
			if (draws.Count == 0)
				return result.invalid_parameter;
			int roll = m_random.Next(draws.Sum(d => d.Prob));
			var draw = draws.First(d => (roll -= d.Prob) < 0);
			if (draw.GoodsType == GDE_GoodsType.STARCARD)
			{
				var pool = GameDB.instance.DB_StarCard.DataList.Values.Where(c => !c.Tutorial).ToList();
				var card = pool[m_random.Next(pool.Count)];
				int stack = Math.Max(1, box.StarCard_Stack);
				cards.Add(owned.AddStarCard(card.ID, stack));
				delta_cards.Add(new KeyValuePair<int, int>(card.ID, stack));
			}
			else
			{
				delta_gold = m_random.Next(box.Gold_Min, box.Gold_Max + 1);
				Account.GOLD += delta_gold;
			}
			return result.success;
		}

		private MAIL Mail(GDE_RewardType type, int value_1, int value_2, string subject)
		{
			var mail = new MAIL { MAIL_UID = owned.NextUid(), FROM_NICKNAME = "GM", SUBJECT = subject, ATTACH_TYPE = (byte)type, ATTACH_VALUE_1 = value_1, ATTACH_VALUE_2 = value_2, CREATE_DATE = DateTime.Now, EXPIRE_TIME = 7 * 24 * 3600 };
			owned.mail_list.Add(mail);
			return mail;
		}
	}
}
