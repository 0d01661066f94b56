using UnityEngine;

/// <summary>
/// The tax bank's money, kept up to date while the game runs.
/// </summary>
public class UIComponent_HUD_AlwaysOnWindow_TaxBankMoney : MonoBehaviour
{
	/// <summary>
	/// -1 makes the first frame with a game status draw the value, unless the bank holds -1.
	/// </summary>
	long Shown = -1;

	public static UIComponent_HUD_AlwaysOnWindow_TaxBankMoney CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_HUD_AlwaysOnWindow_TaxBankMoney"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_HUD_AlwaysOnWindow_TaxBankMoney>();
	}

	void Update()
	{
		GameManager mgr = AbstractGlobalInstance<GameManager>.Get();
		// Redraws only when the amount changes. Frames without a game or status are skipped.
		if (mgr == null || mgr.GameStatus == null || mgr.GameStatus.GetTaxBankMoney() == Shown)
			return;
		Shown = mgr.GameStatus.GetTaxBankMoney();
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetMoney("TaxBank_Text", Shown);
	}
}
