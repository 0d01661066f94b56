using UnityEngine;

/// <summary>
/// The total of a throw, shown for a moment over the board; doubles are marked.
/// </summary>
public class UIComponent_GameOperation_DisplayDiceNumberWindow_DiceResultInfo : MonoBehaviour
{
	public float ShowTime = 1.0f;

	public int DiceTotal { get; private set; }
	public bool IsDouble { get; private set; }

	CallbackEmpty OnComplete;
	float HideAt;

	public void StartAnim(long Who, int Dice1, int Dice2, bool DiceControl, bool TaxFree, CallbackEmpty OnComplete)
	{
		// Dice of 3 and 3 give a total of 6, marked as a double.
		DiceTotal = Dice1 + Dice2;
		IsDouble = Dice1 == Dice2;
		this.OnComplete = OnComplete;
		// ShowTime is counted in seconds from this call.
		HideAt = Time.time + ShowTime;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("DiceNumber_Text", DiceTotal.ToString());
		linker.SetActiveLinkedGO("Double", IsDouble);
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (OnComplete != null && Time.time >= HideAt)
		{
			// Cleared before the call so it runs once. A new throw started from inside it keeps
			// its own callback.
			CallbackEmpty done = OnComplete;
			OnComplete = null;
			gameObject.SetActive(false);
			done();
		}
	}
}
