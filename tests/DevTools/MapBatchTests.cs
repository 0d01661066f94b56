using System;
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
		// Named, as a scene names its objects, until the client's cycle of classes builds and they can be named in code.
		const string Skip = "MapBatchTest, GameMapManager and the board's classes are out of the build until the client's cycle of classes builds";

		static Type Client(string name)
		{
			return Type.GetType(name + ", Network", true);
		}

		// The map viewer loads the game data and builds map_1: every square of the layout, closed into one loop.
		[Fact(Skip = Skip)]
		public void Map_viewer_builds_map_1_with_its_blocks()
		{
			Engine.Reset();
			new GameObject("Main Camera").AddComponent(Client("GameCamera"));
			new GameObject("MapBatchTest").AddComponent(Client("MapBatchTest"));

			Engine.Step();

			GameObject root = GameObject.Find("__MANAGER_MAP");
			dynamic map = root.GetComponent(Client("GameMapManager"));
			var ids = new List<int>();
			map.GetAllBlockID(ref ids);
			Assert.Equal(Enumerable.Range(1, 12), ids.OrderBy(id => id));
			dynamic block = map.GetBlock(1);
			var walked = new List<int>();
			for (int i = 0; i < ids.Count; i++)
			{
				walked.Add((int)block.BlockID);
				Assert.Same(root.transform, ((Component)block).transform.parent);
				block = block.NextBlock;
			}
			Assert.Equal(1, (int)block.BlockID);
			Assert.Equal(Enumerable.Range(1, 12), walked);
		}
	}
}
