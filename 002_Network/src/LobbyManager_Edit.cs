/*
 * Holds fixed lobby layouts keyed by layout id: five character spots per id, each a position and a
 * facing, plus one monitor position per id. GetEditCharacter and GetMonitorPos look these up and
 * fall back to a zero position for ids missing from the tables.
 */
using System.Collections.Generic;
using UnityEngine;
using Singleton.Data;
using Singleton.Component;
using System.Threading;
using common.logic.game;
using common.util;

public partial class LobbyManager : AbstractGlobalInstance<LobbyManager>
{
    private const int CURRENT_PAGE = 1;


    #region Member Variables

    #endregion


    #region Functions

    /// <summary>
    /// Ids 1 and 2 each hold five entries, so valid indexes are 0 to 4; positions are Vector3
    /// values with z left at 0.
    /// </summary>
    private Dictionary<int, List<LobbyEditCharacter>> LobbyEditCharacterList = new Dictionary<int, List<LobbyEditCharacter>>
    {
        {
            1, new List<LobbyEditCharacter>
            {
                new LobbyEditCharacter( new Vector3(0, 0), LookDirection.Left ),
				new LobbyEditCharacter( new Vector3(-122, -40), LookDirection.Right ),
                new LobbyEditCharacter( new Vector3(70, 164), LookDirection.Left ),
                new LobbyEditCharacter( new Vector3(-266, -4), LookDirection.Right ),
                new LobbyEditCharacter( new Vector3(-100, -314), LookDirection.Right ),
            }
        },
		{
			2, new List<LobbyEditCharacter>
			{
				new LobbyEditCharacter( new Vector3(227, 95), LookDirection.Left ),
				new LobbyEditCharacter( new Vector3(49, 100), LookDirection.Right ),
				new LobbyEditCharacter( new Vector3(-74, -89), LookDirection.Left ),
				new LobbyEditCharacter( new Vector3(-263, -103), LookDirection.Right ),
				new LobbyEditCharacter( new Vector3(-87, -356), LookDirection.Left ),
			}
		}
    };


    #region Monitor

    private Dictionary<int, Vector3> LobbyMonitor = new Dictionary<int, Vector3>
    {
        { 1, new Vector3(235, -148) },
		{ 2, new Vector3(235, -148) },
    };

    #endregion

    #endregion


    #region Get

    public LobbyEditCharacter GetEditCharacter( int id, int index )
    {
		if( LobbyEditCharacterList.ContainsKey( id ) )
        {
            // A known id with an index outside 0 to 4 throws ArgumentOutOfRangeException; for
            // example, (2, 1) returns (49, 100) facing Right.
            return LobbyEditCharacterList[id][index];
        }
        else
        {
            // An unknown id such as 3 yields a zero position with LookDirection.None instead of
            // throwing.
            return new LobbyEditCharacter( Vector3.zero, LookDirection.None );
        }
    }

    public Vector3 GetMonitorPos( int id )
    {
        if (LobbyMonitor.ContainsKey(id))
        {
            return LobbyMonitor[id];
        }
        else
        {
            return Vector3.zero;
        }
    }

    #endregion
}

/// <summary>
/// Because this is a struct, each lookup hands back a copy, and changing that copy leaves the table
/// unchanged.
/// </summary>
public struct LobbyEditCharacter
{
	public Vector3 Position;
    public LookDirection LookDir;

	public LobbyEditCharacter( Vector3 pos, LookDirection dir )
    {
		Position = pos;
        LookDir = dir;
    }
}
