/*
 * Fills one option row of a star card promotion result. SetOptionData looks up the star card for
 * the given id and keeps its ability id together with the option. SetupComponent then turns these
 * into a gold grade point, an icon and a progress bar scaled against a constant from the game
 * database. If the lookup fails, nothing is stored or drawn. Awake links the child components
 * first. The two static factories build an instance from the out-game prefab, either at once or
 * over a coroutine that hands the result to a callback.
 */
using System.Collections;
using UnityEngine;
using RenneRa.Window;

[AddComponentMenu("RenneRa/UIComponent/RelatedCardDeck_StarCardPromotionCompletionWindow/OptionSlot")]
public class UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot : UILinker
{
    [SerializeField] private UIComponent_ProgressBar   BaseOptionBar;

    protected int                       BlackCardAbilityID;
    protected GDE_StarCardOption        StarCardOption;

    private UIComponent_TooltipData_Desc    TooltipData;






    private void Awake()
    {
        LinkAllComponent();
    }

    /// <summary>
    /// Returns before touching any field when the card is not found, so a failed lookup leaves the
    /// slot showing whatever it showed before.
    /// </summary>
    public void SetOptionData(GDE_StarCardOption option, int blackCardID)
    {
        var data = common.util.singleton<common.GameDB>.instance.FindStarCard(blackCardID);
        if (null == data)
        {
            return;
        }

        StarCardOption       = option;
        BlackCardAbilityID   = data.AbilityID;
        SetupComponent();
    }

    private void SetupComponent()
    {
        // The grade is fixed to gold here for every card. The point stays a float, and the bar
        // gets it unrounded.
        float optionPoint       = UIUtility.GetStarCard_OptionPoint(StarCardOption
                                                                    , GDE_StarCardGrade.GoldCard
                                                                    , BlackCardAbilityID);

        int maxOptionPoint      = common.util.singleton<common.GameDB>.instance.FindConstance("AbilityBar_MaxLv_StarCard");
        Sprite optionIcon       = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OPTION_ICON, UIUtility.GetStarCard_OptionIcon(StarCardOption));

        // Only the text is rounded, and Mathf.RoundToInt rounds halves to even: 12.5 shows as "12"
        // and 13.5 as "14", while the bar still receives 12.5 or 13.5.
        string strPoint         = Mathf.RoundToInt(optionPoint).ToString();
        
        Helper_Linker.SetText(this, "OptionPoint_Text", strPoint);
        Helper_Linker.SetSprite(this, "OptionIcon_Image", optionIcon);
        
        // The bar is an optional inspector reference; without it only the text and the icon are
        // set.
        if (null != BaseOptionBar)
        {
            BaseOptionBar.Init(optionPoint, maxOptionPoint);
        }
    }

    private void SetTooltipData(GDE_Option characterOption)
    {
        if (null == TooltipData)
        {
            TooltipData = transform.FindChild("TooltipBox").GetComponent<UIComponent_TooltipData_Desc>();
        }

        if (null != TooltipData)
        {
            TooltipData.SetData(UIUtility.GetTooltip_CharacterOption_Key(characterOption));
        }
    }






    public static UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        // Passing false keeps the scale and position set above as local values under the new
        // parent, instead of adjusting them to preserve the world placement.
        newObj.transform.SetParent(parent, false);
        newObj.SetActive(true);
        
        return newObj.GetComponent<UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot>();
    }

    /// <summary>
    /// Coroutine form: the caller has to run it with StartCoroutine, and the slot is delivered only
    /// through OnCreate, never as a return value.
    /// </summary>
    public static IEnumerator CreateComponent_Aysnc(Transform parent, System.Action<UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot> OnCreate)
    {
        GameObject _prefab = null;
        // The lambda stores the loaded prefab into the local, so the code after this yield can
        // instantiate it.
        yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot", p => { _prefab = p; } );

        GameObject _gameObject = Object.Instantiate<GameObject>(_prefab);
        // Waits one frame between instantiating and placing, so the new object sits at the scene
        // root for that frame before it is parented.
        yield return null;
        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(true);

        OnCreate(_gameObject.GetComponent<UIComponent_RelatedCardDeck_StarCardPromotionCompletionWindow_OptionSlot>());
    }

    
}
