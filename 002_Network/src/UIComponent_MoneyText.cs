using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An amount of money on a Text beside it: with commas, in short notation, or counted up to a new
/// amount over a few frames.
/// </summary>
public class UIComponent_MoneyText : MonoBehaviour
{
	public enum MoneyFrontSpecialSymbols
	{
		NONE,
		ADDITION,
		SUBTRACTION
	}

	public MoneyFrontSpecialSymbols CurrentMoneyFrontSpecialSymbols = MoneyFrontSpecialSymbols.NONE;

	private Text _linkedText;

	private long _fromMoney;
	private long _toMoney;
	private float _aniDelay;
	private float _aniDuration;
	private float _aniTime;
	private bool _aniNotation;
	private bool _isAni;
	private CallbackEmpty _onAniDone;

	public long Money { get; private set; }

	public Text LinkedText
	{
		get
		{
			if (null == _linkedText)
			{
				_linkedText = GetComponent<Text>();
				if (null == _linkedText)
					_linkedText = gameObject.AddComponent<Text>();
			}
			return _linkedText;
		}
	}

	public void SetMoney(long _money)
	{
		_isAni = false;
		Money = _money;
		LinkedText.text = FrontSymbol() + UIUtility.Util_MakeMoneyString_InsertComma(_money);
	}

	/// <summary>
	/// Text already made (a store's price in its own currency); the amount is left as it was.
	/// </summary>
	public void SetMoney(string _money)
	{
		_isAni = false;
		LinkedText.text = _money ?? string.Empty;
	}

	public void SetMoney_Notation(long _money)
	{
		_isAni = false;
		Money = _money;
		LinkedText.text = FrontSymbol() + UIUtility.Util_MakeMoneyString_Simple(_money);
	}

	/// <summary>
	/// Real-money prices keep their digits; the others are shortened.
	/// </summary>
	public void SetMoney_Notation(long _money, GDE_PriceType _price_type)
	{
		if (GDE_PriceType.REAL == _price_type)
			SetMoney(_money);
		else
			SetMoney_Notation(_money);
	}

	public void SetMoney_SpecialSymbols(long _money)
	{
		CurrentMoneyFrontSpecialSymbols = (_money < 0) ? MoneyFrontSpecialSymbols.SUBTRACTION : MoneyFrontSpecialSymbols.ADDITION;
		SetMoney(System.Math.Abs(_money));
	}

	public void SetMoneyColor(Color _color)
	{
		LinkedText.color = _color;
	}

	/// <summary>
	/// Counts from the shown amount to the new one; with no duration the amount is set at once.
	/// </summary>
	public void SetMoney_Notation_WithAni(long _money, float _delay, float _duration)
	{
		StartAni(_money, _duration, null, _delay, true);
	}

	public void SetMoneyWithAni(long _dst_money, float _duration, CallbackEmpty _call_back, float _delay)
	{
		StartAni(_dst_money, _duration, _call_back, _delay, false);
	}

	private void StartAni(long _money, float _duration, CallbackEmpty _call_back, float _delay, bool _notation)
	{
		_fromMoney = Money;
		_toMoney = _money;
		_aniDelay = _delay;
		_aniDuration = _duration;
		_aniTime = 0f;
		_aniNotation = _notation;
		_onAniDone = _call_back;

		if (_duration <= 0f && _delay <= 0f)
		{
			SetAniMoney(_money);
			FinishAni();
			return;
		}
		_isAni = true;
	}

	private void Update()
	{
		if (!_isAni)
			return;

		_aniTime += Time.deltaTime;
		float ratio = (_aniDuration <= 0f) ? 1f : Mathf.Clamp01((_aniTime - _aniDelay) / _aniDuration);
		if (_aniTime < _aniDelay)
			return;

		SetAniMoney(_fromMoney + (long)((_toMoney - _fromMoney) * (double)ratio));
		if (ratio >= 1f)
		{
			_isAni = false;
			FinishAni();
		}
	}

	private void SetAniMoney(long _money)
	{
		Money = _money;
		LinkedText.text = FrontSymbol() + (_aniNotation ? UIUtility.Util_MakeMoneyString_Simple(_money) : UIUtility.Util_MakeMoneyString_InsertComma(_money));
	}

	private void FinishAni()
	{
		CallbackEmpty done = _onAniDone;
		_onAniDone = null;
		if (null != done)
			done();
	}

	private string FrontSymbol()
	{
		switch (CurrentMoneyFrontSpecialSymbols)
		{
		case MoneyFrontSpecialSymbols.ADDITION: return "+";
		case MoneyFrontSpecialSymbols.SUBTRACTION: return "-";
		default: return string.Empty;
		}
	}
}
