/*
 * Serializable loading task kinds numbered from Scene (zero) through End (six).
 */
using System;

[Serializable]
public enum LoadTaskType
{
	Scene,
	WaitForInLobby,
	WaitForInGame,
	Cache,
	Prefab,
	Custom,
	End
}
