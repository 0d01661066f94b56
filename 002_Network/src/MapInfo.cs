using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A board's layout: its background, each square by block id and each map object by prefab, with
/// their positions.
/// </summary>
public class MapInfo
{
	public class BackGround
	{
		public string ImageName;
		public Vector2 Pos;
	}

	public class BlockInfo
	{
		public int BlockID;
		public Vector2 Pos;
	}

	public class MapObjectInfo
	{
		public string PrefabName;
		public Vector2 Pos;
	}

	public BackGround BGInfo = new BackGround();
	public List<BlockInfo> Blocks = new List<BlockInfo>();
	public List<MapObjectInfo> MapObjects = new List<MapObjectInfo>();
}
