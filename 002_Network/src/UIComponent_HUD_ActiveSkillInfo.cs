using UnityEngine;

/// <summary>
/// Over a concert hall whose star card's active skill can go off with this throw.
/// </summary>
public class UIComponent_HUD_ActiveSkillInfo : MonoBehaviour
{
	public int BlockID { get; private set; }
	public int SkillID { get; private set; }

	public void SetActiveSkillInfo(int BlockID, int SkillID, GDE_StarCardGrade Grade)
	{
		this.BlockID = BlockID;
		this.SkillID = SkillID;
		transform.position = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(BlockID).transform.position;
		GDS_ClientDefine.GDS_StarCardSkill skill = common.util.singleton<common.GameDB>.instance.FindStarCardSkill_UIMain(SkillID);
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Skill_Text", (skill == null) ? "" : Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(skill.Name));
	}
}
