/*
 * Writes MtlColor into the material's _TintColor in Awake and again every Update, in edit mode
 * too, so changes to the field show without further calls.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/SetMaterialColor")]
[ExecuteInEditMode]
public class GraphicComponent_SetMaterialColor : MonoBehaviour 
{
	private Renderer	_Renderer;
	private Material	_Mtl;

	public Color	MtlColor = Color.white;

	void Awake()
	{
		_Renderer		= GetComponent<Renderer>();
		_Mtl			= _Renderer.material;

		if(_Mtl != null)
		{
			_Mtl.SetColor("_TintColor", MtlColor);
		}
	}



	void Update()
	{
		if(_Mtl != null)
		{
			_Mtl.SetColor("_TintColor", MtlColor);
		}
	}
}
