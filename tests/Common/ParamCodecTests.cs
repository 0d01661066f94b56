using System;
using System.Collections.Generic;
using common.logic.game;
using Xunit;

namespace Tests.Common
{
	// The flat long lists the game server and the players exchange: each Make/Parse pair must agree.
	public class ParamCodecTests
	{
		[Fact]
		public void Game_operation_take_give_money_round_trips()
		{
			var from = new List<TakeGiveMoneyInfo> { new TakeGiveMoneyInfo(7, 300, 1000, 700) };
			var to = new List<TakeGiveMoneyInfo> { new TakeGiveMoneyInfo(8, 200, 500, 700), new TakeGiveMoneyInfo(9, 100, 50, 150) };

			var sent = new List<long>(GameOperationParam.MakeParam_TAKEGIVE_MONEY(WhatMoney.ADMISSION_CONCERT, from, to));
			// Layout: the reason, then the giver count and four values per giver, then the
			// receiver count and four values per receiver: 1 + 4 and 2 + 8 here.
			Assert.Equal(new long[] { (int)WhatMoney.ADMISSION_CONCERT, 1, 7, 300, 1000, 700, 2, 8, 200, 500, 700, 9, 100, 50, 150 }, sent);

			WhatMoney reason = WhatMoney.NONE;
			var got_from = new List<TakeGiveMoneyInfo>();
			var got_to = new List<TakeGiveMoneyInfo>();
			GameOperationParam.ParseParam_TAKEGIVE_MONEY(sent, ref reason, ref got_from, ref got_to);

			Assert.Equal(WhatMoney.ADMISSION_CONCERT, reason);
			// The fourth constructor value comes back as TotalMoney, the first as Who, the second
			// as Amount.
			Assert.Equal(700, Assert.Single(got_from).TotalMoney);
			Assert.Equal(new long[] { 8, 9 }, got_to.ConvertAll(e => e.Who));
			Assert.Equal(new long[] { 200, 100 }, got_to.ConvertAll(e => e.Amount));
		}

		[Fact]
		public void Player_action_payment_method_round_trips()
		{
			var ask = new SelectPaymentMethodParam { Payment = 5000, CurrentMoney = 1200, CanLoanMoney = WhyCanNotLoanMoney.USE_ONCE };
			ask.CanDisposalBlocks.Add(new CanDisposalBlockInfo { BlockID = 4, SellPrice = 2400 });
			ask.CanDisposalBlocks.Add(new CanDisposalBlockInfo { BlockID = 11, SellPrice = 800 });
			ask.AutoSelectedBlocks.Add(4);

			var sent = new List<long>(PlayerActionParam.MakeParam_PAYMENT_METHOD_SELECT(ask));
			var got = new SelectPaymentMethodParam();
			PlayerActionParam.ParseParam_PAYMENT_METHOD_SELECT(sent, ref got);

			Assert.Equal(5000, got.Payment);
			Assert.Equal(1200, got.CurrentMoney);
			Assert.Equal(WhyCanNotLoanMoney.USE_ONCE, got.CanLoanMoney);
			Assert.Equal(new[] { 4, 11 }, got.CanDisposalBlocks.ConvertAll(e => e.BlockID));
			Assert.Equal(new long[] { 2400, 800 }, got.CanDisposalBlocks.ConvertAll(e => e.SellPrice));
			Assert.Equal(new[] { 4 }, got.AutoSelectedBlocks);
			Assert.True(got.CanSellBlocks);
		}

		[Fact]
		public void User_selection_host_concert_hall_round_trips()
		{
			var sent = new List<long>(UserSelectionParam.MakeParam_HostConcertHall(UserSelectionID.YES, 9001, GDE_ConcertHallGrade.SMNATION));

			UserSelectionID answer = UserSelectionID.NONE;
			long card = 0;
			GDE_ConcertHallGrade grade = GDE_ConcertHallGrade.None;
			UserSelectionParam.ParseParam_HostConcertHall(sent, ref answer, ref card, ref grade);

			Assert.Equal(UserSelectionID.YES, answer);
			Assert.Equal(9001, card);
			Assert.Equal(GDE_ConcertHallGrade.SMNATION, grade);
		}

		[Fact]
		public void Skill_action_knockback_round_trips_and_is_logged()
		{
			var sent = new List<long>(SkillActionParam.MakeParam_KNOCKBACK(4, new List<long> { 10, 11 }));
			// No count is sent: the destination block comes first and every later value is a
			// target player.
			Assert.Equal(new long[] { 4, 10, 11 }, sent);

			int dest = 0;
			var players = new List<long>();
			SkillActionParam.ParseParam_KNOCKBACK(sent, ref dest, ref players);

			Assert.Equal(4, dest);
			Assert.Equal(new long[] { 10, 11 }, players);
			// The trailing space is part of the expected log text.
			Assert.Equal("[KNOCKBACK] DestBlockID=4 TargetPlayers=[10, 11] ", SkillActionParam.MakeGamePlayLog_SkillAction(GDE_SkillActionType.KNOCKBACK, sent));
		}

		[Fact]
		public void Play_log_routes_an_operation_by_its_group_range()
		{
			var dice = GameOperationParam.MakeParam_ROLLING_DICE(5, 3, 4, true, false, 2);
			// The irregular spacing ("Who = 5", "DN1=3") is matched exactly, so a change to the
			// formatter breaks this line.
			Assert.Equal("Who = 5 DN1=3 DN2 = 4 DiceControl=True TaxFree=False DiceCount=2", GameOperationParam.GetGameOperationParamString(GameOperationID.ROLLING_DICE, dice));

			// A group's first operation is matched through its BEGIN_OPT_ marker.
			var airplane = GameOperationParam.MakeParam_SET_CANCLE_AIRPLANE(6);
			Assert.Equal("Who =6", GameOperationParam.GetGameOperationParamString(GameOperationID.SET_CANCLE_AIRPLANE, airplane));
			Assert.Equal("Who = 2 Blocks =[3, 7]", GameOperationParam.GetGameOperationParamString(GameOperationID.ENDGAME_WARNING_MONOPOLY_3, GameOperationParam.MakeParam_ENDGAME_WARNING_MONOPOLY_3(2, new List<int> { 3, 7 })));

			// Inside a group but without a formatter: empty; outside every group: the fallback text.
			Assert.Equal("", GameOperationParam.GetGameOperationParamString(GameOperationID.NOTIFY_ITEM_SKILL_EXECUTION, new List<long>()));
			// Id 0 and MAX lie outside every group range.
			Assert.Equal("-- Could Not Parse Params --", GameOperationParam.GetGameOperationParamString((GameOperationID)0, new List<long>()));
			Assert.Equal("-- Could Not Parse Params --", GameOperationParam.GetGameOperationParamString(GameOperationID.MAX, new List<long>()));
		}

		[Fact]
		public void Codec_edge_rules()
		{
			// Seconds go as whole milliseconds.
			float wait = 0f;
			GameOperationParam.ParseParam_FORCE_SYNC(GameOperationParam.MakeParam_FORCE_SYNC(1.5f), ref wait);
			Assert.Equal(1.5f, wait, 5);
			// 1.5 s travels as 1500; 0.0004 s is 0.4 ms and goes as 0.
			Assert.Equal(0, GameOperationParam.MakeParam_FORCE_SYNC(0.0004f)[0]);

			// The disposal blocks are read only when the answer is PAYMENT_METHOD_DISPOSAL.
			var blocks = new List<int>();
			UserSelectionID method = UserSelectionID.NONE;
			UserSelectionParam.ParseParam_PaymentMethodSelect(UserSelectionParam.MakeParam_PaymentMethodSelect(UserSelectionID.PAYMENT_METHOD_LOAN, new List<int> { 3 }), ref method, ref blocks);
			Assert.Equal(UserSelectionID.PAYMENT_METHOD_LOAN, method);
			Assert.Empty(blocks);
			UserSelectionParam.ParseParam_PaymentMethodSelect(UserSelectionParam.MakeParam_PaymentMethodSelect(UserSelectionID.PAYMENT_METHOD_DISPOSAL, new List<int> { 3, 5 }), ref method, ref blocks);
			Assert.Equal(new[] { 3, 5 }, blocks);

			// A skill notice without payload sends only its three header values.
			Assert.Equal(3, GameOperationParam.MakeParam_NOTIFY_SKILL_EXECUTION(12, SkillActionType.STARCARD, GDE_SkillActionType.HOTLINE, null).Count);

			// A message shorter than its layout is refused.
			long who = 0;
			int card_no = 0;
			// One value against a two-value layout: the List indexer's exception reaches the
			// caller unchanged.
			Assert.Throws<ArgumentOutOfRangeException>(() => UserSelectionParam.ParseParam_SelectOrderCard(new List<long> { 1 }, ref who, ref card_no));
		}
	}
}
