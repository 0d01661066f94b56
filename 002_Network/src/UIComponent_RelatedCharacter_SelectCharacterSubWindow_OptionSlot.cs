/*
 * Shows one character option row in the character selection sub window, adding the bonus that the
 * dice currently in use gives to the same option. SetOptionData resolves the ability id and
 * records the account level. SetupComponent then computes a character point and a dice point and
 * shows them either alone or through the localized additive format. It also draws two bars over a
 * combined cap made of the character and dice constants. GetCurrentDiceOptionPoint reads the
 * in-use dice from the lobby status each time it runs.
 */
using UnityEngine;
using common.dto.web;

[AddComponentMenu("RenneRa/UIComponent/RelatedCharacter_SelectCharacterSubWindow/OptionSlot")]
public class UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot : UILinker
{
    [SerializeField] private GameObject                 MaxStatBox;
    [SerializeField] private UIComponent_ProgressBar    CharacterOptionBar;
    [SerializeField] private UIComponent_ProgressBar    DiceOptionBar;

    
    protected int                               CharacterLevel;
    protected int                               CharacterAbilityID;
    protected GDE_Option                        CharacterOption;

    protected UIComponent_TooltipData_Desc      TooltipData;






    private void Awake()
    {
        LinkAllComponent();
    }

    /// <summary>
    /// Returns without changes when the character id is unknown. The level is read only here, so a
    /// later level change shows only after another call.
    /// </summary>
    public void SetOptionData(CHARACTER character, GDE_Option characterOption)
    {
        var data = common.util.singleton<common.GameDB>.instance.FindCharacter(character.CHARACTER_ID);
        if (null == data)
        {
            return;
        }

        CharacterLevel          = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel();
        CharacterOption         = characterOption;
        CharacterAbilityID      = data.AbilityID;

        SetupComponent();
        SetTooltipData(characterOption);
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

    private void SetupComponent()
    {
        float characterOptionPoint  = GetCurrentCharacterOptionPoint();
        float diceOptionPoint       = GetCurrentDiceOptionPoint();

        int maxCharacterOptionPoint = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_Char");
        int maxDiceOptionPoint      = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_Dice");

        string optionPoint = Mathf.RoundToInt(characterOptionPoint).ToString();
        // The additive format is used only when the dice adds something positive. For example, a
        // character point of 40.4 and a dice point of 9.6 pass "40" and "10" to it; with no dice
        // bonus the text is just "40".
        if(0f < diceOptionPoint)
        {            
            optionPoint = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_COMMON_POINTADD"
                                                                                             , Mathf.RoundToInt(characterOptionPoint).ToString()
                                                                                             , Mathf.RoundToInt(diceOptionPoint).ToString());
        }
        Helper_Linker.SetText(this, "OptionPoint_Text", optionPoint);
            
        Sprite optionIcon           = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetCharacter_OptionIcon(CharacterOption));
        Helper_Linker.SetSprite(this, "OptionIcon_Image", optionIcon);
        
        if (null != CharacterOptionBar)
        {
            // Both bars share one cap equal to the two constants summed: one shows the character
            // share alone and the other the running total. With caps of 100 and 50, a character
            // point of 60 fills 60 of 150, and a dice bonus of 20 brings the second bar to 80 of
            // 150.
            CharacterOptionBar.Init(characterOptionPoint, maxCharacterOptionPoint + maxDiceOptionPoint);
        }

        if (null != DiceOptionBar)
        {
            DiceOptionBar.Init(characterOptionPoint + diceOptionPoint, maxCharacterOptionPoint + maxDiceOptionPoint);
        }

        if (null != MaxStatBox)
        {
            bool isMaxState = false;
            // The max state needs the sum to reach the combined cap; a full character part alone
            // is not enough.
            if (maxCharacterOptionPoint + maxDiceOptionPoint <= characterOptionPoint + diceOptionPoint)
            {
                isMaxState = true;
            }

            Helper_UI.SetActive(MaxStatBox, isMaxState);
        }
    }

    private float GetCurrentCharacterOptionPoint()
    {
        return UIUtility.GetCharacter_OptionPoint(CharacterOption, CharacterLevel, CharacterAbilityID);
    }

    /// <summary>
    /// Returns 0 when no dice is in use, when the dice id is not in the database, or when none of
    /// its four ability slots carries this option.
    /// </summary>
    private float GetCurrentDiceOptionPoint()
    {
        var dice = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseDice();
        if(null != dice)
        {
            var diceData = common.util.singleton<common.GameDB>.instance.FindDice(dice.DICE_ID);
            if(null != diceData)
            {
                // Slots are checked in order from 1 to 4 and the first match returns, so only the
                // earliest slot holding the option counts.
                if(diceData.Ability_1 == CharacterOption)
                {
                    // The dice's own level goes into the formula, together with the base and max
                    // values of the matching slot.
                    return UIUtility.GetDice_OptionPoint(diceData.AbilityValBase_1, diceData.AbilityValMax_1, dice.LEV);
                }
                else if(diceData.Ability_2 == CharacterOption)
                {
                    return UIUtility.GetDice_OptionPoint(diceData.AbilityValBase_2, diceData.AbilityValMax_2, dice.LEV);
                }
                else if (diceData.Ability_3 == CharacterOption)
                {
                    return UIUtility.GetDice_OptionPoint(diceData.AbilityValBase_3, diceData.AbilityValMax_3, dice.LEV);
                }
                else if (diceData.Ability_4 == CharacterOption)
                {
                    return UIUtility.GetDice_OptionPoint(diceData.AbilityValBase_4, diceData.AbilityValMax_4, dice.LEV);
                }
            }
        }

        return 0f;
    }






    public static UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        // Returned inactive; Awake and its linking run only after the caller activates it.
        newObj.SetActive(false);

        return newObj.GetComponent<UIComponent_RelatedCharacter_SelectCharacterSubWindow_OptionSlot>();
    }
}
