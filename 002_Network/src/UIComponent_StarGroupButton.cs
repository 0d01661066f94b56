/*
 * Drives one star group tab that swaps between an On and an Off child and reports clicks with its
 * group. SetBtnClickHandler stores the group, loads its logo into both children and keeps the
 * callback; OnSelectChanged turns the button on only when the selected group matches its own.
 */
using UnityEngine;

using Singleton.Data;

[AddComponentMenu("RenneRa/UIComponent/StarGroupButton")]
public class UIComponent_StarGroupButton : MonoBehaviour
{
	Transform Root_On;
	Transform Root_Off;
	protected CallbackInt BtnClickHandler;

	public GDE_StarGroup Group { get; protected set; }

	void Awake()
	{
		Root_On = transform.FindChild("On");
		Root_Off = transform.FindChild("Off");

		// Every button starts in the Off state until a selection is broadcast.
		Toggle(false);
	}

	public void OnSelectChanged(GDE_StarGroup g)
	{
		Toggle(this.Group == g);
	}

	void Toggle(bool IsOn)
	{
		Root_On.gameObject.SetActive(IsOn);
		Root_Off.gameObject.SetActive(!IsOn);
	}

	void SetGroup(GDE_StarGroup g)
	{
		Group = g;

		GDS_ClientDefine.GDS_StarGroup starGroup	= common.util.singleton<common.GameDB>.instance.FindStarGroup(Group);

		// If the group is missing from the database, Group is still set but both logos keep their
		// previous sprites.
		if( null != starGroup )
		{
			string logoPath	= starGroup.LogoPath;

			Root_On.  FindChild("Team_Logo").GetComponent<UnityEngine.UI.Image>().sprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_FRAME, logoPath);
			Root_Off. FindChild("Team_Logo").GetComponent<UnityEngine.UI.Image>().sprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_FRAME, logoPath);
		}
	}

	public void OnBtnClicked()
	{
		// The group travels as an int, so the handler has to cast it back.
		if (BtnClickHandler != null)
			BtnClickHandler((int)Group);
	}

	public void SetBtnClickHandler(CallbackInt BtnCLK_Handler, GDE_StarGroup g)
	{
		SetGroup(g);

		BtnClickHandler = BtnCLK_Handler;
	}

	public static UIComponent_StarGroupButton CreateComponent(Transform parent)
	{
		GameObject resObj = UIUtility.CreateComponent_OutGame("UIComponent_StarGroupButton");
		GameObject inst = GameObject.Instantiate(resObj) as GameObject;

		inst.transform.localScale = resObj.transform.localScale;
		inst.transform.localPosition = Vector3.zero;
		inst.transform.SetParent(parent, false);

		return inst.GetComponent<UIComponent_StarGroupButton>();
	}
}
