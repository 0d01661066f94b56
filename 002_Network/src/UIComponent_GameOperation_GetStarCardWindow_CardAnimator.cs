using UnityEngine;

/// <summary>
/// One star card dealt to a player: it flies in (Get), shows, and flies to his hand (Hide).
/// </summary>
public class UIComponent_GameOperation_GetStarCardWindow_CardAnimator : MonoBehaviour
{
	const string ANI_GET = "GetStarCard_Get";
	const string ANI_HIDE = "GetStarCard_Hide";

	UIComponent_StarCard Card;
	bool GetStarted, HideStarted;

	public void SetCardInfo(long UserID, long StarCardInstID)
	{
		if (Card == null)
			Card = UIComponent_StarCard.CreateComponent(transform);
		Card.SetOwnedStarCard(UserID, StarCardInstID);
		// Both flags are reset, so each done check stays false until its own animation has been
		// started.
		GetStarted = HideStarted = false;
	}

	public void StartAni_Get()
	{
		GetStarted = true;
		AnimationUtil.PlayAnimation(GetComponent<Animation>(), ANI_GET, WrapMode.Once);
	}

	public void StartAni_Hide()
	{
		HideStarted = true;
		AnimationUtil.PlayAnimation(GetComponent<Animation>(), ANI_HIDE, WrapMode.Once);
	}

	public bool IsAniDone_Get()
	{
		return GetStarted && !AnimationUtil.IsPlayingAnimation(GetComponent<Animation>(), ANI_GET);
	}

	public bool IsAniDone_Hide()
	{
		// Hide can be checked alone. It does not need Get to have run or finished.
		return HideStarted && !AnimationUtil.IsPlayingAnimation(GetComponent<Animation>(), ANI_HIDE);
	}
}
