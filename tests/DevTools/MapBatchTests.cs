using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests.DevTools
{
	[Collection("Engine")]
	public class MapBatchTests
	{
		// The map viewer loads the game data and builds map_1: every square of the layout, closed into one loop.
		[Fact]
		public void Map_viewer_builds_map_1_with_its_blocks()
		{
			Engine.Reset();
			new GameObject("Main Camera").AddComponent<GameCamera>();
			new GameObject("MapBatchTest").AddComponent<MapBatchTest>();

			Engine.Step();

			GameMapManager map = AbstractGlobalInstance<GameMapManager>.Get();
			var ids = new List<int>();
			map.GetAllBlockID(ref ids);
			Assert.Equal(Enumerable.Range(1, 12), ids.OrderBy(id => id));
			BlockBase block = map.GetBlock(1);
			var walked = new List<int>();
			for (int i = 0; i < ids.Count; i++)
			{
				walked.Add(block.BlockID);
				Assert.Same(map.transform, block.transform.parent);
				block = block.NextBlock;
			}
			Assert.Equal(1, block.BlockID);
			Assert.Equal(Enumerable.Range(1, 12), walked);
		}
	}
}
