/*
 * Draws one character option row in the character purchase window. SetOptionData resolves the
 * character's ability id from the game database. SetupComponent then derives the option point from
 * that ability, the option and the account level. It shows the point as rounded text, an icon, a
 * bar and a max marker, all capped by a database constant, and SetTooltipData binds the tooltip
 * key. A failed character lookup stops before any field changes.
 */
using UnityEngine;
using RenneRa.Window;

[AddComponentMenu("RenneRa/UIComponent/RelatedCharacter_CharacterPurchaseWindow/OptionSlot")]
public class UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot : UILinker
{
    [SerializeField] private GameObject                 MaxStateBox;
    [SerializeField] private UIComponent_ProgressBar    CharacterOptionBar;

    protected int                               CharacterAbilityID;
    protected GDE_Option                        CharacterOption;

    private UIComponent_TooltipData_Desc        TooltipData;






    private void Awake()
    {
        LinkAllComponent();
    }

    public void SetOptionData(int characterID, GDE_Option characterOption)
    {
        var data = common.util.singleton<common.GameDB>.instance.FindCharacter(characterID);
        if (null == data)
        {
            return;
        }

        CharacterOption         = characterOption;
        CharacterAbilityID      = data.AbilityID;

        SetupComponent();
        SetTooltipData(characterOption);
    }


    private void SetupComponent()
    {
        // The account level, not a per-character level, feeds the point formula.
        int curLv               = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel();
        float optionPoint       = UIUtility.GetCharacter_OptionPoint(CharacterOption, curLv, CharacterAbilityID);

        int maxOptionPoint      = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_Char");
        Sprite optionIcon       = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetCharacter_OptionIcon(CharacterOption));

        string strPoint         = Mathf.RoundToInt(optionPoint).ToString();
        
        Helper_Linker.SetText(this, "OptionPoint_Text", strPoint);
        Helper_Linker.SetSprite(this, "OptionIcon_Image", optionIcon);
        
        if (null != CharacterOptionBar)
        {
            CharacterOptionBar.Init(optionPoint, maxOptionPoint);
        }

        // The max marker compares the unrounded point with the cap: with a cap of 100, a point of
        // 99.6 shows "100" as text but leaves the marker hidden.
        if (null != MaxStateBox)
        {
            bool isMaxState = false;
            if(maxOptionPoint <= optionPoint)
            {
                isMaxState = true;
            }

            Helper_UI.SetActive(MaxStateBox, isMaxState);
        }
    }

    private void SetTooltipData(GDE_Option characterOption)
    {
        // TooltipBox is searched for only while TooltipData is still empty, then cached for later
        // calls.
        if(null == TooltipData)
        {
            TooltipData = transform.FindChild("TooltipBox").GetComponent<UIComponent_TooltipData_Desc>();
        }

        if (null != TooltipData)
        {
            TooltipData.SetData(UIUtility.GetTooltip_CharacterOption_Key(characterOption));
        }
    }





    public static UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        // Created inactive, and Awake, with its LinkAllComponent call, does not run until the
        // caller activates the object.
        newObj.SetActive(false);

        return newObj.GetComponent<UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot>();
    }
}
