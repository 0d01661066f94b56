/*
 * Makes one copy of the renderer's material for each entry in AnimTextures, with that texture as
 * _MainTex, and steps the renderer through the copies every cycle_time seconds. The copies are
 * built once; SetStage, whose argument is unused, clears the done flag, returns to index 0 and
 * reapplies that copy through InitComponent.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("RenneRa/Graphic/TextureAnim")]
public class GraphicComponent_TextureAnim : MonoBehaviour {
	public Texture[] AnimTextures;
	public bool		Loop;

	private Material mtl;
	List<Material>	AnimTextureMaterial;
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
			// Set to zero, not reduced by cycle_time, so a long frame still advances only one
			// step.
			elasped_time = 0;
			++cur_idx;
			// The last frame stays shown after a non-looping run, because index 0 is only applied
			// on wrap when looping.
			if(cur_idx >= AnimTextures.Length)
			{
				if(Loop == false)
				{
					_bAnimPlayDone = true;
				}

				elasped_time	= 0.0f;
				cur_idx = 0;
				if(Loop)
					_Renderer.material	= AnimTextureMaterial[cur_idx];
				return;
			}
			_Renderer.material	= AnimTextureMaterial[cur_idx];
		}
	}




	void InitComponent()
	{
		if(_bInitComponent == false)
		{
			mtl				= _Renderer.material;
			// Step length grows with Speed: 5 textures at Speed 1 give 0.2 seconds, and at Speed
			// 0.5 give 0.1.
			cycle_time 		= 1.0f / AnimTextures.Length * Speed;
		
			AnimTextureMaterial = new List<Material>();		
			for(int i = 0; i < AnimTextures.Length; ++i)
			{
				Material new_mtl = new Material(mtl);
				new_mtl.SetTexture("_MainTex", AnimTextures[i]);
				
				AnimTextureMaterial.Add(new_mtl);
			}

			_bInitComponent = true;
		}

		if(AnimTextureMaterial.Count > 0)
			_Renderer.material = AnimTextureMaterial[cur_idx];
	}

}
