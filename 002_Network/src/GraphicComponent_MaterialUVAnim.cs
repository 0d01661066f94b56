/*
 * Scrolls _MainTex by setting its offset each frame to Time.time times the per-axis speeds, so the
 * offset follows time since startup rather than accumulating.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/MaterialUVAnim")]
public class GraphicComponent_MaterialUVAnim : MonoBehaviour 
{
	private Renderer	_Renderer;

	public float scrollSpeed_U = 0.5f;
	public float scrollSpeed_V = 0.5f;


	void Awake()
	{
		_Renderer		= GetComponent<Renderer>();
	}


	void Update() 
	{
		if(_Renderer != null)
		{
			float scrollValue_U = Time.time * scrollSpeed_U;
			float scrollValue_V = Time.time * scrollSpeed_V;

			_Renderer.material.SetTextureOffset ("_MainTex", new Vector2(scrollValue_U, scrollValue_V));
		}
	}
}
