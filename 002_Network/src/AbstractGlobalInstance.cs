using UnityEngine;

/// <summary>
/// Scene-wide instance of T, found on demand. Subclasses keep their own Awake, so the instance is
/// looked up rather than registered; a destroyed one compares equal to null and is looked up again.
/// </summary>
public abstract class AbstractGlobalInstance<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Get()
	{
		if (null == _instance)
		{
			_instance = FindObjectOfType<T>();
		}

		return _instance;
	}
}
