/*
 * Each frame copies the public offset and scale fields into _MainTex on the renderer's material,
 * so values set on that material elsewhere are overwritten every frame.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/SetUVOffset")]
public class GraphicComponent_SetUVOffset : MonoBehaviour 
{
	public float Offset_U;
	public float Offset_V;

	private Renderer	_Renderer;

	public float TexScale_U = 1.0f;
	public float TexScale_V = 1.0f;

	void Awake()
	{
		_Renderer		= GetComponent<Renderer>();
	}



	void Update()
	{
		if(_Renderer != null)
		{
			_Renderer.material.SetTextureOffset ("_MainTex", new Vector2(Offset_U, Offset_V));
			_Renderer.material.SetTextureScale("_MainTex", new Vector2(TexScale_U, TexScale_V));
		}
	}
}
