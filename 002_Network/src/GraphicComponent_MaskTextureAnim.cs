/*
 * Builds one copy of the renderer's material per mask texture, each with its texture in _AlphaTex,
 * and moves the renderer to the next copy every cycle_time seconds. The copies are made once in
 * InitComponent; later calls, and SetStage, which ignores its argument, only restart from index 0
 * and reapply the current copy.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("RenneRa/Graphic/MaskTextureAnim")]
public class GraphicComponent_MaskTextureAnim : MonoBehaviour {
	public Texture[] MaskTextures;
	public bool		Loop;

	private Material mtl;
	List<Material>	MaskTextureMaterial;
	int				cur_idx;
	float			elasped_time;
	float			cycle_time;

	private bool _bInitComponent;
	private bool	_bAnimPlayDone;
	public float Speed = 1f;

	private Renderer	_Renderer;

	void Awake()
	{
		_Renderer	= GetComponent<Renderer>();
	}

	// Use this for initialization
	void Start ()
	{
		InitComponent();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateAnim();
	}


	public void SetStage(int Stage)
	{
		_bAnimPlayDone = false;
		elasped_time	= 0.0f;
		cur_idx			= 0;

		InitComponent();
	}

	void UpdateAnim()
	{
		if(Loop == false && _bAnimPlayDone == true)
			return;
	
		elasped_time += Time.deltaTime;

		if(elasped_time > cycle_time)
		{
			// Reset to zero rather than reduced, so at most one step is taken per frame.
			elasped_time = 0;
			++cur_idx;
			// On wrap, a looping animation shows index 0 again; otherwise the material of the last
			// step stays shown.
			if(cur_idx >= MaskTextures.Length)
			{
				if(Loop == false)
				{
					_bAnimPlayDone = true;
				}
				else
				{
					_Renderer.material = MaskTextureMaterial[0];
				}

				elasped_time	= 0.0f;
				cur_idx = 0;
				return;
			}
			_Renderer.material	= MaskTextureMaterial[cur_idx];
		}
	}


	void InitComponent()
	{
		if(_bInitComponent == false)
		{
			mtl				= _Renderer.material;
			// With 4 textures and Speed 1 this is 0.25 seconds per step, and Speed 2 gives 0.5; an
			// empty array with a positive Speed gives infinity, so no step ever occurs.
			cycle_time 		= 1.0f / MaskTextures.Length * Speed;
		
			MaskTextureMaterial = new List<Material>();		
			for(int i = 0; i < MaskTextures.Length; ++i)
			{
				Material new_mtl = new Material(mtl);
				new_mtl.SetTexture("_AlphaTex", MaskTextures[i]);
				
				MaskTextureMaterial.Add(new_mtl);
			}

			_bInitComponent = true;
		}

		if(MaskTextureMaterial.Count > 0)
			_Renderer.material = MaskTextureMaterial[cur_idx];
	}

}
