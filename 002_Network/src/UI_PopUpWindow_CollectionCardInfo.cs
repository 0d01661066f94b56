/*
 * Shows one star card's collection details: the card image, skill, profile text and option slots.
 * The view switches between the Black and BlackMax grades. InitWindow creates the card component
 * and option slots once. Init looks up the card and draws everything at Black grade. The two
 * buttons then redraw the options, skill and card at the other grade and swap which button is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa;

public class UI_PopUpWindow_CollectionCardInfo : UI_PopUpWindow_Base
{
    public Transform starCardTrans;
    public Transform optionTrans;
    public GameObject minBtnObj;
    public GameObject maxBtnObj;
    public Text nameText;
    public Text titleText;
    public Text birthDayText;
    public Text debutDayText;
    public Text debutTitleText;
    public Image skillIconImage;
    public Text skillNameText;
    public Text skillDescText;
    public Text skillTriggerText;

    UIComponent_StarCard_L _starCard;
    private GDS_ClientDefine.GDS_StarCard _dbStarCard;
    /// <summary>
    /// Holds one slot per option, STARCARD_OPTION_COUNT in all; they stay empty until
    /// AttachComponent fills them.
    /// </summary>
    private UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot[] _starCardOptionList = new UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot[common.logic.game.Const.STARCARD_OPTION_COUNT];

    public UI_PopUpWindow_CollectionCardInfo(): base(RenneRa.Window.WindowID.POPUP_WINDOW_COLLECTION_CARD_INFO, true)
    {

    }

    protected override void InitWindow()
    {
        // The components are created before the base setup runs, so later Init calls always have
        // slots to fill.
        AttachComponent();
        base.InitWindow();
    }

    public void Init(int _starCard_id)
    {
        // If the card is not found, the earlier content stays on screen.
        _dbStarCard = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetDBStarCard(0, _starCard_id);
        if (null == _dbStarCard)
            return;

        SetStarCard(GDE_StarCardGrade.Black, _starCard_id);
        SetBlackCardSkill(GDE_StarCardGrade.Black, _dbStarCard);
        SetCardInfo(_dbStarCard);
        SetOption(GDE_StarCardGrade.Black, _dbStarCard);

        // The Black view shows the min button, which switches to BlackMax.
        SetActiveBtn(false);
    }

    private void SetActiveBtn(bool _is_max)
    {
        Helper_UI.SetActive(minBtnObj, !_is_max);
        Helper_UI.SetActive(maxBtnObj, _is_max);
    }

    private void SetBlackCardSkill(GDE_StarCardGrade _grade, GDS_ClientDefine.GDS_StarCard _db_StarCard)
    {
        GDS_ClientDefine.GDS_StarCardSkill info = common.util.singleton<common.GameDB>.instance.FindStarCardSkill_UIMain(_db_StarCard.SkillID);

        if (null == info)
            return;

        if (null != skillNameText)
            skillNameText.text = UIUtility.GetStarCard_SkillName_LK(info.Name);

        if (null != skillTriggerText)
            skillTriggerText.text = UIUtility.GetStarCard_SkillTrigger_LK(info.TriggerType);

        if (null != skillIconImage)
            skillIconImage.sprite = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_SKILL_ICON, info.SkillIcon);

        if (null != skillDescText)
            skillDescText.text = UIUtility.GetStarCard_SkillDesc_LK(info.Name, _grade);
    }

    private void SetCardInfo(GDS_ClientDefine.GDS_StarCard _db_StarCard)
    {
        if (null != nameText)
            nameText.text = UIUtility.GetStarCard_Name_LK(_db_StarCard.Name);

        if (null != titleText)
            titleText.text = UIUtility.GetStarCard_Title_LK(_db_StarCard.Title);

        if (null != birthDayText)
            birthDayText.text = UIUtility.GetStarCard_BirthDay(_db_StarCard.Name);

        if (null != debutDayText)
            debutDayText.text = UIUtility.GetStarCard_DebutDay(_db_StarCard.Name);

        if (null != debutTitleText)
            debutTitleText.text = UIUtility.GetStarCard_DebutTitle(_db_StarCard.Name);
    }

    private void SetOption(GDE_StarCardGrade _grade, GDS_ClientDefine.GDS_StarCard _db_StarCard)
    {
        int count = _starCardOptionList.Length;
        for (int i = 0; i < count; ++i)
        {
            // Slot i shows option i + 1. At BlackMax the overload that takes Black as a second
            // grade is used; other grades pass one grade only.
            if (_grade == GDE_StarCardGrade.BlackMax)
                _starCardOptionList[i].SetOptionData(GDE_StarCardGrade.Black, _grade, (GDE_StarCardOption)(i + 1), _db_StarCard.AbilityID);
            else
                _starCardOptionList[i].SetOptionData(_grade, (GDE_StarCardOption)(i + 1), _db_StarCard.AbilityID);
        }    
    }

    // -------------------------------------------------------
    // 별카드 생성
    // -------------------------------------------------------
    private void SetStarCard(GDE_StarCardGrade _card_grade, int _starCard_id)
    {
        if (null != _starCard)
        {
            Helper_UI.SetActive(_starCard, true);

            // 해당 노출 카드의 경우 제련 정보가 필요하므로, 최초는 유니크 카드를 먼저 찾아서 노출한다.
            var db_starcard = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindStarCardFromStarCardID(_starCard_id);
            if (null != db_starcard)
            {
                // 소유중 일 떄
                _starCard.SetOwnedStarCard(db_starcard.STARCARD_UID, GDE_StarCardGrade.Black);
            }
            else
            {
                // 미 소유중 일 때
                _starCard.SetNotOwnedStarCard(_starCard_id, _card_grade);
            }
        }
    }
    // -------------------------------------------------------
    public void OnBtnClick_Min()
    {
        if(null != _dbStarCard)
        {
            // The min button moves the view to BlackMax and shows the max button, which switches
            // it back.
            SetActiveBtn(true);

            SetOption(GDE_StarCardGrade.BlackMax, _dbStarCard);
            SetBlackCardSkill(GDE_StarCardGrade.BlackMax, _dbStarCard);
            SetStarCard(GDE_StarCardGrade.BlackMax, _dbStarCard.ID);
        }        
    }

    public void OnBtnClick_Max()
    {
        if(null != _dbStarCard)
        {
            SetActiveBtn(false);

            SetOption(GDE_StarCardGrade.Black, _dbStarCard);
            SetBlackCardSkill(GDE_StarCardGrade.Black, _dbStarCard);
            SetStarCard(GDE_StarCardGrade.Black, _dbStarCard.ID);
        }
    }

    // -------------------------------------------------------
    // AttachComponent
    // -------------------------------------------------------
    private void AttachComponent()
    {
        // Creates the large card under starCardTrans and one option slot per array entry under
        // optionTrans.
        _starCard = UIComponent_StarCard_L.CreateComponent(starCardTrans);

        int count = _starCardOptionList.Length;
        for (int i = 0; i < count; ++i)
        {
            _starCardOptionList[i] = UIComponent_RelatedCardDeck_StarCardInformationWindow_OptionSlot.CreateComponent(optionTrans);
        }
    }
}
