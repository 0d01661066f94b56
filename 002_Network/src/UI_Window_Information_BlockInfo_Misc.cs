/// <summary>
/// Any other square: its name and what it does.
/// </summary>
public class UI_Window_Information_BlockInfo_Misc : UI_Window_Information_BlockInfo
{
	public UI_Window_Information_BlockInfo_Misc() : base(RenneRa.Window.WindowID.INFORMATION_BLOCK_INFO_MISC)
	{
	}

	public override bool SetBlockInfo(BlockBase block)
	{
		base.SetBlockInfo(block);
		Linker.SetText("Desc_Text", LK(block.GetDB().DisplayName + "_DESC"));
		return true;
	}
}
