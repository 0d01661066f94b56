using System.IO;
using UnityEngine;

/// <summary>
/// Hands common.GameDB the game data file that ships in Resources (GameDB/gamedb.json).
/// </summary>
public class GameDB_Loader : common.igamedb_loader
{
	public const string PATH = "GameDB/gamedb";

	public string load()
	{
		TextAsset asset = Resources.Load<TextAsset>(PATH);
		if (asset == null)
			throw new FileNotFoundException("game data not found in Resources", PATH);
		return asset.text;
	}
}

// Namespaces client files import for the game data, which lives in GDS_ClientDefine and the global GDE_ enums.
namespace GDE_ClientDefine { }
namespace GDE_Character_Enum { }
namespace common.GameDB_Enum { }
namespace GDE.DataInterface { }
