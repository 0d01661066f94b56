/*
 * Loads a list of scenes synchronously, one per frame, as a load task. The entry at position 0
 * replaces the current scenes and later entries are added on top. LoadTaskMgr begin and end events
 * are dispatched around the whole list. Entries are queued with AddSceneData before OnProcess
 * runs, and Destory drops them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[System.Serializable]
public struct SLoadSceneData
{
	public ELoadSceneType scene_type;
	public string scene_name;
	public int scene_index;
	public string localeKey_desc;

	/// <summary>
	/// Index-based entry; scene_name is left empty and is not read for this type.
	/// </summary>
	public SLoadSceneData(int _index, string _localeKey_desc="")
	{
		scene_type		= ELoadSceneType.LoadType_Index;
		scene_index		= _index;
		scene_name		= string.Empty;
		localeKey_desc	= _localeKey_desc;
	}

	public SLoadSceneData(string _name, string _localeKey_desc="")
	{
		scene_type		= ELoadSceneType.LoadType_Name;
		scene_index		= -1;
		scene_name		= _name;
		localeKey_desc	= _localeKey_desc;
	}
}

public sealed class LoadTask_Scene : LoadTask
{
    public List<SLoadSceneData> sceneList = null;
    
    public LoadTask_Scene() : base(LoadTaskType.Scene)
    {

    }

    public override IEnumerator OnProcess()
    {
        // With a null or empty list, neither scene event is dispatched, but the task still
        // completes.
        if(sceneList != null && 0 < sceneList.Count)
        {
            LoadTaskMgr.Dispatch_ChangeSceneBegin();

            int loadSceneCount = sceneList.Count;

            for (int n = 0; n < loadSceneCount; ++n)
            {
                var data = sceneList[n];
                if (data.scene_type == ELoadSceneType.LoadType_None)
                {
                    continue;
                }

                SetDescription_Locale(data.localeKey_desc);

                // Single mode is chosen by list position, not by the first loaded entry. So if
                // entry 0 is LoadType_None, every scene that loads is additive.
                if (n == 0)
                {
                    if (data.scene_type == ELoadSceneType.LoadType_Index)
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(data.scene_index);
                    }
                    else
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(data.scene_name);
                    }
                }
                else
                {
                    if (data.scene_type == ELoadSceneType.LoadType_Index)
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(data.scene_index, LoadSceneMode.Additive);
                    }
                    else
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(data.scene_name, LoadSceneMode.Additive);
                    }
                }

                // Progress counts list positions: with three scenes it goes 0.33, 0.67, 1. A
                // skipped entry's share is picked up by the next loaded entry.
                SetProgress((n + 1) / (float)loadSceneCount);
                yield return null;
            }
            LoadTaskMgr.Dispatch_ChangeSceneEnd();
        }
        
        OnTaskDone();
    }

    public override void Destory()
    {
        if(sceneList != null)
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
    
    /// <summary>
    /// Creates the list on first use, so AddSceneData after Destory starts a fresh list.
    /// </summary>
    public void AddSceneData(SLoadSceneData data)
    {
        if (sceneList == null)
        {
            sceneList = new List<SLoadSceneData>();
        }
        
        sceneList.Add(data);
    }
}
