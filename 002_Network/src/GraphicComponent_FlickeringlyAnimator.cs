/*
 * Hides the target object in Awake, then hands OnTime with AnimLoopTime to
 * FlowController_Periodic, which is started there and updated every frame; each OnTime call flips
 * the target's active state.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/FlickeringlyAnimator")]
public class GraphicComponent_FlickeringlyAnimator : MonoBehaviour
{
	[SerializeField]
	private float			AnimLoopTime;
	[SerializeField]
	private GameObject		FlickeringlyAnimObjects;

	FlowController_Periodic FlowController;
	

	void Awake()
	{
		FlickeringlyAnimObjects.SetActive(false);

		FlowController = new FlowController_Periodic(AnimLoopTime, OnTime);

		FlowController.Start();
	}


	void Update()
	{
		if(FlowController != null)
			FlowController.Update();
	}



	void OnTime()
	{
		// Reads activeInHierarchy, so under an inactive parent every call sets the object active.
		bool IsActive = FlickeringlyAnimObjects.activeInHierarchy;

		FlickeringlyAnimObjects.SetActive(!IsActive);
	}
}
