using System.Collections.Generic;

/// <summary>
/// The airport: a plane waits at the square while a player is on it and flies off when he
/// leaves; a plane that has flown is removed.
/// </summary>
public class BlockAirplane : BlockBase
{
	Dictionary<long, Airplane> Planes = new Dictionary<long, Airplane>();

	public void OnPlayerArriveAirplane(long Who)
	{
		if (Planes.ContainsKey(Who))
			return;
		Airplane plane = Airplane.Create(GetAttachPos(AttachPos.EFFECT));
		plane.ForceChangeStateIdle();
		Planes.Add(Who, plane);
	}

	public void OnPlayerLeaveAirplane(long Who)
	{
		Airplane plane;
		if (Planes.TryGetValue(Who, out plane))
		{
			Planes.Remove(Who);
			plane.SetHandler_OnComplete(0, delegate(int id) { Destroy(plane.gameObject); });
			plane.Fly();
		}
	}
}
