using UnityEngine;

/// <summary>
/// The extra gold a game paid.
/// </summary>
public class UIComponent_GameStep_ExtraReward_Gold : MonoBehaviour
{
	CallbackEmpty OnTouch;

	public static UIComponent_GameStep_ExtraReward_Gold CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_GameStep_ExtraReward_Gold"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_GameStep_ExtraReward_Gold>();
	}

	public void SetupInfo(long Gold, CallbackEmpty OnTouch)
	{
		// A touch before SetupInfo, or with a null handler, does nothing.
		this.OnTouch = OnTouch;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		// The amount is shown as passed, without checks.
		linker.SetMoney("Gold_Text", Gold);
	}

	public void OnBtnClick_Touch()
	{
		if (OnTouch != null)
			OnTouch();
	}
}
