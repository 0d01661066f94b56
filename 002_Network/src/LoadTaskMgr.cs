using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Singleton.Component;
using Singleton.Data;

/// <summary>
/// Runs load tasks (scene loads and waits) one after another on an object that survives scene
/// loads.
/// </summary>
public partial class LoadTaskMgr : SingletonComponent<LoadTaskMgr>
{
	private readonly List<LoadTask> _tasks = new List<LoadTask>();
	private IEnumerator _process = null;
	private LoadPageType _pageType = LoadPageType.None;

	public const string LOBBY_SCENE = "Lobby";
	public const string GAME_SCENE = "RenneRa_Game";

	public bool IsLoading { get { return null != _process; } }

	/// <summary>
	/// True until the player first leaves the lobby for a game; a restart makes a new manager.
	/// </summary>
	public bool isFirstLobby { get; private set; } = true;

	/// <summary>
	/// Loads the scene after the active one in build order (Logo goes on to the patch scene).
	/// </summary>
	public static void NextScene(LoadPageType _page_type)
	{
		int index = SceneManager.GetActiveScene().buildIndex;
		Debug.LogFormat("LoadTaskMgr::NextScene() scene {0} -> {1}", index, index + 1);

		LoadTask_Scene task = new LoadTask_Scene();
		task.AddSceneData(index + 1);

		Instance.StartTasks(_page_type, task);
	}

	public static void DoQuit()
	{
		Debug.Log("LoadTaskMgr::DoQuit()");
		Application.Quit();
	}

	public static void Dispatch_ChangeSceneBegin()
	{
		Debug.LogFormat("LoadTaskMgr change scene begin. active = '{0}'", SceneManager.GetActiveScene().name);
	}

	public static void Dispatch_ChangeSceneEnd()
	{
		Debug.LogFormat("LoadTaskMgr change scene end. active = '{0}'", SceneManager.GetActiveScene().name);
	}

	public void SetDescription(string _desc)
	{
		if (false == string.IsNullOrEmpty(_desc))
			Debug.LogFormat("LoadTaskMgr description '{0}'", _desc);
	}

	public void SetDescription_Locale(string _key, params string[] _arg)
	{
		SetDescription(SingletonData<Localization>.Instance.GetLocalizeStr(_key, _arg));
	}

	/// <summary>
	/// Tasks made while others run are queued behind them.
	/// </summary>
	private void StartTasks(LoadPageType _page_type, params LoadTask[] _new_tasks)
	{
		_tasks.AddRange(_new_tasks);

		if (false == IsLoading)
		{
			_pageType = _page_type;
			_process = ProcessTasks();
			StartCoroutine(_process);
		}
	}

	private IEnumerator ProcessTasks()
	{
		Debug.LogFormat("LoadTaskMgr begin. tasks = {0}, page = {1}", _tasks.Count, _pageType);

		for (int i = 0; i < _tasks.Count; ++i)
		{
			yield return _tasks[i].OnProcess();
		}

		foreach (LoadTask task in _tasks)
		{
			task.Destory();
		}

		Debug.LogFormat("LoadTaskMgr end. page = {0}", _pageType);
		_tasks.Clear();
		_process = null;
	}
}
