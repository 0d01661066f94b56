/*
 * Loads the queued scenes with SceneManager.LoadSceneAsync, waiting for each one to finish before
 * starting the next, and maps their combined progress onto this task. Position 0 replaces the
 * loaded scenes unless forceAdditive is set, in which case every scene is added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public sealed class LoadTask_Scene_Async : LoadTask
{
    private bool forceAdditive = false;
    public List<SLoadSceneData> sceneList = null;
    
    public LoadTask_Scene_Async(bool _force_additive = false) : base(LoadTaskType.Scene)
    {
        forceAdditive = _force_additive;
    }

    public override IEnumerator OnProcess()
    {
        if (sceneList != null && 0 < sceneList.Count)
        {
            LoadTaskMgr.Dispatch_ChangeSceneBegin();

            int loadSceneCount = sceneList.Count;
            float beginProgress = 0f;
            // Each scene owns an equal slice of the range; with four scenes each slice is 0.25.
            float maxProgress = 1.0f / loadSceneCount;
            AsyncOperation async = null;

            for (int n = 0; n < loadSceneCount; ++n)
            {
                var data = sceneList[n];
                if (data.scene_type == ELoadSceneType.LoadType_None)
                {
                    continue;
                }

                SetDescription_Locale(data.localeKey_desc);

                LoadSceneMode loadSceneMode = (n == 0) ? LoadSceneMode.Single : LoadSceneMode.Additive;
                if (forceAdditive)
                {
                    loadSceneMode = LoadSceneMode.Additive;
                }

                async = (data.scene_type == ELoadSceneType.LoadType_Index) ?
                    SceneManager.LoadSceneAsync(data.scene_index, loadSceneMode) : SceneManager.LoadSceneAsync(data.scene_name, loadSceneMode);
                // When no operation is returned, the entry is reported in debug builds only and
                // the loop moves on.
                if (async != null)
                {
                    beginProgress = n / (float)loadSceneCount;

                    // Reported progress is the slice start plus the scene's own fraction of its
                    // slice. For example, the second of two scenes at 0.5 reports 0.5 + 0.5 × 0.5
                    // = 0.75.
                    while (!async.isDone)
                    {
                        SetProgress(beginProgress + (maxProgress * async.progress));
                        yield return null;
                    }
                }
                else if (data.scene_type == ELoadSceneType.LoadType_Index)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogError("Unknown sceneIndex : " + data.scene_index);
                    }
                }
                else if (Debug.isDebugBuild)
                {
                    Debug.LogError("Unknown sceneName : " + data.scene_name);
                }

            }

            // The end event is sent 0.1 s after the last scene finished, not in the same frame.
            yield return new WaitForSeconds(0.1f);
            LoadTaskMgr.Dispatch_ChangeSceneEnd();
        }

        // Progress jumps to 1 here even if some entries were skipped or failed.
        OnTaskDone();
    }

    public override void Destory()
    {
        if (sceneList != null)
        {
            sceneList.Clear();
            sceneList = null;
        }
    }

    public void AddSceneData(int sceneIndex, string localeKey = "")
    {
        AddSceneData(new SLoadSceneData(sceneIndex, localeKey));
    }

    public void AddSceneData(string sceneName, string localeKey = "")
    {
        AddSceneData(new SLoadSceneData(sceneName, localeKey));
    }

    public void AddSceneData(SLoadSceneData data)
    {
        if (sceneList == null)
        {
            sceneList = new List<SLoadSceneData>();
        }

        sceneList.Add(data);
    }
}
