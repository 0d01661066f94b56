/*
 * On Start, loads the game database, creates the map manager and builds the map named map_1.
 */
using UnityEngine;

public class MapBatchTest : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		common.util.singleton<common.GameDB>.instance.initialize( new GameDB_Loader() );

		GameMapManager.CreateInstance();

		AbstractGlobalInstance<GameMapManager>.Get().CreateMap( "map_1" );
	}
}
