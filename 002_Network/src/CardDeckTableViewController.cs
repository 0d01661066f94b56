/*
 * Table view over UIComponent_OwnedDeck data; LoadData recomputes content size, and every cell
 * keeps the base class height.
 */
using UnityEngine;

public class CardDeckTableViewController : TableViewController<UIComponent_OwnedDeck>
{
	private void LoadData()
    {
		UpdateContentSize();
	}

	protected override float CellHeightAtIndex(int index)
    {
		if (index >= 0 && index <= TableData.Count - 1)
        {
        }

		return base.CellHeightAtIndex(index);
	}
}
