/*
 * Polls every half second until LobbyController.Instance exists, then runs the controller's
 * IEnumInitialize to completion. It fills progress at 0.1 per step and finishes one frame later.
 */
using System.Collections;
using UnityEngine;

public class LoadTask_WaitInLobby : LoadTask
{
    public LoadTask_WaitInLobby() : base(LoadTaskType.WaitForInLobby)
	{

	}

	public override IEnumerator OnProcess()
	{
		while (LobbyController.Instance == null)
		{
			Debug.Log("LoadTask_WaitInLobby LobbyController is null.");
			yield return new WaitForSeconds(0.5f);
		}

		var controller = LobbyController.Instance;
		yield return controller.IEnumInitialize();

		while (_progress < 1f)
		{
			yield return IEnumIncreaseProgress(1f, 0.1f);
		}

		yield return null;

		OnTaskDone();
	}

	public override void Destory()
	{

	}
}
