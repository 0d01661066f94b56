using System.Collections.Generic;
using Singleton.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's render-texture views: for each window that shows a character or a dice, a camera of
/// its own draws the model (GameDB's model name) into a texture that the window's RawImage shows.
/// The views stand apart from each other, below the manager, out of the UI cameras' sight.
/// </summary>
public class LobbyRTMgr : AbstractGlobalInstance<LobbyRTMgr>
{
	public enum LobbyCharacterAnimDef
	{
		EMOTION_IDLE,
		EMOTION_SMILE,
		EMOTION_ANGRY,
		EMOTION_SAD,
	}

	private enum View
	{
		SelectCharacter,
		SelectDice,
		CharacterPreview,
		CharacterPurchase,
		DicePurchase,
		VoicePurchase,
	}

	private class RTView
	{
		public GameObject Root;
		public Camera Camera;
		public GameObject Model;
		public string ModelName;
	}

	private const string ANI_DICE_POWER_UP = "PowerUp";
	private const float VIEW_SPACING = 100f;

	private readonly Dictionary<View, RTView> _views = new Dictionary<View, RTView>();

	public static void CreateInstance()
	{
		// Creates the manager only if none exists, so a second call does nothing.
		if (null == Get())
		{
			GameObject go = new GameObject("_LOBBY_RT_MGR");
			// Views are built below this root. The offset keeps their models away from the rest of
			// the scene.
			go.transform.position = new Vector3(0f, -1000f, 0f);
			go.AddComponent<LobbyRTMgr>();
		}
	}

	#region Character and dice selection
	public void ShowRT_SelectCharacter(bool _is_show)
	{
		// Does nothing until Open has built this view.
		SetActive(View.SelectCharacter, _is_show);
	}

	public void ShowRT_SelectDice(bool _is_show)
	{
		SetActive(View.SelectDice, _is_show);
	}

	public void ChangeViewSelectCharacter(RawImage _image, int _character_id)
	{
		Open(View.SelectCharacter, _image, CharacterModel(_character_id));
	}

	public void ChangeViewSelectDice(RawImage _image, int _dice_id)
	{
		Open(View.SelectDice, _image, DiceModel(_dice_id));
	}

	public void ShowDicePowerUpEffect()
	{
		Play(View.SelectDice, ANI_DICE_POWER_UP);
	}
	#endregion

	#region Windows
	public void OpenCharacterPreviewWindow(RawImage _image, int _character_id)
	{
		Open(View.CharacterPreview, _image, CharacterModel(_character_id));
	}

	public void CloseCharacterPreviewWindow()
	{
		Close(View.CharacterPreview);
	}

	public void PlayAni_CharacterPreviewWindow(LobbyCharacterAnimDef _ani)
	{
		// The clip name is the enum member's name, for example "EMOTION_SMILE".
		Play(View.CharacterPreview, _ani.ToString());
	}

	public void OpenCharacterPurchaseWindow(RawImage _image, int _character_id)
	{
		Open(View.CharacterPurchase, _image, CharacterModel(_character_id));
	}

	public void CloseCharacterPurchaseWindow()
	{
		Close(View.CharacterPurchase);
	}

	public void OpenDicePurchaseWindow(RawImage _image, int _dice_id)
	{
		Open(View.DicePurchase, _image, DiceModel(_dice_id));
	}

	public void CloseDicePurchaseWindow()
	{
		Close(View.DicePurchase);
	}

	public void OpenVoicePurchaseWindow(RawImage _image, int _character_id)
	{
		Open(View.VoicePurchase, _image, CharacterModel(_character_id));
	}

	public void CloseVoicePurchaseWindow()
	{
		Close(View.VoicePurchase);
	}
	#endregion

	private static string CharacterModel(int _character_id)
	{
		GDS_ClientDefine.GDS_Character row = common.GameDB.instance.FindCharacter(_character_id);
		// An unknown id gives an empty name, which clears the view in Open.
		return null != row ? row.ModelName : string.Empty;
	}

	private static string DiceModel(int _dice_id)
	{
		GDS_ClientDefine.GDS_Dice row = common.GameDB.instance.FindDice(_dice_id);
		return null != row ? row.ModelName : string.Empty;
	}

	/// <summary>
	/// The texture keeps the image's aspect at 512 wide; the model is loaded again only when it
	/// changes. An unknown id leaves the view empty.
	/// </summary>
	private void Open(View _view, RawImage _image, string _model_name)
	{
		RTView view = GetView(_view);
		view.Root.SetActive(true);

		// With a null image the view keeps the texture it already had.
		if (null != _image)
		{
			Vector2 size = _image.rectTransform.sizeDelta;
			// The width is fixed at 512 and the height keeps the image's aspect. For example, a
			// 400x300 image gives 300*512/400 = 384. A zero width, or a height that works out to
			// 0, gives 512.
			int height = 0 < size.x ? (int)(size.y * 512f / size.x) : 512;
			view.Camera.targetTexture = new RenderTexture(512, 0 < height ? height : 512, 16, RenderTextureFormat.ARGB32);
			_image.texture = view.Camera.targetTexture;
		}

		// Reopening with the same model keeps the model instance. Close does not destroy the
		// model, so reopening after Close reuses it.
		if (view.ModelName != _model_name)
		{
			// The old model goes even when the new name is empty or its prefab fails to load,
			// which leaves the view empty.
			if (null != view.Model)
				Destroy(view.Model);
			view.Model = null;
			view.ModelName = _model_name;

			if (false == string.IsNullOrEmpty(_model_name))
			{
				GameObject prefab = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, _model_name);
				if (null != prefab)
					view.Model = Instantiate(prefab, view.Root.transform) as GameObject;
			}
		}
	}

	private void Close(View _view)
	{
		RTView view;
		if (_views.TryGetValue(_view, out view))
		{
			// The view and its model stay in _views, so a later Open uses them again.
			view.Root.SetActive(false);
			view.Camera.targetTexture = null;
		}
	}

	private void SetActive(View _view, bool _is_active)
	{
		RTView view;
		if (_views.TryGetValue(_view, out view))
			view.Root.SetActive(_is_active);
	}

	private void Play(View _view, string _ani_name)
	{
		RTView view;
		// Does nothing if the view was never opened, has no model, or the model has no Animation.
		if (_views.TryGetValue(_view, out view) && null != view.Model)
		{
			Animation ani = view.Model.GetComponentInChildren<Animation>();
			if (null != ani)
				ani.Play(_ani_name);
		}
	}

	private RTView GetView(View _view)
	{
		RTView view;
		if (false == _views.TryGetValue(_view, out view))
		{
			view = new RTView();
			view.Root = new GameObject("RT_" + _view);
			view.Root.transform.SetParent(transform, false);
			// Each view sits 100 units apart along x. For example, DicePurchase (index 4) sits at
			// x = 400, so cameras do not see each other's models.
			view.Root.transform.localPosition = new Vector3((int)_view * VIEW_SPACING, 0f, 0f);

			GameObject goCamera = new GameObject("RT_Camera");
			goCamera.transform.SetParent(view.Root.transform, false);
			// Local placement of the camera relative to the model root.
			goCamera.transform.localPosition = new Vector3(0f, 1f, -5f);
			view.Camera = goCamera.AddComponent<Camera>();
			view.Camera.clearFlags = CameraClearFlags.SolidColor;
			// A clear colour with zero alpha leaves the RawImage transparent around the model.
			view.Camera.backgroundColor = new Color(0f, 0f, 0f, 0f);

			_views.Add(_view, view);
		}
		return view;
	}
}
