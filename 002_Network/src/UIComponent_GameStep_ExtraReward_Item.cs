using UnityEngine;

/// <summary>
/// The extra item a game paid.
/// </summary>
public class UIComponent_GameStep_ExtraReward_Item : MonoBehaviour
{
	CallbackEmpty OnTouch;

	public static UIComponent_GameStep_ExtraReward_Item CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_GameStep_ExtraReward_Item"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_GameStep_ExtraReward_Item>();
	}

	public void SetupInfo(int ItemID, GDE_ItemGrade Grade, int Count, CallbackEmpty OnTouch)
	{
		this.OnTouch = OnTouch;
		// The item is looked up by id and grade together. With no match the name is blank, but the
		// count is still shown.
		GDS_ClientDefine.GDS_CharacterItem item = common.util.singleton<common.GameDB>.instance.FindItem(ItemID, Grade);
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Name_Text", (item == null) ? "" : Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(item.InName));
		linker.SetText("Count_Text", Count.ToString());
	}

	public void OnBtnClick_Touch()
	{
		if (OnTouch != null)
			OnTouch();
	}
}
