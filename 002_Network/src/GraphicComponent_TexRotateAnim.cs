/*
 * Accumulates a rotation in degrees from StartRot at RotSpeed per second and writes it to
 * _RotationDegrees converted to radians; RotSpeed 90 adds about 1.571 radians each second.
 */
using UnityEngine;


[AddComponentMenu("RenneRa/Graphic/TexRotateAnim")]
public class GraphicComponent_TexRotateAnim : MonoBehaviour
{
	public float StartRot;
	public float RotSpeed;

	private float CurRot;
	Renderer	_Renderer;

	void Awake()
	{
		_Renderer		= GetComponent<Renderer>();
	}

	void Start()
	{
		CurRot = StartRot;

		if(_Renderer != null)
		{
			_Renderer.material.SetFloat("_RotationDegrees", Mathf.Deg2Rad * CurRot);
		}
	}

	void Update()
	{
		CurRot += RotSpeed * Time.deltaTime;

		if(_Renderer != null)
		{
			_Renderer.material.SetFloat("_RotationDegrees", Mathf.Deg2Rad * CurRot);
		}
	}

}
