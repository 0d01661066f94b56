/*
 * Shows the objects in ToggleAnimObjects one at a time, in order and wrapping. AnimLoopTime
 * divided by their count is passed to FlowController_Periodic as the period for OnTime, so 4
 * objects with 2 seconds give 0.5.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/ToggleAnimator")]
public class GraphicComponent_ToggleAnimator : MonoBehaviour
{
	public GameObject[]		ToggleAnimObjects;
	public float			AnimLoopTime;

	protected float 		KeyFrameTime;
	protected int			CurIndex = -1;


	FlowController_Periodic FlowController;

	float Duration;



	void Awake()
	{
		if(ToggleAnimObjects.Length > 0)
		{
			for(int i = 0; i < ToggleAnimObjects.Length; ++i)
				ToggleAnimObjects[i].SetActive(false);

			KeyFrameTime = AnimLoopTime / ToggleAnimObjects.Length;

			FlowController = new FlowController_Periodic(KeyFrameTime, OnTime);

			FlowController.Start();
		}
	}


	public void ResetAnim()
	{
		for(int i = 0; i < ToggleAnimObjects.Length; ++i)
			ToggleAnimObjects[i].SetActive(false);

		CurIndex = -1;

		// FlowController exists only when the array had entries at Awake, so this needs a
		// non-empty array.
		FlowController.Restart();
	}


	void Update()
	{
		if(FlowController != null)
			FlowController.Update();
	}


	void OnTime()
	{
		if(CurIndex >= 0)
			ToggleAnimObjects[CurIndex].SetActive(false);

		// From -1 the first call shows index 0; with 3 objects, index 2 wraps to 0.
		CurIndex = (CurIndex + 1) % ToggleAnimObjects.Length;

		ToggleAnimObjects[CurIndex].SetActive(true);
	}



}
