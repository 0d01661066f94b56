using UnityEngine;

/// <summary>
/// An SM card's face (a CEO, fortune or misfortune card) in the game's windows.
/// </summary>
public class UIComponent_SMCard : MonoBehaviour
{
	protected UILinker Linker;
	CallbackInt OnClick;

	public int SMCardID { get; private set; }

	/// <summary>
	/// Only this factory links the Linker. A card made any other way has a null Linker and shows no
	/// name.
	/// </summary>
	public static UIComponent_SMCard CreateComponenet(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_SMCard"));
		go.transform.SetParent(parent, false);
		UIComponent_SMCard card = go.GetComponent<UIComponent_SMCard>();
		card.Linker = go.GetComponent<UILinker>();
		card.Linker.LinkAllComponent();
		return card;
	}

	public void SetSMCard(int SMCardID, CallbackInt OnClick = null)
	{
		this.SMCardID = SMCardID;
		this.OnClick = OnClick;
		GDS_ClientDefine.GDS_SMCard db = common.util.singleton<common.GameDB>.instance.FindSMCard(SMCardID);
		// An unknown card or skill leaves the name text as it was, but SMCardID and the click
		// callback are still replaced.
		GDS_ClientDefine.GDS_SMCardSkill skill = (db == null) ? null : common.util.singleton<common.GameDB>.instance.FindSMCardSkill(db.SkillID);
		if (skill != null && Linker != null)
			Linker.SetText("Name_Text", UIUtility.GetSMCard_Name_LK(skill.Name));
	}

	public void OnBtnClick_Card()
	{
		// The callback receives this card's ID.
		if (OnClick != null)
			OnClick(SMCardID);
	}
}
