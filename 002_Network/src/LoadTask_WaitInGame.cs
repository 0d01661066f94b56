/*
 * Holds loading until GameController is initialized and all players are ready, creeping progress
 * by 0.01 per step meanwhile. It then fills the rest at 0.1 per step.
 */
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadTask_WaitInGame : LoadTask
{
	public LoadTask_WaitInGame() : base(LoadTaskType.WaitForInGame)
	{

	}
    static float targetProgress = 0;

	public override IEnumerator OnProcess()
	{
        while(GameController.initialized == false || GameController.isReadyAllPlayers == false)
        {
            yield return IEnumIncreaseProgress(1f);
        }

        while (_progress < 1f)
        {
            yield return IEnumIncreaseProgress(1f, 0.1f);
        }

        OnTaskDone();
	}

	public override void Destory()
	{
        
    }
}
