using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads a board's layout from Resources/Map/{name}.xml:
/// &lt;Map&gt;&lt;BackGround Image X Y/&gt;&lt;Block ID X Y/&gt;...&lt;MapObject Prefab X Y/&gt;...&lt;/Map&gt;
/// </summary>
public static class MapInfoXml
{
	public static void LoadMapInfo(string MapName, ref MapInfo mapInfo)
	{
		TextAsset asset = Resources.Load<TextAsset>("Map/" + MapName);
		// A missing map is logged, and mapInfo is left as it was.
		if (asset == null)
		{
			common.log.error("MapInfoXml.LoadMapInfo() ==> no map {0}", MapName);
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		// Elements are read in file order. A later BackGround overrides an earlier one, and
		// unknown element names are skipped.
		foreach (XmlElement e in doc.DocumentElement.ChildNodes)
		{
			Vector2 pos = new Vector2(ReadFloat(e, "X"), ReadFloat(e, "Y"));
			switch (e.Name)
			{
				case "BackGround":
					mapInfo.BGInfo.ImageName = e.GetAttribute("Image");
					mapInfo.BGInfo.Pos = pos;
					break;
				case "Block":
					// A Block element without a numeric ID makes int.Parse throw.
					mapInfo.Blocks.Add(new MapInfo.BlockInfo { BlockID = int.Parse(e.GetAttribute("ID")), Pos = pos });
					break;
				case "MapObject":
					mapInfo.MapObjects.Add(new MapInfo.MapObjectInfo { PrefabName = e.GetAttribute("Prefab"), Pos = pos });
					break;
			}
		}
	}

	static float ReadFloat(XmlElement e, string name)
	{
		string value = e.GetAttribute(name);
		// A missing coordinate reads as 0. InvariantCulture parses "1.5" the same way on every
		// device locale.
		return string.IsNullOrEmpty(value) ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
	}
}
