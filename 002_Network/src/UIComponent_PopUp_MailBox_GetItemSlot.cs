/*
 * Fills a mailbox reward row with a localized reward name, a formatted amount and the matching
 * reward icon.
 */
using UnityEngine;
using System.Text;

public class UIComponent_PopUp_MailBox_GetItemSlot : ScrollListItem
{
	public void Init(GDE_RewardType _type, int _id, int _count, int _value)
	{
		StringBuilder ValueText = new StringBuilder();
		// The text takes the form "<local name> x <amount>".
		ValueText.AppendFormat("{0} x {1}", UIUtility.GetRewardType_LocalName(_type, _count, _id, _value), UIUtility.Util_MakeMoneyString(_type, _count));
		Helper_Linker.SetText(this, "Value_Text", ValueText.ToString());

		Helper_Linker.SetSprite(this, "MailItem_Icon", UIUtility.LoadSprite_RewardType(_type, _id, _value));
	}
}
