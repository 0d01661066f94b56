/*
 * Two public no-argument callbacks plus a static helper taking a GameObject and two callbacks.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class UtilTest : MonoBehaviour
{
	public CallbackEmpty	TestBodyUpdate; 
	public CallbackEmpty	TestBodyOnGUI;
	
	public static void AddUtilTestComponent(GameObject goTO, CallbackEmpty TestBodyUpdate , CallbackEmpty TestBodyOnGUI)
	{
	}

}
