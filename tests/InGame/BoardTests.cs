using System.Collections.Generic;
using common.dto.game;
using common.logic.game;
using StandIn;
using Xunit;

namespace Tests.InGame
{
	[Collection("Engine")]
	public class BoardTests
	{
		// The board of map_1 comes from the game data's squares: one square a block row, closed
		// into a loop in block order, each of its kind.
		[Fact]
		public void Map_1_is_built_from_the_game_data_as_a_loop()
		{
			Engine.Reset();
			if (!common.GameDB.instance.initialized)
				common.GameDB.instance.initialize(new GameDB_Loader());
			GameCamera.CreateInstance();
			GameMapManager.CreateInstance();
			GameMapManager map = GameMapManager.Get();

			map.CreateMap(GameController.MAP_NAME);

			List<int> ids = new List<int>();
			map.GetAllBlockID(ref ids);
			Assert.Equal(common.GameDB.instance.DB_Block.DataList.Count, ids.Count);
			Assert.Same(map.GetBlock(1), map.GetBlock(ids.Count).NextBlock);
			Assert.Same(map.GetBlock(ids.Count), map.GetBlock(1).PreBlock);
			Assert.IsType<BlockNation>(map.GetBlock(5));
			Assert.Equal(1, map.GetBlock_StartPos().BlockID);
			Assert.Equal(7, map.GetAllBlocksByType(GDE_BlockType.VACATION_SPOT)[0].BlockID);
			Assert.Equal(GameDefine.BoardPosition.POS_2P, map.GetMapObject_PlayerCard(GameDefine.BoardPosition.POS_2P).BoardPos);

			// Two squares' pictures asked one after the other (as an exchange asks them): both come, in turn.
			var pictured = new List<int>();
			map.AddBlockID(2, picture => pictured.Add(2));
			map.AddBlockID(3, picture => pictured.Add(3));
			Engine.RunFrames(3);
			Assert.Equal(new[] { 2, 3 }, pictured);
		}

		// The state changes the client makes as it plays operations: money comes as the players'
		// new cash and totals, an exchange trades what is built while the squares stay, and an award
		// moved to another hall leaves the first with none.
		[Fact]
		public void Operations_change_the_board_as_the_server_reckoned_them()
		{
			ClientGameStatus status = new ClientGameStatus();
			foreach (long who in new long[] { 10, 20 })
				status.AllPlayers.Add(who, new game_status_player { user_id = who, money = 1000, money_total = 1000 });
			foreach (int id in new[] { 2, 3 })
				status.AllBlocks.Add(id, new game_status_block { id = id });

			var from = new List<TakeGiveMoneyInfo> { new TakeGiveMoneyInfo(10, 300, 700, 900) };
			var to = new List<TakeGiveMoneyInfo> { new TakeGiveMoneyInfo(20, 300, 1300, 1300) };
			status.ApplyGameOperation(GameOperationID.TAKEGIVE_MONEY, GameOperationParam.MakeParam_TAKEGIVE_MONEY(WhatMoney.ADMISSION_CONCERT, from, to));
			Assert.Equal(700, status.GetPlayerStatus(10).money);
			Assert.Equal(900, status.GetPlayerStatus(10).money_total);
			Assert.Equal(1300, status.GetPlayerStatus(20).money);

			status.ApplyGameOperation(GameOperationID.HOST_CONCERTHALL, GameOperationParam.MakeParam_HOST_CONCERTHALL(10, 2, 77, GDE_ConcertHallGrade.CONCERT));
			status.ApplyGameOperation(GameOperationID.EXCHANGE_CONCERTHALL, GameOperationParam.MakeParam_EXCHANGE_CONCERTHALL(10, 2, 3));
			Assert.Equal(0, status.GetBlockStatus(2).owner_user_id);
			Assert.Equal(2, status.GetBlockStatus(2).id);
			Assert.Equal(10, status.GetBlockStatus(3).owner_user_id);
			Assert.Equal(GDE_ConcertHallGrade.CONCERT, status.GetBlockStatus(3).current_grade);
			Assert.Equal(3, status.GetBlockStatus(3).id);

			status.ApplyGameOperation(GameOperationID.OPEN_AWARD, GameOperationParam.MakeParam_OPEN_AWARD(10, 3, 1, 0));
			status.ApplyGameOperation(GameOperationID.OPEN_AWARD, GameOperationParam.MakeParam_OPEN_AWARD(20, 2, 1, 3));
			Assert.Equal(0, status.GetBlockStatus(3).award_count);
			Assert.Equal(1, status.GetBlockStatus(2).award_count);
		}
	}
}
