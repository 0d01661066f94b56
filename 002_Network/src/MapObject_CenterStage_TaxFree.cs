using GDE_MapObjectType = GDS_ClientDefine.GDE_MapObjectType;

/// <summary>
/// The centre stage of the tax-free chance: shows the dice number that wins the tax bank.
/// </summary>
public class MapObject_CenterStage_TaxFree : MapObjectBase
{
	public int DiceNo { get; private set; }

	public override GDE_MapObjectType MapObjectType
	{
		get { return GDE_MapObjectType.CENTER_STAGE_TAXFREE; }
	}

	public void OpenStage(int TaxFreeDiceNo)
	{
		DiceNo = TaxFreeDiceNo;
	}

	// A chance already open when the game starts (a re-entered game) opens the stage again.
	public bool OnStartGame_TaxFree()
	{
		int dice_no = Status.Global.tax_free_chance_stage_dice_no;
		if (dice_no <= 0)
			return false;
		OpenStage(dice_no);
		return true;
	}
}
