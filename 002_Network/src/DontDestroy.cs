/*
 * The attached object survives scene loads because Awake marks it with DontDestroyOnLoad.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
}
