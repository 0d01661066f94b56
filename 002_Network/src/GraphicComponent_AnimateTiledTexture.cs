/*
 * Shows a single tile of a grid texture by scaling _MainTex to one cell in Awake and moving its
 * offset whenever ShowTileIndex changes, after clamping the index into range.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/Graphic/AnimateTiledTexture")]
public class GraphicComponent_AnimateTiledTexture : MonoBehaviour
{
	public int		TileU = 1;
	public int		TileV = 1;
	public int		ShowTileIndex;

	int 	_ShowTileIdx	= -1;

	int		_TotalTileCount	= 1;
	Vector2	TexScale;
	Renderer		_myRenderer;
	Material		_mtl;

	void Awake()
	{
		_myRenderer 	= GetComponent<Renderer>();
		_mtl			= _myRenderer.material;


		_TotalTileCount		= TileU * TileV; 
		TexScale 			= new Vector2(1.0f / TileU, 1.0f / TileV);
		_myRenderer.material.SetTextureScale("_MainTex", TexScale);
	}



	void Update ()
	{
		if(_ShowTileIdx != ShowTileIndex)
		{
			_ShowTileIdx = ShowTileIndex;

			if(_ShowTileIdx < 0)
				_ShowTileIdx = 0;

			if(_ShowTileIdx >= _TotalTileCount)
				_ShowTileIdx = _TotalTileCount - 1;

			ShowTileIndex = _ShowTileIdx;

			SetTexTile();
		}
	}



	void SetTexTile()
	{
		if(_mtl != null)
		{
			
			// Tiles count left to right from the top row: with TileU 4 and TileV 2, index 5 gives
			// column 1, row 1 and offset (0.25, 0).
			int index_u = _ShowTileIdx % TileU;
			int index_v = _ShowTileIdx / TileU;

			Vector2 offset = new Vector2(index_u * TexScale.x, TexScale.y * (TileV - 1 - index_v));

			_mtl.SetTextureOffset("_MainTex", offset);
		}
	}
}
