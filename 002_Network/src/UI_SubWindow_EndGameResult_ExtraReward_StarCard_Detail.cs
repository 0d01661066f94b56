/*
 * Shows one star card reward in a sub-window. CreateSubWindow instantiates the prefab under a
 * parent. Awake finds the Holder child and builds a star card component inside it. SetWindowData
 * then fills that card by ID and shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using protocol;
using common;
using common.logic.game;
using common.protocol.g2c;
using common.dto.game;
using ScriptableObjectClass.task;
using Singleton.Data;
using Singleton.Component;
using Singleton.Sound;
using SPFefects;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Tools;

public class UI_SubWindow_EndGameResult_ExtraReward_StarCard_Detail
	: SubWindowBase
{

	#region Variables
	protected Transform		Holder;
	protected UIComponent_StarCard StarCard;
	#endregion

	#region Member Variables
	protected CallbackEmpty		OnClickHandler_Confirm;
	#endregion

	#region Initialize
	void Awake()
	{
		this.Holder = base.transform.FindChild("Holder");

		AttachComponent();
	}
	#endregion

	#region SetWindowData
    public void SetWindowData(int starcardID)
    {
        // The grade is fixed to RARE here rather than taken from the caller. StarCard only exists
        // once Awake has run, so this call must come after creation.
        this.StarCard.SetNotOwnedStarCard_ForReward(starcardID, GDE_StarCardGrade.RARE);
        this.StarCard.gameObject.SetActive(true);
    }

	public void SetWindowButtonHandler( CallbackEmpty OnClick_Confirm_Handler ) {
		OnClickHandler_Confirm = OnClick_Confirm_Handler;
	}
	#endregion

	#region UI Event Methods
	public void OnClick_Confirm()
	{
		if( OnClickHandler_Confirm != null ) {
			OnClickHandler_Confirm();
			// Clearing the handler after the call turns later clicks into no-ops until
			// SetWindowButtonHandler supplies a new one.
			OnClickHandler_Confirm = null;
		}
	}
	#endregion

	#region AttachComponent
	private void AttachComponent()
	{
		StarCard = UIComponent_StarCard.CreateComponent(Holder);
	}
	#endregion

	#region Create
	public static UI_SubWindow_EndGameResult_ExtraReward_StarCard_Detail CreateSubWindow(Transform parent)
	{
		GameObject goSubWindowPrefab = UIUtility.CreateWindow_Ingame("UISubWindow_EndGameResult_ExtraReward_StarCard_Detail");		
		GameObject goSubWindow = (GameObject)GameObject.Instantiate(goSubWindowPrefab);

		UI_SubWindow_EndGameResult_ExtraReward_StarCard_Detail	subWindow = goSubWindow.GetComponent<UI_SubWindow_EndGameResult_ExtraReward_StarCard_Detail>();

		// Scale is copied from the prefab. SetParent with false keeps these local values as they
		// are instead of converting them from world space.
		goSubWindow.transform.localScale = goSubWindowPrefab.transform.localScale;
		goSubWindow.transform.localPosition = Vector3.zero;
		goSubWindow.transform.SetParent(parent, false);
		goSubWindow.SetActive(true);

		return subWindow;
	}
	#endregion
}
