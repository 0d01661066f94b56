using System.Collections.Generic;

/// <summary>
/// The studio: players sent here wait it out; the square shows who is held.
/// </summary>
public class BlockStudio : BlockBase
{
	List<long> HeldPlayers = new List<long>();

	public void OnPlayerArriveStudio(long Who)
	{
		if (!HeldPlayers.Contains(Who))
			HeldPlayers.Add(Who);
		CreateEffect("Fx_Block_Studio", 0f);
	}

	public void OnPlayerLeaveStudio(long Who)
	{
		HeldPlayers.Remove(Who);
		if (HeldPlayers.Count == 0)
			StopEffect("Fx_Block_Studio");
	}
}
