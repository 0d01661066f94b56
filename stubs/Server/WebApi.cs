// Stands in for the game's web API server: answers each request path with its response type (JSON over HTTP on 127.0.0.1) for an account kept in memory for each signed-in member.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using common;
using common.dto.web;
using common.module;
using common.net.msg;
using common.net.msg.web;
using GDS_ClientDefine;
using Newtonsoft.Json;
using request = common.net.msg.web.request;
using response = common.net.msg.web.response;

namespace StandIn.Server
{
	public partial class WebApi : IDisposable
	{
		// The port of the web address WebHandler.2.cs names.
		public const int PORT = 10424;

		private readonly HttpListener m_listener = new HttpListener();
		private readonly manager m_messages = new manager();
		private readonly Dictionary<Type, Func<request.header, response.header, result>> m_handlers = new Dictionary<Type, Func<request.header, response.header, result>>();
		private readonly name_inspector m_names;
		// The session of the request being answered, and its member; a session is one member's until he signs in again.
		private string m_session = string.Empty;
		private long m_member;
		private readonly Dictionary<string, long> m_sessions = new Dictionary<string, long>();
		private readonly Dictionary<long, Owned> m_members = new Dictionary<long, Owned>();

		/// <summary>
		/// The account of the member whose request was answered last; the one set up before any sign-in is the first
		/// member's.
		/// </summary>
		public Owned owned { get; private set; }

		public static WebApi Start(int port)
		{
			var api = new WebApi();
			api.m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			api.m_listener.Start();
			Task.Run(() => Serve(api.m_listener, "web api", api.Answer));
			Console.WriteLine("web api: http://127.0.0.1:{0}/", port);
			return api;
		}

		private WebApi()
		{
			if (!GameDB.instance.initialized)
				GameDB.instance.initialize(new DataFile());
			m_messages.initialize(typeof(WebApi).Assembly);
			owned = Owned.Fresh();

			var curse = new curse_filter_impl();
			curse.load_from_content(string.Empty);
			var words = new name_filter_impl();
			words.load_from_contets(string.Empty, string.Empty, string.Empty);
			m_names = new name_inspector(curse, words);

			Handlers();
			Lobby();
		}

		public void Dispose()
		{
			m_listener.Close();
		}

		// The HTTP parts' loop: one request at a time, until the listener closes; a failed answer is a 500.
		public static async Task Serve(HttpListener listener, string name, Action<HttpListenerContext> answer)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}

				try
				{
					answer(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("{0}: {1}", name, e);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		// One request at a time: the loop awaits each answer, so the account needs no lock.
		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimStart('/');
			Type type = m_messages.find_request_type(path);
			if (type == null)
			{
				context.Response.StatusCode = 404;
				return;
			}

			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			var req = (request.header)JsonConvert.DeserializeObject(body, type);
			var resp = (response.header)Activator.CreateInstance(m_messages.find_response_type(path));
			lock (m_sessions)
			{
				m_session = SessionOf(context.Request);
				if (m_sessions.TryGetValue(m_session, out m_member))
					owned = m_members[m_member];
				else
					m_session = string.Empty;
			}
			string session = m_session;

			var access = type.GetCustomAttribute<accessAttribute>();
			if (access != null && access.level > permitted.anybody && m_session == string.Empty)
			{
				resp.result_code = result.invalid_session_id;
			}
			else
			{
				Func<request.header, response.header, result> handler;
				resp.result_code = m_handlers.TryGetValue(type, out handler) ? handler(req, resp) : result.success;
				if (resp.result_code == result.success)
					owned.Fill(resp);
			}

			if (session != m_session)
			{
				lock (m_sessions)
				{
					foreach (string other in m_sessions.Where(p => p.Value == m_member).Select(p => p.Key).ToList())
						m_sessions.Remove(other);
					if (m_session != string.Empty)
						m_sessions[m_session] = m_member;
				}
				context.Response.AppendHeader("Set-Cookie", m_session == string.Empty
					? "session=; Path=/; Expires=Thu, 01 Jan 1970 00:00:00 GMT"
					: "session=session_id=" + m_session + "; Path=/");
			}

			byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(resp));
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = json.Length;
			context.Response.OutputStream.Write(json, 0, json.Length);
		}

		// The session cookie holds '&'-separated pairs; the client reads session_id from it.
		private static string SessionOf(HttpListenerRequest request)
		{
			string cookies = request.Headers["Cookie"] ?? string.Empty;
			foreach (string cookie in cookies.Split(';').Select(c => c.Trim()).Where(c => c.StartsWith("session=")))
				foreach (string pair in cookie.Substring("session=".Length).Split('&'))
					if (pair.StartsWith("session_id="))
						return pair.Substring("session_id=".Length);
			return string.Empty;
		}

		private void On<TReq, TResp>(Func<TReq, TResp, result> handler) where TReq : request.header where TResp : response.header
		{
			m_handlers[typeof(TReq)] = (req, resp) => handler((TReq)req, (TResp)resp);
		}

		private ACCOUNT Account { get { return owned.account_info; } }

		private void Handlers()
		{
			On<request.account_login, response.account_login>((q, a) => Login(q, q.member_no, q.mcc, a));
			// The dev login names no member: it signs in as member 0.
			On<request.account_login_dev, response.account_login_dev>((q, a) => Login(q, 0, q.mcc, a));
			On<request.account_relogin, response.account_relogin>((q, a) => { m_session = Guid.NewGuid().ToString("N"); return result.success; });
			On<request.account_logout, response.header>((q, a) => { m_session = string.Empty; return result.success; });
			On<request.account_nickname_update, response.account_nickname_update>(Nickname);
			On<request.withdrawal, response.withdrawal>((q, a) =>
			{
				if (DateTime.Now < owned.next_withdrawal_date)
					return result.invalid_parameter;
				lock (m_sessions)
					owned = m_members[m_member] = Owned.Fresh(Account.ACCOUNT_UID);
				return result.success;
			});

			On<request.use_character, response.use_character>((q, a) =>
			{
				var next = owned.character_list.Find(c => c.CHARACTER_UID == q.curr_char.CHARACTER_UID);
				if (next == null)
					return result.failed_to_use_character_invalid_character;
				if (next.ISUSE_CHARACTER == 1)
					return result.failed_to_use_character_equal_curr_prev;
				owned.character_list.ForEach(c => c.ISUSE_CHARACTER = 0);
				next.ISUSE_CHARACTER = 1;
				Account.USE_CHARACTER_ID = next.CHARACTER_ID;
				return result.success;
			});
			On<request.buy_character, response.buy_character>((q, a) =>
			{
				var row = GameDB.instance.FindCharacter(q.character_id);
				if (row == null || owned.character_list.Exists(c => c.CHARACTER_ID == q.character_id))
					return result.invalid_parameter;
				var paid = Pay(row.PriceType, row.Price, q.price_type, result.failed_to_buy_character_not_enough_gold, result.failed_to_buy_character_not_enough_dia, result.failed_to_buy_character_not_enough_poly);
				if (paid != result.success)
					return paid;
				a.character_info = new CHARACTER { CHARACTER_UID = owned.NextUid(), CHARACTER_ID = row.ID };
				owned.character_list.Add(a.character_info);
				return result.success;
			});
			On<request.buy_voice, response.buy_voice>((q, a) =>
			{
				var row = GameDB.instance.FindCharacter(q.character_id);
				a.character_info = owned.character_list.Find(c => c.CHARACTER_ID == q.character_id);
				if (row == null || a.character_info == null || a.character_info.BUYING_VOICE == 1)
					return result.invalid_parameter;
				var paid = Pay(row.VoicePriceType, row.VoicePrice, q.price_type, result.failed_to_buy_character_not_enough_gold, result.failed_to_buy_character_not_enough_dia, result.failed_to_buy_character_not_enough_poly);
				if (paid == result.success)
					a.character_info.BUYING_VOICE = 1;
				return paid;
			});

			On<request.use_dice, response.use_dice>((q, a) =>
			{
				var next = owned.dice_list.Find(d => d.DICE_UID == q.curr_dice.DICE_UID);
				if (next == null)
					return result.failed_to_use_dice_invalid_curr_dice;
				if (next.ISUSE_DICE == 1)
					return result.failed_to_use_dice_equal_curr_prev;
				owned.dice_list.ForEach(d => d.ISUSE_DICE = 0);
				next.ISUSE_DICE = 1;
				return result.success;
			});
			On<request.dice_buy, response.dice_buy>((q, a) =>
			{
				var row = GameDB.instance.FindDice(q.dice_id);
				if (row == null)
					return result.failed_to_buy_dice_invaild_dice_id;
				if (owned.dice_list.Exists(d => d.DICE_ID == q.dice_id))
					return result.failed_to_buy_dice_aleady_buy_dice;
				var paid = Pay(row.PriceType, row.Price, q.price_type, result.failed_to_buy_dice_not_enough_gold, result.failed_to_buy_dice_not_enough_dia, result.failed_to_buy_dice_not_enough_poly);
				if (paid != result.success)
					return paid;
				a.dice_info = new DICE { DICE_UID = owned.NextUid(), DICE_ID = row.ID, LEV = 1 };
				owned.dice_list.Add(a.dice_info);
				return result.success;
			});
			On<request.dice_upgrade, response.dice_upgrade>((q, a) =>
			{
				a.dice_info = owned.dice_list.Find(d => d.DICE_UID == q.dice_uid);
				var row = a.dice_info == null ? null : GameDB.instance.FindDice(a.dice_info.DICE_ID);
				if (row == null)
					return result.failed_to_dice_upgrade_invalid_dice;
				if (a.dice_info.LEV >= row.UpgradeMax)
					return result.failed_to_dice_upgrade_max_lev;
				var price = GameDB.instance.FindDiceUpgradePrice(row.UpgradePrice, a.dice_info.LEV);
				var paid = Pay(GDE_PriceType.GOLD, price == null ? 0 : price.UpgradePrice, GDE_PriceType.GOLD, result.failed_to_dice_upgrade_not_enough_gold, result.failed_to_dice_upgrade_not_enough_gold, result.failed_to_dice_upgrade_not_enough_gold);
				if (paid == result.success)
					a.dice_info.LEV++;
				return paid;
			});

			On<request.buy_office, response.buy_office>((q, a) =>
			{
				var row = GameDB.instance.FindOffice(q.office_id);
				if (row == null || owned.office_list.Exists(o => o.OFFICE_ID == q.office_id))
					return result.invalid_parameter;
				var paid = Pay(row.PriceType, row.Price, row.PriceType, result.failed_to_buy_office_not_enough_gold, result.failed_to_buy_office_not_enough_dia, result.failed_to_buy_office_not_enough_dia);
				if (paid != result.success)
					return paid;
				a.office_info = new OFFICE { OFFICE_ID = row.ID };
				owned.office_list.Add(a.office_info);
				return result.success;
			});
			On<request.office_slot_update, response.office_slot_update>((q, a) =>
			{
				var office = owned.office_list.Find(o => o.OFFICE_ID == q.office_id);
				if (office == null)
					return result.invalid_parameter;
				owned.office_list.ForEach(o => o.ISUSE_OFFICE = (byte)(o == office ? 1 : 0));
				var before = office.get_office_slot_list();
				office.OFFICE_SLOT_1 = q.slot_1_character_id;
				office.OFFICE_SLOT_2 = q.slot_2_character_id;
				office.OFFICE_SLOT_3 = q.slot_3_character_id;
				office.OFFICE_SLOT_4 = q.slot_4_character_id;
				office.OFFICE_SLOT_5 = q.slot_5_character_id;
				var after = office.get_office_slot_list();
				a.renew_slot = Enumerable.Range(0, after.Count).ToDictionary(i => i + 1, i => before[i] != after[i]);
				return result.success;
			});

			On<request.starcard_deck_slot_update, response.starcard_deck_slot_update>((q, a) =>
			{
				var deck = owned.deck_list.Find(d => d.DECK_NUM == q.m_deck_num);
				var slot = deck == null ? null : typeof(DECK).GetProperty("DECK_SLOT_" + q.m_deck_slot_num);
				if (slot == null)
					return result.failed_to_starcard_deck_slot_update;
				if (q.m_starcard_uid != 0 && !owned.starcard_list.Exists(c => c.STARCARD_UID == q.m_starcard_uid && c.DESTROY == 0))
					return result.failed_to_starcard_deck_slot_update_invalid_starcard_uid;
				// A card moved within the deck leaves its old slot to the card it replaces.
				var old = (long)slot.GetValue(deck);
				foreach (var other in typeof(DECK).GetProperties().Where(p => p.Name.StartsWith("DECK_SLOT_") && p != slot))
					if (q.m_starcard_uid != 0 && (long)other.GetValue(deck) == q.m_starcard_uid)
						other.SetValue(deck, old);
				slot.SetValue(deck, q.m_starcard_uid);
				return result.success;
			});
			On<request.deck_buff_update, response.deck_buff_update>((q, a) =>
			{
				a.deck_info = owned.deck_list.Find(d => d.DECK_NUM == q.deck_num);
				if (a.deck_info == null)
					return result.invalid_parameter;
				// A chosen set effect the deck's cards no longer meet is dropped.
				a.deck_info.BUFF_ID_1 = Meets(a.deck_info, q.buff_id_1) ? q.buff_id_1 : 0;
				a.deck_info.BUFF_ID_2 = Meets(a.deck_info, q.buff_id_2) ? q.buff_id_2 : 0;
				return result.success;
			});
			On<request.use_starcard_back, response.use_starcard_back>((q, a) =>
			{
				var next = owned.starcard_back_list.Find(b => b.STARCARD_BACK_UID == q.use_back_uid);
				if (next == null)
					return result.invalid_parameter;
				owned.starcard_back_list.ForEach(b => b.ISUSE_STARCARD_BACK = 0);
				next.ISUSE_STARCARD_BACK = 1;
				return result.success;
			});
			On<request.buy_starcard_back, response.buy_starcard_back>((q, a) =>
			{
				var row = GameDB.instance.FindStarCardBack(q.starcard_back_id);
				if (row == null || owned.starcard_back_list.Exists(b => b.STARCARD_BACK_ID == q.starcard_back_id))
					return result.invalid_parameter;
				var paid = Pay(row.PriceType, row.Price, q.price_type, result.failed_to_buy_product_not_enough_gold, result.failed_to_buy_product_not_enough_dia, result.failed_to_buy_product_not_enough_dia);
				if (paid != result.success)
					return paid;
				a.starcard_back_info = new STARCARD_BACK { STARCARD_BACK_UID = owned.NextUid(), STARCARD_BACK_ID = row.ID };
				owned.starcard_back_list.Add(a.starcard_back_info);
				return result.success;
			});

			On<request.item_equip, response.item_equip>((q, a) =>
			{
				a.item_info = owned.item_list.Find(i => i.ITEM_UID == q.item_uid);
				if (a.item_info == null)
					return result.failed_to_item_equip_invalid_item_uid;
				if (!owned.character_list.Exists(c => c.CHARACTER_UID == q.character_uid))
					return result.failed_to_item_equip_invalid_character_uid;
				if (owned.item_list.Exists(i => i.EQUIP_CHARACTER_UID == q.character_uid && i.EQUIP_SLOT_ID == q.equip_slot_id))
					return result.failed_to_item_equip_invalid_equip_slot_id;
				a.item_info.EQUIP_CHARACTER_UID = q.character_uid;
				a.item_info.EQUIP_SLOT_ID = q.equip_slot_id;
				return result.success;
			});
			On<request.item_unequip, response.item_unequip>((q, a) =>
			{
				a.item_info = owned.item_list.Find(i => i.ITEM_UID == q.item_uid);
				if (a.item_info == null || a.item_info.EQUIP_CHARACTER_UID != q.character_uid)
					return result.failed_to_item_unequip_invalid_item_uid;
				// Taking off an item of grade S or more costs its unlock price.
				var row = a.item_info.GRADE < (byte)GDE_ItemGrade.S ? null : GameDB.instance.FindItem(a.item_info.ITEM_ID, (GDE_ItemGrade)a.item_info.GRADE);
				var paid = Pay(GDE_PriceType.GOLD, row == null ? 0 : row.UnlockCost, GDE_PriceType.GOLD, result.failed_to_item_unequip_not_enough_gold, result.failed_to_item_unequip_not_enough_gold, result.failed_to_item_unequip_not_enough_gold);
				if (paid != result.success)
					return paid;
				a.item_info.EQUIP_CHARACTER_UID = 0;
				a.item_info.EQUIP_SLOT_ID = 0;
				return result.success;
			});
			On<request.item_sell, response.item_sell>((q, a) =>
			{
				var item = owned.item_list.Find(i => i.ITEM_UID == q.item_uid && i.EQUIP_CHARACTER_UID == 0);
				var row = item == null ? null : GameDB.instance.FindItem(item.ITEM_ID, (GDE_ItemGrade)item.GRADE);
				if (row == null)
					return result.failed_to_item_sell_invalid_item_uid;
				Account.GOLD += row.SellPrice;
				owned.item_list.Remove(item);
				a.remove_item_uid = item.ITEM_UID;
				return result.success;
			});

			On<request.buy_gold, response.buy_gold>((q, a) => Buy(q.product_id, 1, GDE_ShopSubCategoryType.GOLD, row => Account.GOLD += (row.GoodsValue + row.GoodsBonusValue), out a.account_buy_product_info));
			On<request.buy_dia, response.buy_dia>((q, a) => Buy(q.product_id, 1, GDE_ShopSubCategoryType.DIA, row => Account.FREE_DIA += row.GoodsValue + row.GoodsBonusValue, out a.account_buy_product_info));
			On<request.buy_random_starcard, response.buy_random_starcard>((q, a) =>
			{
				int count = Math.Max(1, q.buy_count);
				var bought = Buy(q.product_id, count, GDE_ShopSubCategoryType.STAR, row => a.starcard_info = owned.AddStarCard(row.GoodsValue, count), out a.account_buy_product_info);
				a.delta_stack_count = count;
				return bought;
			});
			On<request.starcard_upgrade, response.starcard_upgrade>((q, a) =>
			{
				a.starcard_info = owned.starcard_list.Find(c => c.STARCARD_UID == q.starcard_uid && c.DESTROY == 0);
				var card = a.starcard_info == null ? null : GameDB.instance.FindStarCard(a.starcard_info.STARCARD_ID);
				if (card == null)
					return result.failed_to_starcard_upgrade_not_exists_starcard_uid;
				var step = GameDB.instance.FindStarCardUpgrade(card.UpgradeID, (GDE_StarCardGrade)a.starcard_info.GRADE);
				if (step == null)
					return result.failed_to_starcard_upgrade_max_grade;
				if (a.starcard_info.STACK_COUNT < step.UpgradeStack)
					return result.failed_to_starcard_upgrade_not_enough_stack_count;
				var paid = Pay(GDE_PriceType.GOLD, step.UpgradeGold, GDE_PriceType.GOLD, result.failed_to_starcard_upgrade_not_enough_gold, result.failed_to_starcard_upgrade_not_enough_gold, result.failed_to_starcard_upgrade_not_enough_gold);
				if (paid != result.success)
					return paid;
				a.starcard_info.STACK_COUNT -= step.UpgradeStack;
				a.starcard_info.GRADE++;
				return result.success;
			});
			On<request.collection_reward, response.collection_reward>((q, a) =>
			{
				var waiting = owned.starcard_list.check_collection_reward_list(owned.collection_reward_list).Find(p => p.Key == q.m_collection_id);
				var reward = GameDB.instance.FindCollection(q.m_collection_id);
				if (reward == null || !waiting.Value)
					return owned.collection_reward_list.Exists(r => r.COLLECTION_ID == q.m_collection_id) ? result.failed_to_collection_reward_have_received : result.failed_to_collection_reward_not_match_cards;
				if (reward.RewardType == GDE_RewardType.GOLD)
					Account.GOLD += reward.RewardValue;
				else if (reward.RewardType == GDE_RewardType.DIA)
					Account.FREE_DIA += reward.RewardValue;
				// The reply always carries the item and card back parts; the client skips them while their uid is 0.
				a.item_info = new CHARACTER_ITEM();
				a.starcard_back_info = new STARCARD_BACK();
				a.collection_reward_info = new COLLECTION_REWARD { COLLECTION_ID = q.m_collection_id };
				owned.collection_reward_list.Add(a.collection_reward_info);
				return result.success;
			});

			On<request.exchange_wallet, response.exchange_wallet>((q, a) =>
			{
				// DiaExchangeGold is the gold one dia buys; a part of a dia costs a whole one.
				long rate = Math.Max(1, GameDB.instance.FindConstance("DiaExchangeGold"));
				if (q.delta_gold <= 0)
					return result.invalid_parameter;
				var paid = Pay(GDE_PriceType.DIA, (q.delta_gold + rate - 1) / rate, GDE_PriceType.DIA, result.falied_to_update_dia_not_enough, result.falied_to_update_dia_not_enough, result.falied_to_update_dia_not_enough);
				if (paid == result.success)
					Account.GOLD += q.delta_gold;
				return paid;
			});
			// A chapter's game played to its end: the request names none, so the first one unfinished is marked.
			On<request.tutorial_update, response.header>((q, a) =>
			{
				int index = owned.tutorial_chapter_list.FindIndex(c => !c.Value);
				if (index >= 0)
					owned.tutorial_chapter_list[index] = new KeyValuePair<int, bool>(owned.tutorial_chapter_list[index].Key, true);
				return result.success;
			});
			On<request.tutorial_reward, response.tutorial_reward>((q, a) =>
			{
				int index = owned.tutorial_chapter_rewarded_list.FindIndex(c => c.Key == q.chapter_id);
				if (index < 0 || owned.tutorial_chapter_rewarded_list[index].Value || !owned.tutorial_chapter_list.Contains(new KeyValuePair<int, bool>(q.chapter_id, true)))
					return result.invalid_parameter;
				if (q.chapter_id == 1)
					Account.GOLD += GameDB.instance.FindConstance("Tutorial_Reward_Stage_1_Gold");
				else if (q.chapter_id == 2)
					Account.FREE_DIA += GameDB.instance.FindConstance("Tutorial_Reward_Stage_2_Dia");
				else if (GameDB.instance.FindStarCard(q.starcard_id) != null)
					a.starcard_info = owned.AddStarCard(q.starcard_id);
				else
					return result.invalid_parameter;
				owned.tutorial_chapter_rewarded_list[index] = new KeyValuePair<int, bool>(q.chapter_id, true);
				return result.success;
			});
		}

		private result Login(request.header q, long member, short mcc, response.account_login a)
		{
			lock (m_sessions)
			{
				if (!m_members.ContainsKey(member))
					m_members[member] = m_members.Count == 0 ? owned : Owned.Fresh(m_members.Count + 1);
				owned = m_members[m_member = member];
			}
			m_session = Guid.NewGuid().ToString("N");
			Account.DEVICE_ID = q.device_uid;
			Account.MCC = mcc;
			Attend(Account.LAST_LOGIN_DATE);
			Account.LAST_LOGIN_DATE = DateTime.Now;
			a.ranking_reward = Account.RANK_REWARD_FLAG != 0;
			return result.success;
		}

		private result Nickname(request.account_nickname_update q, response.account_nickname_update a)
		{
			var checked_name = m_names.check(q.nickname);
			if (checked_name != result.success)
				return checked_name;
			Account.NICKNAME = q.nickname;
			a.nickname = q.nickname;
			return result.success;
		}

		/// <summary>
		/// A store purchase: the product must be of the store page the call names, within its
		/// account limit; the price is paid per piece and the purchase counted.
		/// </summary>
		private result Buy(int product_id, int count, GDE_ShopSubCategoryType page, Action<GDS_Shop> give, out ACCOUNT_BUY_PRODUCT bought)
		{
			bought = owned.account_buy_product_list.Find(p => p.PRODUCT_ID == product_id);
			var row = GameDB.instance.FindShop(product_id);
			int before = bought == null ? 0 : bought.BUY_COUNT;
			if (row == null || row.Disable || row.SubCategoryType != page)
				return result.failed_to_buy_product_invalid_product_id;
			if (row.AccountLimit > 0 && before + count > row.AccountLimit)
				return result.failed_to_buy_product_invalid_product_id;
			if (page == GDE_ShopSubCategoryType.STAR && before + count > StarLimit(row))
				return result.failed_to_buy_product_invalid_product_id;
			var paid = Pay(row.PriceType, PriceOf(row, before, count), row.PriceType, result.failed_to_buy_product_not_enough_gold, result.failed_to_buy_product_not_enough_dia, result.failed_to_buy_product_not_enough_gold);
			if (paid != result.success)
				return paid;
			if (bought == null)
			{
				bought = new ACCOUNT_BUY_PRODUCT { PRODUCT_ID = product_id, FIRST_BUY_DATE = DateTime.Now };
				owned.account_buy_product_list.Add(bought);
			}
			bought.BUY_COUNT += count;
			give(row);
			return result.success;
		}

		private bool Meets(DECK deck, int buff_id)
		{
			var one = new DECK { DECK_NUM = deck.DECK_NUM, BUFF_ID_1 = buff_id };
			foreach (var slot in typeof(DECK).GetProperties().Where(p => p.Name.StartsWith("DECK_SLOT_")))
				slot.SetValue(one, slot.GetValue(deck));
			return one.check_set_buff(owned.starcard_list);
		}

		/// <summary>
		/// Takes a price from the wallet. A dual price offers two currencies, the buyer names which;
		/// dia is spent free first, then paid.
		/// </summary>
		private result Pay(GDE_PriceType type, long price, GDE_PriceType chosen, result no_gold, result no_dia, result no_poly)
		{
			if (type == GDE_PriceType.DUAL)
			{
				var dual = (GameDB.instance.FindDualPriceList((int)price) ?? new List<GDS_DualPrice>()).Find(p => p.PriceType == chosen);
				if (dual == null)
					return result.invalid_parameter;
				type = dual.PriceType;
				price = dual.Price;
			}

			switch (type)
			{
			case GDE_PriceType.GOLD:
				if (Account.GOLD < price)
					return no_gold;
				Account.GOLD -= price;
				return result.success;
			case GDE_PriceType.DIA:
				if (Account.FREE_DIA + Account.CASH_DIA < price)
					return no_dia;
				int free = (int)Math.Min(price, Account.FREE_DIA);
				Account.FREE_DIA -= free;
				Account.CASH_DIA -= (int)price - free;
				return result.success;
			case GDE_PriceType.POLY:
				if (Account.POLY < price)
					return no_poly;
				Account.POLY -= price;
				return result.success;
			case GDE_PriceType.NONE:
				return price == 0 ? result.success : result.invalid_parameter;
			default:
				// Real money goes through the store, never through a web call.
				return result.failed_to_buy_product_real_cash;
			}
		}

		private class DataFile : igamedb_loader
		{
			public string load()
			{
				return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "GameDB", "gamedb.json"));
			}
		}
	}

	/// <summary>
	/// An account and what it owns. Members are named as the responses name them, so an
	/// answer takes every part of the account it carries.
	/// </summary>
	public class Owned
	{
		public ACCOUNT account_info;
		public ACCOUNT_ATTENDANCE attendance_info = new ACCOUNT_ATTENDANCE();
		public ACCOUNT_SHOP account_shop_info;
		public List<CHARACTER> character_list = new List<CHARACTER>();
		public List<DICE> dice_list = new List<DICE>();
		public List<CHARACTER_ITEM> item_list = new List<CHARACTER_ITEM>();
		public List<OFFICE> office_list = new List<OFFICE>();
		public List<STARCARD> starcard_list = new List<STARCARD>();
		public List<DECK> deck_list = new List<DECK> { new DECK { DECK_NUM = 1 } };
		public List<STARCARD_BACK> starcard_back_list = new List<STARCARD_BACK>();
		public List<COLLECTION_REWARD> collection_reward_list = new List<COLLECTION_REWARD>();
		public List<MAIL> mail_list = new List<MAIL>();
		public List<common.dto.mission.item> mission_items;
		public List<common.dto.mission.stat> mission_stats = new List<common.dto.mission.stat>();
		public List<KeyValuePair<int, bool>> tutorial_chapter_list = Chapters();
		public List<KeyValuePair<int, bool>> tutorial_chapter_rewarded_list = Chapters();
		public List<ACCOUNT_BUY_PRODUCT> account_buy_product_list = new List<ACCOUNT_BUY_PRODUCT>();
		public List<GDS_Shop> shop_list;
		public List<FRIEND> friend_list = new List<FRIEND>();
		public List<FRIEND> response_list = new List<FRIEND>();
		public List<FRIEND> request_list = new List<FRIEND>();
		public List<FRIEND> delete_list = new List<FRIEND>();
		public STAGE stage_info = new STAGE();
		public DateTime next_withdrawal_date;
		public HashSet<string> used_coupons = new HashSet<string>();
		public DateTime reset_random_starcard_date = DateTime.Today.AddDays(1);
		private long m_last_uid;

		/// <summary>
		/// A new player: no nickname yet, the tutorial ahead, the first character, dice, office
		/// and card back of the game data in use, and a starting wallet.
		/// </summary>
		public static Owned Fresh(long account_uid = 1)
		{
			var db = GameDB.instance;
			var owned = new Owned();
			owned.account_info = new ACCOUNT { ACCOUNT_UID = account_uid, NICKNAME = null, LEV = 1, USER_GRADE_ID = GDE_UserGrade.UG_FREE, BEST_USER_GRADE_ID = GDE_UserGrade.UG_FREE, GOLD = 10000, FREE_DIA = 100 };
			owned.account_shop_info = new ACCOUNT_SHOP { ACCOUNT_UID = account_uid };
			owned.character_list.Add(new CHARACTER { CHARACTER_UID = owned.NextUid(), CHARACTER_ID = db.DB_Character.DataList.Keys.Min(), ISUSE_CHARACTER = 1 });
			owned.account_info.USE_CHARACTER_ID = owned.character_list[0].CHARACTER_ID;
			owned.dice_list.Add(new DICE { DICE_UID = owned.NextUid(), DICE_ID = db.DB_Dice.DataList.Keys.Min(), LEV = 1, ISUSE_DICE = 1 });
			owned.office_list.Add(new OFFICE { OFFICE_ID = db.DB_Office.DataList.Keys.Min(), ISUSE_OFFICE = 1 });
			owned.starcard_back_list.Add(new STARCARD_BACK { STARCARD_BACK_UID = owned.NextUid(), STARCARD_BACK_ID = db.DB_StarCardBack.DataList.Keys.Min(), ISUSE_STARCARD_BACK = 1 });
			owned.mission_items = db.DB_Mission.DataList.Keys.Select(id => new common.dto.mission.item { mission_id = id }).ToList();
			owned.shop_list = db.DB_Shop.DataList.Values.Where(row => !row.Disable).ToList();
			// The store's random card slots deal its star cards (its STAR rows' cards) in a random order.
			var random = new Random();
			var cards = owned.shop_list.Where(row => row.SubCategoryType == GDE_ShopSubCategoryType.STAR).Select(row => row.GoodsValue).OrderBy(card => random.Next()).ToList();
			owned.account_shop_info.STARCARD_SLOT_1 = cards.ElementAtOrDefault(0);
			owned.account_shop_info.STARCARD_SLOT_2 = cards.ElementAtOrDefault(1);
			owned.account_shop_info.STARCARD_SLOT_3 = cards.ElementAtOrDefault(2);
			return owned;
		}

		private static List<KeyValuePair<int, bool>> Chapters()
		{
			return Enumerable.Range(1, 3).Select(chapter => new KeyValuePair<int, bool>(chapter, false)).ToList();
		}

		public long NextUid()
		{
			return ++m_last_uid;
		}

		// A card already owned gains the stack instead of a second copy.
		public STARCARD AddStarCard(int starcard_id, int stack = 1)
		{
			var card = starcard_list.Find(c => c.STARCARD_ID == starcard_id && c.DESTROY == 0);
			if (card == null)
			{
				card = new STARCARD { STARCARD_UID = NextUid(), STARCARD_ID = starcard_id, GRADE = (byte)GDE_StarCardGrade.Grade_1 };
				starcard_list.Add(card);
			}
			card.STACK_COUNT += stack;
			return card;
		}

		/// <summary>
		/// Gives the answer every part of the account it carries that its handler left unset.
		/// </summary>
		public void Fill(response.header resp)
		{
			foreach (var field in resp.GetType().GetFields())
			{
				if (field.Name == "local_datetime")
				{
					field.SetValue(resp, DateTime.Now);
					continue;
				}
				var mine = typeof(Owned).GetField(field.Name);
				var unset = field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null;
				if (mine != null && field.FieldType.IsAssignableFrom(mine.FieldType) && Equals(field.GetValue(resp), unset))
					field.SetValue(resp, mine.GetValue(this));
			}
		}
	}
}
