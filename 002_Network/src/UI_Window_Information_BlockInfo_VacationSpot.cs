/// <summary>
/// An owned resort: its owner and what a stay costs.
/// </summary>
public class UI_Window_Information_BlockInfo_VacationSpot : UI_Window_Information_BlockInfo
{
	public UI_Window_Information_BlockInfo_VacationSpot() : base(RenneRa.Window.WindowID.INFORMATION_BLOCK_INFO_VACATION_SPOT)
	{
	}

	public override bool SetBlockInfo(BlockBase block)
	{
		if (!block.HasOwner())
			return false;
		base.SetBlockInfo(block);
		SetOwner(block);
		Linker.SetMoney("Price_Text", AbstractGlobalInstance<GameManager>.Get().MoneyCalculator.CalMoney_VC_BuildPrice(block.BlockID));
		return true;
	}
}
