/*
 * Shows one dice option row in the dice selection sub window and animates the point change when
 * the dice is upgraded. SetOptionData stores the option, base, raise and level. SetupComponent
 * rounds the point at that level once and feeds the same integer to the text, both gauges and the
 * max marker. DoUpgradeAnim_DiceOption compares the point at the stored level with the point one
 * level below, so it should follow a SetOptionData call that carries the new level. OnDisable
 * hides the change text again.
 */
using UnityEngine;
using RenneRa.Window;
using common.dto.web;

public class UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot : UILinker
{
    [SerializeField] private GameObject                 MaxStatBox;
    [SerializeField] private GameObject                 AddPointText;
    [SerializeField] private UIComponent_ProgressBar    BaseGage;
    [SerializeField] private UIComponent_ProgressBar    AddGage;
    
    protected int                           DiceLevel;
    protected GDE_Option                    DiceOption;
    protected int                           DiceAbilityValue;
    protected int                           DiceAbilityValueRaise;

    /// <summary>
    /// Taken from the same GameObject in Awake; when it is absent, the upgrade effect does nothing
    /// at all.
    /// </summary>
    private Animation                       UpgradeAnim;
    private UIComponent_TooltipData_Desc    TooltipData;



    private void Awake()
    {
        UpgradeAnim = GetComponent<Animation>();
        LinkAllComponent();
    }

    /// <summary>
    /// Hiding the change text on disable means the next upgrade starts with it off and turns it
    /// back on.
    /// </summary>
    public void OnDisable()
    {
        Helper_UI.SetActive(AddPointText, false);
    }

    public void SetOptionData(GDE_Option DiceOption, int Value, int ValueRaise, int Level)
    {
        DiceLevel = Level;

        this.DiceOption = DiceOption;
        DiceAbilityValue = Value;
        DiceAbilityValueRaise = ValueRaise;

        SetupComponent();
        SetTooltipData(DiceOption);
    }

    private void SetupComponent()
    {
        // Rounded before use, so the gauges and the max check get the integer: 99.6 becomes 100
        // and shows the max marker when the cap is 100.
        int currentOptionPoint = Mathf.RoundToInt(UIUtility.GetDice_OptionPoint(DiceAbilityValue, DiceAbilityValueRaise, DiceLevel));
        int maxOptionPoint = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_Dice");

        Helper_Linker.SetText(this, "OptionName_Text", UIUtility.GetDice_OptionName(DiceOption));
        Helper_Linker.SetText(this, "OptionPoint_Text", currentOptionPoint.ToString());

        Sprite optionIcon = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetDice_OptionIcon(DiceOption));
        Helper_Linker.SetSprite(this, "OptionIcon_Image", optionIcon);
        
        if (null != BaseGage)
        {
            BaseGage.Init(currentOptionPoint, maxOptionPoint);
        }

        if (null != AddGage)
        {
            AddGage.Init(currentOptionPoint, maxOptionPoint);
        }

        if (null != MaxStatBox)
        {
            bool isMaxState = false;
            if (maxOptionPoint <= currentOptionPoint)
            {
                isMaxState = true;
            }

            Helper_UI.SetActive(MaxStatBox, isMaxState);
        }
    }

    private void SetTooltipData(GDE_Option CharacterOption)
    {
        if (null == TooltipData)
        {
            TooltipData = transform.FindChild("TooltipBox").GetComponent<UIComponent_TooltipData_Desc>();
        }

        if (null != TooltipData)
        {
            TooltipData.SetData(UIUtility.GetTooltip_CharacterOption_Key(CharacterOption));
        }
    }

    public void DoUpgradeAnim_DiceOption()
    {
        if (null != UpgradeAnim)
        {
            // Turns the change text on only if it is not already shown in the hierarchy.
            if (!AddPointText.gameObject.activeInHierarchy)
            {
                Helper_UI.SetActive(AddPointText, true);    
            }    

            // Example: a point of 30 at the previous level and 34 now give a gap of 4, shown as
            // "+4" in the first color.
            int prevOptionpoint = Mathf.RoundToInt(UIUtility.GetDice_OptionPoint(DiceAbilityValue, DiceAbilityValueRaise, DiceLevel - 1));
            int currentOptionPoint = Mathf.RoundToInt(UIUtility.GetDice_OptionPoint(DiceAbilityValue, DiceAbilityValueRaise, DiceLevel));          
            int gap = currentOptionPoint - prevOptionpoint;

            string pointText = (0 < gap ? "+" : "-") + gap.ToString();
            Color pointColor = 0 < gap ? UIUtility.HexToColor("0AC01C", 1f) : UIUtility.HexToColor("FF2959", 1f);
            Helper_Linker.SetText(this, "OptionAddPoint_Text", pointText);
            Helper_Linker.SetTextColor(this, "OptionAddPoint_Text", pointColor);

            // Plays the clip once at normal speed.
            AnimationUtil.PlayAnimation(UpgradeAnim, "DiceOption_Upgrade", WrapMode.Once, 1f);
        }
    }

    public static UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        // Returned inactive, so Awake has not cached the Animation yet when the caller receives
        // it.
        newObj.SetActive(false);

        return newObj.GetComponent<UIComponent_RelatedCharacter_SelectDiceSubWindow_OptionSlot>();
    }
}
