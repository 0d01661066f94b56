/*
 * Compares a black card's option value at grade N with a star card's value at grade SSR. It shows
 * the black card's rounded total, a signed rounded difference colored by direction, and either an
 * add bar or a subtract bar beside the base bar, all scaled to the DB constant
 * "AbilityBar_MaxLv_StarCard". If either card ID is missing from the DB, nothing changes.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("RenneRa/UIComponent/RelatedCardDeck_StarCardPromotionAskWindow/OptionSlot")]
public class UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot : UILinker
{
	[SerializeField]
	UIComponent_ProgressBar BaseOptionBar = null;
	[SerializeField]
	UIComponent_ProgressBar AddOptionBar = null;
	[SerializeField]
	UIComponent_ProgressBar SubtractOptionBar = null;

	protected int StarCardAbilityID;
	protected int BlackCardAbilityID;
	protected GDE_StarCardOption StarCardOption;

	UIComponent_TooltipData_Desc TooltipData;
	#region Unity
	void Awake()
	{
		LinkAllComponent();
	}
	#endregion

	#region SlotSetup
	public void SetOptionData(GDE_StarCardOption option, int starCardID, int blackCardID)
	{
		GDS_ClientDefine.GDS_StarCard starCard = common.util.singleton<common.GameDB>.instance.FindStarCard(starCardID);
		// Returns before any field is written, so a missing card leaves the previous option data
		// in place.
		if(starCard == null) { return; }

		GDS_ClientDefine.GDS_StarCard blackCard = common.util.singleton<common.GameDB>.instance.FindStarCard(blackCardID);
		if(blackCard == null) { return; }

		StarCardOption = option;
		StarCardAbilityID = starCard.AbilityID;
		BlackCardAbilityID = blackCard.AbilityID;
		SetupComponent();
	}

	void SetupComponent()
	{
		// The reference value is the star card at SSR; the displayed value is the black card at N.
		float maxOptionValue = UIUtility.GetStarCard_OptionPoint(StarCardOption, GDE_StarCardGrade.SSR, StarCardAbilityID);
		float optionValue = UIUtility.GetStarCard_OptionPoint(StarCardOption, GDE_StarCardGrade.N, BlackCardAbilityID);
		int maxOptionBar = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_StarCard");

		Sprite iconImage = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetStarCard_OptionIcon(StarCardOption));
		// Only the magnitude of the difference goes here; the sign comes from
		// GetOptionPointOperator. For example, reference 30 and value 24 give "6", shown as "-6".
		string pointText = Mathf.RoundToInt(Mathf.Abs(optionValue - maxOptionValue)).ToString();
		string totalPointText = Mathf.RoundToInt(optionValue).ToString();

		Helper_Linker.SetText(this, "OptionPoint_Text", totalPointText);
		Helper_Linker.SetSprite(this, "OptionIcon_Image", iconImage);
		// Both values are rounded before comparing. So 20.2 and 19.9 both round to 20, get no sign
		// and the neutral color, and the text reads "0".
		string operatorText = GetOptionPointOperator(Mathf.RoundToInt(maxOptionValue), Mathf.RoundToInt(optionValue));
		Color addValueColor = GetOptionPointColor(Mathf.RoundToInt(maxOptionValue), Mathf.RoundToInt(optionValue));
		Helper_Linker.SetText(this, "AddOptionPoint_Text", operatorText + pointText);
		Helper_Linker.SetTextColor(this, "AddOptionPoint_Text", addValueColor);

		// At or above the reference, the base bar stops at the reference and the add bar runs to
		// the black card's value.
		if(optionValue >= maxOptionValue)
		{
			if(null != BaseOptionBar)
			{
				BaseOptionBar.Init(maxOptionValue, maxOptionBar);
			}
			if(null != AddOptionBar)
			{
				AddOptionBar.Init(optionValue, maxOptionBar);
			}

			Helper_UI.SetActive(AddOptionBar, true);
			Helper_UI.SetActive(SubtractOptionBar, false);
		}
		else
		{
			if(null != BaseOptionBar)
			{
				// The expression reduces to optionValue, so the base bar stops at the lower black
				// card value and the subtract bar runs to the reference, showing the shortfall.
				BaseOptionBar.Init((maxOptionValue - (maxOptionValue - optionValue)), maxOptionBar);
			}
			if(null != SubtractOptionBar)
			{
				SubtractOptionBar.Init(maxOptionValue, maxOptionBar);
			}

			Helper_UI.SetActive(AddOptionBar, false);
			Helper_UI.SetActive(SubtractOptionBar, true);
		}
	}

    /// <summary>
    /// Caches the "TooltipBox" child on first use and gives it the tooltip key for a character
    /// option.
    /// </summary>
    void SetTooltipData(GDE_Option characterOption)
    {
        if (null == TooltipData)
            {
            TooltipData = this.transform.FindChild("TooltipBox").GetComponent<UIComponent_TooltipData_Desc>();
        }
        if(null != TooltipData)
        {
            TooltipData.SetData(UIUtility.GetTooltip_CharacterOption_Key(characterOption));
        }
    }

	Color GetOptionPointColor(float beforPoint, float afterPoint)
	{
		// A higher value takes one color and a lower value another; the equal case below overrides
		// both with a neutral color.
		string colorHex = (afterPoint > beforPoint) ? "27A5FF" : "FF2959";
		if(afterPoint == beforPoint)
		{
			colorHex = "B7B7B7";
		}

		return UIUtility.HexToColor(colorHex);
	}

	string GetOptionPointOperator(float beforPoint, float afterPoint)
	{
		// An equal value gets no sign, so the difference text then shows just the number.
		string operatorText = (afterPoint > beforPoint) ? "+" : "-";
		if(afterPoint == beforPoint)
		{
			operatorText = string.Empty;
		}

		return operatorText;
	}

	#endregion
	#region Create
	public static UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot CreateComponent(Transform parent)
	{
		GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot");
		GameObject _gameObject = UnityEngine.Object.Instantiate(_prefab) as GameObject;
		_gameObject.transform.localScale = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		_gameObject.transform.SetParent(parent, false);
		_gameObject.SetActive(true);

		return _gameObject.GetComponent<UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot>();
	}

	/// <summary>
	/// Same coroutine pattern as the synchronous factory: wait for the prefab, instantiate, wait
	/// one frame, then place, parent, activate and pass the component to OnCreate.
	/// </summary>
	public static IEnumerator CreateComponent_Async(Transform parent, Action<UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot> OnCreate)
	{
		GameObject _prefab = null;
		yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot", p =>
		{
			_prefab = p;
		});
		GameObject _gameObject = UnityEngine.Object.Instantiate(_prefab) as GameObject;
		yield return null;
		_gameObject.transform.localScale = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		_gameObject.transform.SetParent(parent, false);
		_gameObject.SetActive(true);
		OnCreate(_gameObject.GetComponent<UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot>());
	}
	#endregion
}
