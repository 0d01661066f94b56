/*
 * Shows a 3D preview of one dice in a render texture, with its localized name and a replay button.
 * Awake instantiates the renderer prefab once, parents it under WindowOutGameManager and binds it
 * to rImage, leaving it inactive. Init activates the renderer and loads the chosen dice, and
 * HideWindow stops the dice and deactivates the renderer again.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa.ClientDefine;
using RenneRa.Window;

public class UI_Window_RelatedCharacter_DicePreview : UI_Window_RelatedCharacter 
{
	public Text				titleText;
	public RawImage			rImage;
	public GameObject		renderPrefab;

	private UIComponent_PopUp_DicePreview_Renderer  _previewRenderer;

    private int             _diceID;

	public UI_Window_RelatedCharacter_DicePreview() :
        base(WindowID.RELATED_CHARACTER_WINDOW_DICE_PREVIEW)
    {
    }

    private void Awake()
    {
		if(null == _previewRenderer)
		{
			GameObject renderObj = Object.Instantiate(renderPrefab) as GameObject;
			if(null != renderObj)
			{
				Vector3 pos		= Vector3.zero;
				// These values are set before SetParent. SetParent keeps world placement by
				// default, so (-200, 0, 0) ends up as the renderer's world position.
				pos.x			= -200;
				renderObj.transform.localPosition	= pos;
				renderObj.transform.localScale	= Vector3.one;
				renderObj.transform.SetParent(AbstractGlobalInstance<WindowOutGameManager>.Get().transform);
                
				_previewRenderer				= renderObj.GetComponent<UIComponent_PopUp_DicePreview_Renderer>();
				_previewRenderer.SetTexture(rImage);
				renderObj.SetActive(false);
			}
		}
    }

	public override void HideWindow(bool isAnimation)
	{
		if(null != _previewRenderer)
		{
			_previewRenderer.HideDice();
			Helper_UI.SetActive(_previewRenderer.gameObject, false);
		}
		base.HideWindow(isAnimation);
	}

	public void Init(int _dice_id)
	{
		// For an unknown ID, nothing changes, and _diceID keeps the last valid dice.
		GDS_ClientDefine.GDS_Dice dice = common.util.singleton<common.GameDB>.instance.FindDice(_dice_id);
		if(null != dice)
		{
            _diceID = _dice_id;
            if (null != titleText)
            {
                // The title key is "DICE_NAME_" followed by the dice's Name.
                titleText.text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("DICE_NAME_" + dice.Name);
            }
			if(null != _previewRenderer)
			{
				Helper_UI.SetActive(_previewRenderer.gameObject, true);
				_previewRenderer.Init(dice.ModelName, dice.ID);
			}
		}
	}

    public void OnBtnClick_Replay()
    {
        if(null != _previewRenderer)
        {
            // Replay uses the dice ID stored by the last successful Init.
            _previewRenderer.PlayDice(_diceID);
        }
    }

    public void OnBtnClick_Confirm()
    {
        HideWindow(true);
    }
}
