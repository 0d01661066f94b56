using UnityEngine;

/// <summary>
/// The SM card a player draws, turned over.
/// </summary>
public class UIComponent_GameOperation_GetSMCardWindow_CardAnimator : MonoBehaviour
{
	const string ANI_GET = "GetSMCard_Get";

	UIComponent_SMCard Card;
	bool Started;

	public void SetCardInfo(long UserID, int SMCardID)
	{
		// The card is created once and reused by later calls.
		if (Card == null)
			Card = UIComponent_SMCard.CreateComponenet(transform);
		Card.SetSMCard(SMCardID, null);
		// Stays false until StartAni, so IsAniDone is false before the card has played.
		Started = false;
	}

	public void StartAni()
	{
		Started = true;
		AnimationUtil.PlayAnimation(GetComponent<Animation>(), ANI_GET, WrapMode.Once);
	}

	public bool IsAniDone()
	{
		return Started && !AnimationUtil.IsPlayingAnimation(GetComponent<Animation>(), ANI_GET);
	}
}
