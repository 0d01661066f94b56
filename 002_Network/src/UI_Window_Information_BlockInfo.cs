/// <summary>
/// Base of the windows a touched square opens; closing one lets the next touch open another.
/// </summary>
public class UI_Window_Information_BlockInfo : UI_Window_Information
{
	public BlockBase Block { get; private set; }

	public UI_Window_Information_BlockInfo(RenneRa.Window.WindowID WndID) : base(WndID)
	{
		ShowTime = 0f;
	}

	public override void HideWindow(bool isAnimation)
	{
		base.HideWindow(isAnimation);
		AbstractGlobalInstance<GameUI>.Get().SetClosedBlockInfoWindow();
	}

	public virtual bool SetBlockInfo(BlockBase block)
	{
		Block = block;
		Linker.SetText("BlockName_Text", UIUtility.GetBlock_Name_LK(block.GetDB().DisplayName));
		return true;
	}

	protected void SetOwner(BlockBase block)
	{
		GamePlayer owner = block.Owner;
		Linker.SetText("Owner_Text", (owner == null) ? "" : owner.Name);
	}
}
