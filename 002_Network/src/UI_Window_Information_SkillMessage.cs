using common.logic.game;

/// <summary>
/// Names the star card or SM card skill that just went off.
/// </summary>
public class UI_Window_Information_SkillMessage : UI_Window_Information
{
	public UI_Window_Information_SkillMessage() : base(RenneRa.Window.WindowID.INFORMATION_SKILL_MESSAGE)
	{
	}

	public void SetMessage_StarCard(int skillID, SkillActionResult skillResult, GDE_StarCardGrade starcardGrade)
	{
		GDS_ClientDefine.GDS_StarCardSkill skill = common.util.singleton<common.GameDB>.instance.FindStarCardSkill_Main(skillID);
		// An unknown skill falls back to the key "SKILL_" plus its ID, for example 12 becomes
		// "SKILL_12", still passed through LK.
		Linker.SetText("Message_Text", LK((skill == null) ? "SKILL_" + skillID : skill.Name));
	}

	public void SetMessage_SMCard(int skillID, SkillActionResult skillResult)
	{
		GDS_ClientDefine.GDS_SMCardSkill skill = common.util.singleton<common.GameDB>.instance.FindSMCardSkill(skillID);
		Linker.SetText("Message_Text", LK((skill == null) ? "SKILL_" + skillID : skill.Name));
	}
}
