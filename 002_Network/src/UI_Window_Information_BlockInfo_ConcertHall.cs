/// <summary>
/// An owned concert hall: its owner, grade and admission. A hall nobody owns shows as a plain square.
/// </summary>
public class UI_Window_Information_BlockInfo_ConcertHall : UI_Window_Information_BlockInfo
{
	public UI_Window_Information_BlockInfo_ConcertHall() : base(RenneRa.Window.WindowID.INFORMATION_BLOCK_INFO_CONCERTHALL)
	{
	}

	public override bool SetBlockInfo(BlockBase block)
	{
		BlockNation hall = block as BlockNation;
		if (hall == null || !hall.HasOwner())
			return false;
		base.SetBlockInfo(block);
		SetOwner(block);
		Linker.SetText("Grade_Text", LK("CONCERTHALL_GRADE_" + hall.CH_Grade));
		Linker.SetMoney("Admission_Text", hall.CalMoney_Admission());
		return true;
	}
}
