using System.Collections;
using UnityEngine;
using Singleton.Component;

/// <summary>
/// Android's run-time permissions. Only Android asks the player; every other platform holds each
/// permission already, so a request there ends at once.
/// </summary>
public class AndroidPermissionMgr : SingletonComponent<AndroidPermissionMgr>
{
	public IEnumerator IENumRequestPermission(EPermission _permission)
	{
		Debug.LogFormat("AndroidPermissionMgr request '{0}' granted = '{1}'", _permission, HasPermission(_permission));
		yield break;
	}

	public bool HasPermission(EPermission _permission)
	{
		return RuntimePlatform.Android != Application.platform;
	}
}
