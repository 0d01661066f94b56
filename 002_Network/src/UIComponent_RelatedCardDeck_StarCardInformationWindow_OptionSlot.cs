/*
 * Shows one star card option: icon, rounded point value, one or two progress bars scaled against
 * the DB constant "AbilityBar_MaxLv_StarCard", a max-state marker and a tooltip. The first
 * SetOptionData overload shows a single grade on the base bar. The second puts the previous grade
 * on the base bar and the next grade on the add bar. DoUpgradeAnim_StarCardOption reads the grade,
 * option and ability stored by SetOptionData, so it must run after one of those overloads. The
 * static factories build the slot from an out-game prefab, either at once or as a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

public class UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot : UILinker
{
	[SerializeField]
	GameObject MaxStateBox = null;
	[SerializeField]
	GameObject AddPointText = null;
	[SerializeField]
	UIComponent_ProgressBar BaseOptionBar = null;
	[SerializeField]
	UIComponent_ProgressBar AddOptionBar = null;

	protected int StarCardAbilityID;

	protected GDE_StarCardGrade StarCardGrade;
	protected GDE_StarCardOption StarCardOption;

	/// <summary>
	/// Taken from this GameObject in Awake; when it is absent, the upgrade animation call does
	/// nothing.
	/// </summary>
	Animation UpgradeAnim;
	UIComponent_TooltipData_Desc TooltipData;

	#region Unity
	void Awake()
	{
		UpgradeAnim = GetComponent<Animation>();
		LinkAllComponent();
	}

	/// <summary>
	/// Hides the delta text on disable so an upgrade delta is not still showing when the slot is
	/// enabled again.
	/// </summary>
	public void OnDisable()
	{
		Helper_UI.SetActive(AddPointText, false);
	}
	#endregion

	#region SlotSetup
	public void SetOptionData(GDE_StarCardGrade grade,GDE_StarCardOption option, int abilityID)
	{
		StarCardGrade = grade;
		StarCardOption = option;
		StarCardAbilityID = abilityID;
		SetupComponent();
		SetTooltipData(option);
	}

	public void SetOptionData(GDE_StarCardGrade _prev_grade, GDE_StarCardGrade _next_grade, GDE_StarCardOption _option , int _abilityID)
	{
		// StarCardGrade holds the next grade; the previous grade is used only for the base bar.
		StarCardGrade = _next_grade;
		StarCardOption = _option;
		StarCardAbilityID = _abilityID;
		SetupComponent_Add(_prev_grade);
		SetTooltipData(_option);
	}

	void SetupComponent_Add(GDE_StarCardGrade _prev_grade)
	{
		float maxOptionValue = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_StarCard");
		float prevOptionValue = UIUtility.GetStarCard_OptionPoint(StarCardOption, _prev_grade, StarCardAbilityID) ;

		SetIconImage();
		HideOptionBar();

		// Both bars share the same maximum, so their lengths can be compared directly.
		SetBaseOptionBar(prevOptionValue, maxOptionValue);

		float optionValue = UIUtility.GetStarCard_OptionPoint(StarCardOption, StarCardGrade, StarCardAbilityID);
		SetPointText(optionValue);
		SetAddOptionBar(optionValue, maxOptionValue);
		// The max marker appears once the value reaches or exceeds the DB constant.
		SetMaxState(optionValue, maxOptionValue);
	}

	void SetupComponent()
	{
		float optionValue = UIUtility.GetStarCard_OptionPoint(StarCardOption, StarCardGrade, StarCardAbilityID);
		float maxOptionValue = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_StarCard");

		SetIconImage();
		SetPointText(optionValue);
		HideOptionBar();
		SetBaseOptionBar(optionValue, maxOptionValue);
		SetMaxState(optionValue, maxOptionValue);
	}

	void SetIconImage()
	{
		Sprite iconImage = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetStarCard_OptionIcon(StarCardOption));
		Helper_Linker.SetSprite(this, "OptionIcon_Image", iconImage);
	}

	void SetPointText(float _point)
	{
		// Mathf.RoundToInt rounds halves to even, so 12.5 shows as "12" and 13.5 as "14".
		string pointText = Mathf.RoundToInt(_point).ToString();
			Helper_Linker.SetText(this, "OptionPoint_Text", pointText);
	}

	void SetBaseOptionBar(double _cur_value, double _max_value)
	{
		if(null != BaseOptionBar)
		{
			Helper_UI.SetActive(BaseOptionBar, true);
			BaseOptionBar.Init(_cur_value, _max_value);
		}
	}

	void SetAddOptionBar(double _cur_value, double _max_value)
	{
		if(null != AddOptionBar)
		{
			Helper_UI.SetActive(AddOptionBar, true);
			AddOptionBar.Init(_cur_value, _max_value);
		}
	}

	void HideOptionBar()
	{
		Helper_UI.SetActive(AddOptionBar, false);
		Helper_UI.SetActive(BaseOptionBar, false);
	}

	void SetMaxState(double _cur_value, double _max_value)
	{
		if(null != MaxStateBox)
		{
			bool isMaxState = (_max_value <= _cur_value);
			Helper_UI.SetActive(MaxStateBox, isMaxState);
		}
	}

    void SetTooltipData(GDE_StarCardOption starCardOption)
    {
        if (null == TooltipData)
        {
            // The child named "TooltipBox" is looked up once and cached for later calls.
            TooltipData = transform.FindChild("TooltipBox").GetComponent<UIComponent_TooltipData_Desc>();
        }
        if(null != TooltipData)
		{
			TooltipData.SetData(UIUtility.GetTooltip_StarCardOption_Key(starCardOption));
		}

    }

	#endregion
	#region Upgrade
	public void DoUpgradeAnim_StarCardOption()
	{
		if(null != UpgradeAnim)
		{   
			// The delta text is turned on at the first upgrade and stays on until OnDisable.
			if(!AddPointText.gameObject.activeInHierarchy)
			{
				Helper_UI.SetActive(AddPointText, true);		
			}

			int curValue = Mathf.RoundToInt(UIUtility.GetStarCard_OptionPoint(StarCardOption, StarCardGrade, StarCardAbilityID));
			// StarCardGrade + 1 is the next value of the grade enum, so the delta is measured
			// against the next grade.
			int nextValue = Mathf.RoundToInt(UIUtility.GetStarCard_OptionPoint(StarCardOption, StarCardGrade + 1, StarCardAbilityID));
			int changeVolue = nextValue - curValue;

			// Both values are rounded before subtracting, e.g. 10.4 to 14.2 gives 10 and 14, shown
			// as "+4". A drop from 10 to 8 is shown as "-2" in the second color.
			string addValueStr = (changeVolue > 0 ? "+" : "-") + Mathf.Abs(changeVolue).ToString();
			Color addValueColor = (changeVolue > 0) ? UIUtility.HexToColor("0AC01C") : UIUtility.HexToColor("FF2959");

			Helper_Linker.SetText(this, "OptionAddPoint_Text", addValueStr);
			Helper_Linker.SetTextColor(this, "OptionAddPoint_Text", addValueColor);

			AnimationUtil.PlayAnimation(UpgradeAnim, "StarCardOption_Upgrade", WrapMode.Once);
		}
	}
	#endregion
	#region Create
	public static UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot CreateComponent(Transform parent)
	{
		GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot");
		GameObject _gameObject = UnityEngine.Object.Instantiate(_prefab) as GameObject;
		_gameObject.transform.localScale = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		_gameObject.transform.SetParent(parent, false);
		_gameObject.SetActive(true);

		return _gameObject.GetComponent<UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot>();
	}

	/// <summary>
	/// Must run as a coroutine. It waits for the prefab to load through the callback, instantiates
	/// it, waits one frame, then positions, parents and activates the instance before handing its
	/// component to OnCreate.
	/// </summary>
	public static IEnumerator CreateComponent_Aysnc(Transform parent, Action<UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot> OnCreate)
	{
		GameObject _prefab = null;
		yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot", p =>
		{
			_prefab = p;
		});
		GameObject _gameObject = UnityEngine.Object.Instantiate(_prefab) as GameObject;
		yield return null;
		_gameObject.transform.localScale = _prefab.transform.localScale;
		_gameObject.transform.localPosition = Vector3.zero;
		_gameObject.transform.SetParent(parent, false);
		_gameObject.SetActive(true);
		OnCreate(_gameObject.GetComponent<UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot>());
	}
	#endregion
}
