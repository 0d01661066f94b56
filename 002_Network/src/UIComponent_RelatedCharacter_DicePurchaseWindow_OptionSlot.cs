/*
 * Shows one dice option row in the dice purchase window. SetOptionData stores the option with a
 * base value and a raise value passed in by the caller. SetupComponent turns them into a point and
 * renders it as rounded text, an icon, a bar and a max marker against the dice cap constant, and
 * SetTooltipData binds the tooltip. No database lookup gates the data here, so every call redraws
 * the row.
 */
using UnityEngine;
using RenneRa.Window;

[AddComponentMenu("RenneRa/UIComponent/RelatedCharacter_DicePurchaseWindow/OptionSlot")]
public class UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot : UILinker
{
    [SerializeField] private GameObject                 MaxStateBox;
    [SerializeField] private UIComponent_ProgressBar    DiceOptionBar;

    protected int                           DiceID;
    protected GDE_Option                    DiceOption;
    /// <summary>
    /// Base and raise inputs, handed unchanged to the dice point formula.
    /// </summary>
    protected int                           DiceAbilityValue;
    protected int                           DiceAbilityValueRaise;
    
    private UIComponent_TooltipData_Desc    TooltipData;




    private void Awake()
    {
        LinkAllComponent();
    }

    public void SetOptionData(int diceID, GDE_Option diceOption, int value, int valueRaise)
    {
        DiceID                  = diceID;
        DiceOption              = diceOption;
        DiceAbilityValue        = value;
        DiceAbilityValueRaise   = valueRaise;

        SetupComponent();
        SetTooltipData(DiceOption);
    }

    private void SetupComponent()
    {
        // The level argument is fixed at 1, so the row always shows the point the formula gives at
        // level 1.
        float optionPoint       = UIUtility.GetDice_OptionPoint(DiceAbilityValue, DiceAbilityValueRaise, 1);

        int maxOptionPoint      = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_Dice");
        Sprite optionIcon       = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetDice_OptionIcon(DiceOption));

        string strPoint         = Mathf.RoundToInt(optionPoint).ToString();
        
        Helper_Linker.SetText(this, "OptionPoint_Text", strPoint);
        Helper_Linker.SetSprite(this, "OptionIcon_Image", optionIcon);
        
        if (null != DiceOptionBar)
        {
            DiceOptionBar.Init(optionPoint, maxOptionPoint);
        }

        if (null != MaxStateBox)
        {
            bool isMaxState = false;
            // Compares against the unrounded point, the same value the bar receives.
            if (maxOptionPoint <= optionPoint)
            {
                isMaxState = true;
            }

            Helper_UI.SetActive(MaxStateBox, isMaxState);
        }
    }

    private void SetTooltipData(GDE_Option CharacterOption)
    {
        // Looks up TooltipBox on first use and caches it; the key comes from the same character
        // option helper the character slots use.
        if (null == TooltipData)
        {
            TooltipData = transform.FindChild("TooltipBox").GetComponent<UIComponent_TooltipData_Desc>();
        }

        if (null != TooltipData)
        {
            TooltipData.SetData(UIUtility.GetTooltip_CharacterOption_Key(CharacterOption));
        }
    }




    public static UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        // Returned inactive, so Awake runs only once the caller activates it.
        newObj.SetActive(false);

        return newObj.GetComponent<UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot>();
    }
}
