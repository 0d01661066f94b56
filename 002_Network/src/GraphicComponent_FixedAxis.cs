/*
 * Has only an empty LateUpdate, so attaching it has no per-frame effect.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/FixedAxis")]
public class GraphicComponent_FixedAxis : MonoBehaviour
{
	void LateUpdate()
	{

	}
}
