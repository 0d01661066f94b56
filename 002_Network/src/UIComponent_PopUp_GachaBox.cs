using UnityEngine;

/// <summary>
/// The box a gacha opens, drawn for the kind of pack bought.
/// </summary>
public class UIComponent_PopUp_GachaBox : UILinker
{
	public void Init(GDE_ShopGachaType _gacha_type)
	{
		LinkAllComponent();
		Helper_Linker.ToggleLinkedObject(this, "Box", _gacha_type.ToString());
	}
}
