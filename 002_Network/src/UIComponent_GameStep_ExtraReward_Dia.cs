using UnityEngine;

/// <summary>
/// The extra dia a game paid.
/// </summary>
public class UIComponent_GameStep_ExtraReward_Dia : MonoBehaviour
{
	CallbackEmpty OnTouch;

	public static UIComponent_GameStep_ExtraReward_Dia CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_GameStep_ExtraReward_Dia"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_GameStep_ExtraReward_Dia>();
	}

	public void SetupInfo(int Dia, CallbackEmpty OnTouch)
	{
		// A touch before SetupInfo, or with a null handler, does nothing.
		this.OnTouch = OnTouch;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		// The amount is shown as passed, without checks.
		linker.SetMoney("Dia_Text", Dia);
	}

	public void OnBtnClick_Touch()
	{
		if (OnTouch != null)
			OnTouch();
	}
}
