using System.Collections.Generic;
using UnityEngine;

namespace Singleton.Component
{
	/// <summary>
	/// MonoBehaviour singletons, each on its own GameObject that survives scene loads. Every live
	/// instance is listed, so they can be initialized and released together.
	/// </summary>
	public abstract class SingletonComponent : MonoBehaviour
	{
		private static readonly List<SingletonComponent> _instances = new List<SingletonComponent>();

		protected static bool _isQuitting = false;

		private bool _initialized = false;
		private bool _released = false;

		protected virtual void AwakeInstance()
		{
		}

		protected virtual bool InitInstance()
		{
			return true;
		}

		protected virtual void ReleaseInstance()
		{
		}

		internal abstract void Bind();
		internal abstract void Forget();

		void Awake()
		{
			Bind();
			_instances.Add(this);

			AwakeInstance();
		}

		/// <summary>
		/// Also reached when the application quits, so ReleaseInstance runs once either way.
		/// </summary>
		void OnDestroy()
		{
			_instances.Remove(this);
			Release();
			Forget();
		}

		void OnApplicationQuit()
		{
			_isQuitting = true;
		}

		/// <summary>
		/// Runs InitInstance once; a failed init is tried again on the next call.
		/// </summary>
		public bool Initialize()
		{
			if (false == _initialized)
			{
				_initialized = InitInstance();
			}

			return _initialized;
		}

		private void Release()
		{
			if (false == _released)
			{
				_released = true;
				ReleaseInstance();
			}
		}

		public static void InitSingletons()
		{
			foreach (SingletonComponent instance in _instances.ToArray())
			{
				if (null != instance)
					instance.Initialize();
			}
		}

		/// <summary>
		/// Each is forgotten when its object goes, at the end of the frame: until then the rest of
		/// the teardown can still reach it.
		/// </summary>
		public static void ReleaseSingletons()
		{
			SingletonComponent[] instances = _instances.ToArray();
			_instances.Clear();

			foreach (SingletonComponent instance in instances)
			{
				instance.Release();
				Destroy(instance.gameObject);
			}
		}
	}

	public abstract class SingletonComponent<T> : SingletonComponent where T : SingletonComponent<T>
	{
		private static T _instance;

		/// <summary>
		/// Created on first access, except while quitting or while creation is switched off.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (null == _instance && false == _isQuitting && AbleInstance.isAble)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					go.AddComponent<T>();
				}

				return _instance;
			}
		}

		public static bool IsValid()
		{
			return null != _instance;
		}

		public static bool IsQuitting()
		{
			return _isQuitting;
		}

		internal override void Bind()
		{
			_instance = (T)this;
		}

		internal override void Forget()
		{
			if (ReferenceEquals(_instance, this))
			{
				_instance = null;
			}
		}
	}
}
