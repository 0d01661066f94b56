/*
 * Init only checks that a ranking object was given and stores nothing.
 */
using UnityEngine;

using Network;
using DataSerialization;

public class RankingInfo
{
	public RankingInfo() {}

	public bool Init( HSPRanking _hsp_ranking )
	{
		if( _hsp_ranking == null ) return false;

		return true;
	}
}
