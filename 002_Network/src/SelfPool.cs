using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of one prefab: Load hands out a hidden copy again or makes a new one, Unload
/// hides a copy for later. Every pool is listed so a restart can drop them all.
/// </summary>
public class SelfPoolObject
{
	private readonly Action<SelfPoolObject> OnRelease;
	private readonly Stack<GameObject> FreeList = new Stack<GameObject>();
	private readonly List<GameObject> AllList = new List<GameObject>();
	private GameObject Prefab;

	public SelfPoolObject(Action<SelfPoolObject> _on_release)
	{
		OnRelease = _on_release;
		SelfPoolMgr.Add(this);
	}

	public void Init(GameObject _prefab)
	{
		Prefab = _prefab;
	}

	/// <summary>
	/// Null while no prefab is set.
	/// </summary>
	public GameObject Load(Transform _parent, bool _world_position_stays)
	{
		GameObject go = null;
		while (FreeList.Count > 0 && null == go)
			go = FreeList.Pop();

		if (null == go)
		{
			if (null == Prefab)
				return null;
			go = UnityEngine.Object.Instantiate(Prefab) as GameObject;
			AllList.Add(go);
		}
		go.transform.SetParent(_parent, _world_position_stays);
		go.SetActive(true);
		return go;
	}

	public void Unload(GameObject _instance)
	{
		if (null == _instance || !AllList.Contains(_instance) || FreeList.Contains(_instance))
			return;
		_instance.SetActive(false);
		FreeList.Push(_instance);
	}

	internal void Release()
	{
		foreach (GameObject go in AllList)
		{
			if (null != go)
				UnityEngine.Object.Destroy(go);
		}
		AllList.Clear();
		FreeList.Clear();
		if (null != OnRelease)
			OnRelease(this);
	}
}

/// <summary>
/// A pool of plain objects of T, reused instead of made anew.
/// </summary>
public class SelfPoolClass<T> where T : class, new()
{
	private readonly Stack<T> FreeList = new Stack<T>();

	public T Load()
	{
		return (FreeList.Count > 0) ? FreeList.Pop() : new T();
	}

	public void Unload(T _data)
	{
		if (null != _data && !FreeList.Contains(_data))
			FreeList.Push(_data);
	}
}

public static class SelfPoolMgr
{
	private static readonly List<SelfPoolObject> Pools = new List<SelfPoolObject>();

	internal static void Add(SelfPoolObject _pool)
	{
		Pools.Add(_pool);
	}

	/// <summary>
	/// Destroys every pooled copy and forgets the pools; their owners are told so they make new ones.
	/// </summary>
	public static void Release()
	{
		SelfPoolObject[] pools = Pools.ToArray();
		Pools.Clear();
		foreach (SelfPoolObject pool in pools)
			pool.Release();
	}
}
