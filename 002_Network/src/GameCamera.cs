using UnityEngine;

/// <summary>
/// The board's camera: it looks at the map's background from in front.
/// </summary>
public class GameCamera : AbstractGlobalInstance<GameCamera>
{
	public Camera Cam { get; private set; }

	public static void CreateInstance()
	{
		if (Get() == null)
		{
			GameObject go = new GameObject("__GAMECAMERA");
			GameCamera cam = go.AddComponent<GameCamera>();
			cam.Cam = go.AddComponent<Camera>();
			cam.Cam.orthographic = true;
		}
	}

	public void SetBackgroundPos(float x, float y)
	{
		transform.position = new Vector3(x, y, -10f);
	}
}
