using System;
using UnityEngine;

/// <summary>
/// Makes the board's objects from their prefabs under Resources/Map. A square gets the block
/// class of its kind in the game data; a map object the class its prefab is named after (less a
/// seat tag such as _1P).
/// </summary>
public static class MapFactory
{
	public static GameObject CreateMapBackground(string ImageName, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(ImageName);
		go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Map/" + ImageName);
		Place(go, parent, x, y);
		return go;
	}

	public static GameObject CreateBlock(int BlockID, GameObject parent, float x, float y)
	{
		GDS_ClientDefine.GDS_Block db = common.util.singleton<common.GameDB>.instance.FindBlock(BlockID);
		// An unknown block id returns null and creates nothing.
		if (db == null)
			return null;

		GameObject go = Instantiate("Block_" + db.BlockType);
		go.name = db.DisplayName;
		go.AddComponent<SpriteRenderer>();
		// The type from BlockClass must derive from BlockBase, or this cast throws.
		BlockBase block = (BlockBase)go.AddComponent(BlockClass(db.BlockType));
		block.SetBlockID(BlockID);
		Place(go, parent, x, y);
		return go;
	}

	public static GameObject CreateMapObject(string PrefabName, GameObject parent, float x, float y)
	{
		GameObject go = Instantiate(PrefabName);
		go.name = PrefabName;
		string className = PrefabName;
		int seat = className.LastIndexOf('_');
		// Strips a seat tag such as "_1P", so "Foo_1P" becomes "Foo". EndsWith is checked first,
		// so a name ending in "_" never indexes past its end.
		if (seat > 0 && className.EndsWith("P") && char.IsDigit(className[seat + 1]))
			className = className.Substring(0, seat);
		// The class is looked up in the assembly that holds MapObjectBase.
		go.AddComponent(typeof(MapObjectBase).Assembly.GetType(className));
		Place(go, parent, x, y);
		return go;
	}

	static Type BlockClass(GDE_BlockType type)
	{
		switch (type)
		{
			case GDE_BlockType.START_POS: return typeof(BlockStartPos);
			case GDE_BlockType.TAX: return typeof(BlockTax);
			case GDE_BlockType.GLOBAL_TV_STATION: return typeof(BlockGlobalTVStation);
			case GDE_BlockType.AWARD: return typeof(BlockAward);
			case GDE_BlockType.STUDIO: return typeof(BlockStudio);
			case GDE_BlockType.AIRPLANE_PORT: return typeof(BlockAirplane);
			case GDE_BlockType.CONCERT_HALL: return typeof(BlockNation);
			// Every block type not listed here gets BlockVacationSpot.
			default: return typeof(BlockVacationSpot);
		}
	}

	static GameObject Instantiate(string PrefabName)
	{
		return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Map/" + PrefabName));
	}

	static void Place(GameObject go, GameObject parent, float x, float y)
	{
		// Passing false keeps x and y relative to the parent. The parent must not be null.
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0f);
	}
}
