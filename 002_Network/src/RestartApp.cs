/*
 * On start, clears Singleton.AbleInstance.isAble and releases all singletons, game data and pools.
 * After one frame it collects garbage, restarts HSPMgr and reloads scene 0, then sets isAble
 * again.
 */
using UnityEngine;
using System.Collections;

public class RestartApp : MonoBehaviour
{
    private IEnumerator Start()
    {
        GameObject removeObj = new GameObject("remove");

        Singleton.AbleInstance.isAble = false;

        Singleton.Data.SingletonData.ReleaseSingletons();
        Singleton.Component.SingletonComponent.ReleaseSingletons();
		common.GameDB.instance.clear();

        SelfPoolMgr.Release();

		yield return null;

        Destroy(removeObj);
        removeObj = null;

        System.GC.Collect();

        HSPMgr.Instance.Restart();
        Application.LoadLevel(0);

        Singleton.AbleInstance.isAble = true;
	}
}
