using UnityEngine;

/// <summary>
/// A star card in the card deck window, shared by the deck slots and the owned cards. Pressed once
/// it is selected; pressed again while selected it starts a change, which the deck window carries
/// out on the slot pressed next.
/// </summary>
public abstract class UIComponent_DeckCard : UILinker
{
	public enum CardDeckState
	{
		NORMAL,
		SELECT,
		CHANGE
	}

	public Transform WindowFrame;

	protected UIComponent_StarCard_S StarCard;
	protected CallbackLong OnActiveChangeCardDeck;
	protected CallbackEmpty OnReleaseSelectedAllCardDeck;

	public long StarCardUID { get; protected set; }

	public CardDeckState CurrentState { get; private set; }

	protected virtual void Awake()
	{
		LinkAllComponent();
		if (null == WindowFrame)
		{
			WindowFrame = transform;
		}
		StarCard = UIComponent_StarCard_S.CreateComponent(WindowFrame);
	}

	public void SetToggleLinkedObject(string _tag_name)
	{
		Helper_Linker.ToggleLinkedObject(this, "State", _tag_name);
	}

	public void SetCardDeckState(CardDeckState _state)
	{
		CurrentState = _state;
		SetToggleLinkedObject(_state == CardDeckState.SELECT ? "Select" : (_state == CardDeckState.CHANGE ? "Change" : "Normal"));
	}

	/// <summary>
	/// The upgrade mark shows while the card has enough stack and gold for its next grade.
	/// </summary>
	public void SetButtonState()
	{
		bool upgradable = 0 != StarCardUID && LobbyManager.Get().LobbyStatus.IsUpgradeEnabledStarCard(StarCardUID);
		Helper_Linker.SetActiveLinkedGO(this, "Upgrade_Mark", upgradable);
	}

	public Vector3 GetTopPosition()
	{
		return WindowFrame.position + new Vector3(0f, FrameHeight() * 0.5f, 0f);
	}

	public Vector3 GetBottomPosition()
	{
		return WindowFrame.position - new Vector3(0f, FrameHeight() * 0.5f, 0f);
	}

	public void SetEventHandler_ActiveChangeCardDeck(CallbackLong _handler)
	{
		OnActiveChangeCardDeck = _handler;
	}

	public void SetEventHandler_ReleaseSelectedAllCardDeck(CallbackEmpty _handler)
	{
		OnReleaseSelectedAllCardDeck = _handler;
	}

	protected void ShowCard(long _starcard_uid)
	{
		StarCardUID = _starcard_uid;
		if (0 == _starcard_uid)
		{
			Helper_UI.SetActive(StarCard, false);
			return;
		}
		StarCard.SetOwnedDeck(_starcard_uid);
		Helper_UI.SetActive(StarCard, true);
	}

	/// <summary>
	/// Normal: every other card is released and this one selected. Selected: the change starts.
	/// </summary>
	public virtual void OnBtnClick_Card()
	{
		if (CurrentState == CardDeckState.NORMAL)
		{
			if (null != OnReleaseSelectedAllCardDeck)
				OnReleaseSelectedAllCardDeck();
			SetCardDeckState(CardDeckState.SELECT);
		}
		else if (CurrentState == CardDeckState.SELECT && 0 != StarCardUID)
		{
			if (null != OnActiveChangeCardDeck)
				OnActiveChangeCardDeck(StarCardUID);
		}
	}

	// The picked card's view, where its upgrade and promotion start.
	public void OnBtnClick_Information()
	{
		if (0 != StarCardUID)
			LobbyUI.Get().RelatedCardDeckUI_ShowStarCardInformation(StarCardUID);
	}

	private float FrameHeight()
	{
		RectTransform rect = WindowFrame as RectTransform;
		return (null != rect) ? rect.rect.height : 0f;
	}
}
