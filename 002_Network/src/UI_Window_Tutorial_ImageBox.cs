using UnityEngine;

/// <summary>
/// A picture the tutorial explains a rule with.
/// </summary>
public class UI_Window_Tutorial_ImageBox : MonoBehaviour
{
	public string ImageName { get; private set; }

	public static UI_Window_Tutorial_ImageBox CreateWindow(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateWindow_Ingame("UI_Window_Tutorial_ImageBox"));
		go.transform.SetParent(parent, false);
		// The box is created hidden, and SetImage does not show it.
		go.SetActive(false);
		return go.GetComponent<UI_Window_Tutorial_ImageBox>();
	}

	public void SetImage(string ImageName)
	{
		this.ImageName = ImageName;
		UILinker linker = GetComponent<UILinker>();
		// Linking runs on every SetImage call, since no factory links it ahead of time.
		linker.LinkAllComponent();
		linker.SetSprite("Tutorial_Img", Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_GUIDE, ImageName));
	}
}
