///=====================================================
/// UIComponent_StarCard_L
///=====================================================

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Singleton;
using Data = Singleton.Data;
using RenneRa;
using RenneRa.Manager;
using RenneRa.Window;
using RenneRa.Resource;
using common.util;
using common;
using Transform = UnityEngine.Transform;
using Debug = UnityEngine.Debug;
using System;

/// <summary>
/// Large star card view with two child layouts, NormalCard and BlackCard. The layout shown is
/// picked by the card type, and the card is set either from an owned instance ID or from a DB ID.
/// </summary>
[AddComponentMenu("RenneRa/UIComponent/StarCard_L")]
public class UIComponent_StarCard_L : UILinker
{
    //=====================================================
    // public values
    //=====================================================
    protected int               StarCardID;         // DB ID
    /// <summary>
    /// Only one of the two IDs is set at a time: each setter resets the other one to 0.
    /// SetupComponent passes both to the lobby status lookup.
    /// </summary>
    protected long              StarCardUID;        // DB Instance ID(유저가 보유하고 있을 경우에만)

    /// <summary>
    /// Cached in Awake, together with the width, for callers that use the getters.
    /// </summary>
    protected CanvasGroup       SelfCanvasGroup;

    protected float             StarCardWidth;



    /// <summary>
    /// Each setter drives one child layout. Both are bound in Awake, so setup calls must come after
    /// Awake.
    /// </summary>
    private UIDataSetter_NormalCard DS_NormalCard   = new UIDataSetter_NormalCard();
    private UIDataSetter_BlackCard  DS_BlackCard    = new UIDataSetter_BlackCard();


    #region NativeUI Event

    //=====================================================
    //
    //=====================================================
    public int GetStarCardID()
    {
        return StarCardID;
    }


    public float GetStarCardWidth()
    {
        return StarCardWidth;
    }

    public CanvasGroup GetStarCardCanvasGroup()
    {
        return SelfCanvasGroup;
    }

    //=====================================================
    //
    //=====================================================
    void Awake()
    {
        // init UI-data-setter
        DS_NormalCard.LinkToGameObject(transform.FindChild("NormalCard").gameObject);
        // The children must be named exactly NormalCard and BlackCard. The width is read from the
        // rect as it is at Awake time.
        DS_BlackCard.LinkToGameObject(transform.FindChild("BlackCard").gameObject);

        RectTransform _selfRect = GetComponent<RectTransform>();
        SelfCanvasGroup = GetComponent<CanvasGroup>();
        StarCardWidth = _selfRect.rect.width;
    }
    #endregion

    #region called by Manager

    //=====================================================
    /// <summary>
    /// UID로 설정하는 함수
    /// </summary>
    /// <param name="starcardUID"></param>
    public void SetOwnedStarCard(long starcardUID, GDE_StarCardGrade _grade = GDE_StarCardGrade.NORMAL)
    {
        // The DB ID is reset to 0, so GetStarCardID returns 0 for cards set this way.
        StarCardID      = 0;
        StarCardUID     = starcardUID;
        SetupComponent(_grade);
    }

    //=====================================================
    /// <summary>
    /// DBID로 설정하는 함수
    /// </summary>
    /// <param name="starcardID"></param>
    public void SetNotOwnedStarCard(int starcardID, GDE_StarCardGrade _grade = GDE_StarCardGrade.NORMAL)
    {
        StarCardUID     = 0;
        StarCardID      = starcardID;
        SetupComponent(_grade);
    }

    /// <summary>
    /// Returns StarCardID, the DB ID, the same value as GetStarCardID. It does not return
    /// StarCardUID.
    /// </summary>
    public int GetStarCardInstID()
    {
        return StarCardID;
    }
    #endregion

    //=====================================================
    //
    //=====================================================
    private void SetupComponent(GDE_StarCardGrade _card_grade)
    {
        // If the card is not found, an error is logged and neither layout is changed.
        GDS_ClientDefine.GDS_StarCard _db_starcard = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetDBStarCard(StarCardUID, StarCardID);
        if (null == _db_starcard)
        {
            Debug.LogError("UIComponent_StarCard_S::SetupComponent() GDS_StarCard is null.");
            return;
        }

        // For an owned card, the grade is read from the lobby status and the argument is ignored.
        // For a card that is not owned, the argument is used.
        GDE_StarCardGrade _grade = (0 < StarCardUID) ? AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetStarCardGrade(StarCardUID) : _card_grade;

        // Only the BLACK type uses the black layout. Every other card type uses the normal layout.
        if (GDE_StarCardType.BLACK == _db_starcard.CardType)
        {
            Helper_UI.SetActive(DS_BlackCard.goTarget, true);
            Helper_UI.SetActive(DS_NormalCard.goTarget, false);
            DS_BlackCard.SetData(_db_starcard.ID, _grade);
        }
        else
        {
            Helper_UI.SetActive(DS_BlackCard.goTarget, false);
            Helper_UI.SetActive(DS_NormalCard.goTarget, true);
            DS_NormalCard.SetData(_db_starcard.ID, _grade);
        }
    }

    /// <summary>
    /// Sets the view straight from GameDB with an explicit grade and without using lobby status.
    /// StarCardID and StarCardUID are left unchanged.
    /// </summary>
    public void SetComponentForTool(int starcardID, GDE_StarCardGrade starcardGrade)
    {
        GDS_ClientDefine.GDS_StarCard _db_starcard = GameDB.instance.FindStarCard(starcardID);
        if (null == _db_starcard)
        {
            Debug.LogError("UIComponent_StarCard_S::SetupComponent() GDS_StarCard is null.");
            return;
        }

        GDE_StarCardGrade _grade = starcardGrade;

        if (GDE_StarCardType.BLACK == _db_starcard.CardType)
        {
            Helper_UI.SetActive(DS_BlackCard.goTarget, true);
            Helper_UI.SetActive(DS_NormalCard.goTarget, false);
            DS_BlackCard.SetData(_db_starcard.ID, _grade);
        }
        else
        {
            Helper_UI.SetActive(DS_BlackCard.goTarget, false);
            Helper_UI.SetActive(DS_NormalCard.goTarget, true);
            DS_NormalCard.SetData(_db_starcard.ID, _grade);
        }
    }

    //=====================================================
    // Create StarCard Methods
    //=====================================================
    #region UI Create
    public static UIComponent_StarCard_L CreateComponent(Transform parent)
    {
        GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_StarCard_L");
        GameObject _gameObject = UnityEngine.GameObject.Instantiate(_prefab) as GameObject;
        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = UnityEngine.Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);
        return _gameObject.GetComponent<UIComponent_StarCard_L>();
    }

    /// <summary>
    /// Coroutine version of CreateComponent. It waits for the prefab to load through the callback,
    /// instantiates it, waits one frame, then places the object and passes it, still inactive, to
    /// OnCreate.
    /// </summary>
    public static System.Collections.IEnumerator CreateComponent_Async(Transform parent, Action<UIComponent_StarCard_L> OnCreate)
    {
        GameObject _prefab = null;

        yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_StarCard_L", (p) =>
        {
            _prefab = p;
        });

        GameObject _gameObject = UnityEngine.GameObject.Instantiate(_prefab) as GameObject;
        yield return null;

        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = UnityEngine.Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);
        OnCreate(_gameObject.GetComponent<UIComponent_StarCard_L>());
    }
    #endregion

    //=====================================================
    // sub class 선언
    //=====================================================
    private class UIDataSetter_NormalCard : UIDataSetter
    {
        //=====================================================
        //
        //=====================================================
        public void SetData(int starcardID, GDE_StarCardGrade starcardGrade)
        {
            // If the DB ID is unknown, nothing in the normal layout changes.
            GDS_ClientDefine.GDS_StarCard _db_starcard = GameDB.instance.FindStarCard(starcardID);
            if (null != _db_starcard)
            {
                string      _frameTag   = GetFrameEffectTag(starcardGrade);
                string      _name       = UIUtility.GetStarCard_Name_LK(_db_starcard.Name);
                string      _framesp    = UIUtility.GetStarCard_LargeFrame_SP(_db_starcard.CardType, starcardGrade);

                Sprite      _frameSp    = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_FRAME, _framesp);
                Sprite      _pictureSp  = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD, _db_starcard.ImgName);

                Helper_Linker.SetText(CompLinker, "Name", _name);
                Helper_Linker.SetSprite(CompLinker, "Frame", _frameSp);
                Helper_Linker.SetSprite(CompLinker, "Picture", _pictureSp);

                // The grade letter from GetFrameEffectTag is passed to the FrameEffect linker.
                Helper_Linker.ToggleLinkedObject(CompLinker, "FrameEffect", _frameTag);
                // The team box is shown only when Group_Img_Path is not empty. Its sprite comes
                // from the star card frame atlas.
                if (false == string.IsNullOrEmpty(_db_starcard.Group_Img_Path))
                {
                    Sprite _teamSp = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_FRAME, _db_starcard.Group_Img_Path);
                    Helper_Linker.SetSprite(CompLinker, "Team", _teamSp);
                    Helper_Linker.SetActiveLinkedGO(CompLinker, "TeamBox", true);
                }
                else
                {
                    Helper_Linker.SetActiveLinkedGO(CompLinker, "TeamBox", false);
                }
            }
        }

        /// <summary>
        /// Maps two grades to each letter: NORMAL and BRONZE to C, SILVER and GOLD to B, SAPPHIRE
        /// and RUBY to A. DIAMOND alone maps to S, and any other grade gives an empty string.
        /// </summary>
        private string  GetFrameEffectTag( GDE_StarCardGrade starcardGrade )
        {
            switch (starcardGrade)
            {
                case GDE_StarCardGrade.NORMAL:
                case GDE_StarCardGrade.BRONZE:
                    return "C";

                case GDE_StarCardGrade.SILVER:
                case GDE_StarCardGrade.GOLD:
                    return "B";

                case GDE_StarCardGrade.SAPPHIRE:
                case GDE_StarCardGrade.RUBY:
                    return "A";

                case GDE_StarCardGrade.DIAMOND:
                    return "S";
                    
            }

            return string.Empty;
        }
    }

    private class UIDataSetter_BlackCard : UIDataSetter
    {
        //=====================================================
        //
        //=====================================================
        public void SetData(int starCardID, GDE_StarCardGrade starcardGrade)
        {
            GDS_ClientDefine.GDS_StarCard _db_starcard = GameDB.instance.FindStarCard(starCardID);
            // The black layout needs both the card row and its skill row. If either is missing, it
            // returns without changing anything.
            if (null == _db_starcard) return;

            GDS_ClientDefine.GDS_StarCardSkill _db_starCardSkill = GameDB.instance.FindStarCardSkill_UIMain(_db_starcard.SkillID);
            if (null == _db_starCardSkill) return;


            // 일반카드의 UI Component에도 사용되도록 UIUtility.GetStarCard_Name() 를 사용

            string _name = UIUtility.GetStarCard_Name_LK(_db_starcard.Name);
            string _title = UIUtility.GetStarCard_Title_LK(_db_starcard.Title);
            string _framesp = UIUtility.GetStarCard_LargeFrame_SP(_db_starcard.CardType, starcardGrade);

            Sprite _frameSp = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_FRAME, _framesp);
            Sprite _pictureSp = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURE_STARCARD, _db_starcard.ImgName);

            Helper_Linker.SetText(CompLinker, "Name", _name);
            Helper_Linker.SetText(CompLinker, "Title", _title);
            Helper_Linker.SetSprite(CompLinker, "Frame", _frameSp);
            Helper_Linker.SetSprite(CompLinker, "Picture", _pictureSp);

            if (false == string.IsNullOrEmpty(_db_starcard.Group_Img_Path))
            {
                Sprite _teamSp = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_STARCARD_FRAME, _db_starcard.Group_Img_Path);
                Helper_Linker.SetSprite(CompLinker, "Team", _teamSp);
                Helper_Linker.SetActiveLinkedGO(CompLinker, "TeamBox", true);
            }
            else
            {
                Helper_Linker.SetActiveLinkedGO(CompLinker, "TeamBox", false);
            }

            // 일반카드와 다른 부분
            string _skillName = UIUtility.GetStarCard_SkillName_LK(_db_starCardSkill.Name);
            // The skill description is looked up with the grade as well as the skill name.
            string _skillDesc = UIUtility.GetStarCard_SkillDesc_LK(_db_starCardSkill.Name, starcardGrade);
            string _skillTrigger = UIUtility.GetStarCard_SkillTrigger_LK(_db_starCardSkill.TriggerType);
            Sprite _skillIconSp = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_SKILL_ICON, _db_starCardSkill.SkillIcon);

            Helper_Linker.SetText(CompLinker, "SkillName", _skillName);
            Helper_Linker.SetText(CompLinker, "SkillDesc", _skillDesc);
            Helper_Linker.SetText(CompLinker, "SkillTrigger", _skillTrigger);
            Helper_Linker.SetSprite(CompLinker, "SkillIcon", _skillIconSp);

            // One star per grade from BRONZE to DIAMOND. The key digit is one less than the
            // grade's enum value, and a star is active when its value is at or below the card's
            // grade.
            for (GDE_StarCardGrade _index = GDE_StarCardGrade.BRONZE; _index <= GDE_StarCardGrade.DIAMOND; ++_index)
            {
                string _key = string.Format("Star_0{0}", ((int)_index - 1));
                Helper_Linker.SetActiveLinkedGO(CompLinker, _key, (int)_index <= (int)starcardGrade);
            }
        }
    }
}
