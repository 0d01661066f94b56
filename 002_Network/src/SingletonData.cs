using System.Collections.Generic;

namespace Singleton.Data
{
	/// <summary>
	/// Plain (non-MonoBehaviour) singletons. Every created instance is listed, so they can be
	/// initialized and released together.
	/// </summary>
	public abstract class SingletonData
	{
		private static readonly List<SingletonData> _instances = new List<SingletonData>();

		private bool _initialized = false;
		private protected bool _released = false;

		protected virtual bool InitInstance()
		{
			return true;
		}

		protected virtual void ReleaseInstance()
		{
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

		protected static void Register(SingletonData _instance)
		{
			_instances.Add(_instance);
		}

		public static void InitSingletons()
		{
			foreach (SingletonData instance in _instances.ToArray())
			{
				if (null != instance)
					instance.Initialize();
			}
		}

		/// <summary>
		/// Releases every instance. A released one still answers while creation is switched off (the
		/// rest of a restart's teardown); the next Instance access after that builds a fresh one.
		/// </summary>
		public static void ReleaseSingletons()
		{
			SingletonData[] instances = _instances.ToArray();
			_instances.Clear();

			foreach (SingletonData instance in instances)
			{
				instance.ReleaseInstance();
				instance._initialized = false;
				instance._released = true;
			}
		}
	}

	public abstract class SingletonData<T> : SingletonData where T : SingletonData<T>, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if ((null == _instance || _instance._released) && AbleInstance.isAble)
				{
					_instance = new T();
					Register(_instance);
				}

				return _instance;
			}
		}
	}
}
