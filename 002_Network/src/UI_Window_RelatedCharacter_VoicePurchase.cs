/*
 * Shows the voice lines of one character and handles buying them. SetWindowData stores the
 * character ID and then, in order, sets up the price box, shows the character through LobbyRTMgr,
 * builds one row per voice animation from the game DB and selects the first row. Tapping a row
 * shows the localised line in a speech bubble and plays the voice file. A click blocker covers the
 * list until a coroutine has waited out the clip length. The purchase button either sends a
 * buy_voice request or, by price type, hands off to the not-enough-gold or not-enough-dia
 * handling. On success the account and character data are stored and both character windows are
 * asked to take the new server data. For this window that path is ReceiveServerData, which redraws
 * the price box and list.
 */
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Network.Web.Client;
using MemberShip;
using RenneRa.Window;
using common;
using common.net.msg.web.request;
using common.net.msg.web.response;

/// <summary>
///  아티스트 목소리 구매 창.
/// </summary>
public class UI_Window_RelatedCharacter_VoicePurchase : UI_Window_RelatedCharacter
{
    /// <summary>
    /// This image is handed to LobbyRTMgr to display the character.
    /// </summary>
    [SerializeField] private RawImage CharacterImage;
    [SerializeField] private UI_ScrollContent_VoiceList ScrollContent;
    
    // ============================================================
    protected class VoiceSlotData
    {
        public int		CharacterID;
        public int		CharacterAniID;

        public VoiceSlotData(GDS_ClientDefine.GDS_CharacterAni script)
        {
            CharacterAniID = script.ID;
            CharacterID = script.CharacterID;
        }

        /// <summary>
        /// Data is copied only when the animation ID differs, so the same ID leaves the row
        /// unchanged.
        /// </summary>
        public void SetData(GDS_ClientDefine.GDS_CharacterAni script)
        {
            // 데이터 갱신.
            if (CharacterAniID != script.ID)
            {
                CharacterAniID = script.ID;
                CharacterID = script.CharacterID;
            }
        }

        public void Clear()
        {
            CharacterID = 0;
            CharacterAniID = 0;
        }
    }

    // get, set, ---------------------------------------------
    protected UILinker			Linker;
    protected int				CharacterID;// 캐릭터 ID.
    /// <summary>
    /// The clip length is stored here by the slot click and read by StartRoutine as its wait time.
    /// </summary>
    protected float				VoiceSountLength;
    /// <summary>
    /// The value stays -1 until SetWindowData selects row 0; Clear puts it back to -1.
    /// </summary>
    protected int				CurSelectIndex		= -1;
    protected List<VoiceSlotData> VoiceDataList	= new List<VoiceSlotData>();


    // ------------------------------------------------------------
    public UI_Window_RelatedCharacter_VoicePurchase() : base(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE)
    { }

    // init -------------------------------------------------
    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        // Components are linked before base init, because every named lookup below goes through
        // Linker.
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    // event ------------------------------------------------
    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        if (null != ScrollContent) {
            // The row callbacks are reassigned on each show, so they are in place before any list
            // refresh.
            ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
            ScrollContent.eventClearItem = OnScrollClearListItem;
        }
    }

    public override void HideWindow(bool isAnimation)
    {
        // The character display is closed before the base hide; OnBtnClick_Close does the same.
        AbstractGlobalInstance<LobbyRTMgr>.Get().CloseVoicePurchaseWindow();
        base.HideWindow(isAnimation);
    }
    
    public override void ReceiveServerData()
    {
        // Server data that arrives while the window is hidden is ignored; when shown, the box and
        // rows are rebuilt and the stored selection is restored.
        if (true == IsShown) {
			SetupComponent();
            TryListUpdate(true, true);
        }
    }

    // option -----------------------------------------------
    private void TryListUpdate(bool isChanged, bool isSelect = false)
    {
        if (null != ScrollContent) {
            ScrollContent.TryListUpdate(VoiceDataList.Count, isChanged);
            if (true == isSelect) {
                ScrollContent.SelectedItem(CurSelectIndex);
            }
        }
    }

    public void SetWindowData(int characterID)
    {
        // The ID must be set first, because every step below looks the character up by it.
        CharacterID = characterID;

        // 버튼 셋팅.
        SetupComponent();

        // 아바타 셋팅.
        SetCharacter();

        // GameDB 캐릭터 아이디에 메칭되는 목소리 데이터 뽑아놓기.
        InitVoiceData();
        
        // 첫번째 거 선택.
        CurSelectIndex = 0;

        TryListUpdate(true, true);
    }

    private void SetupComponent()
    {
        // 구매 완료 상태.
        GDS_ClientDefine.GDS_Character script = common.GameDB.instance.FindCharacter(CharacterID);
        if (null != script) {
            // 슬롯 리스트 클릭 불가 표시 끄기.
            if (true == Helper_Linker.ActiveInHierarchy(Linker, "NotClickable_SlotList")) {
                Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_SlotList", false);
            }

            // Once voices are bought the price box is hidden; otherwise it is filled with the coin
            // icon and price from the character record.
            bool isOpen = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchasedVoiceFromCharID(CharacterID);
            if (true == isOpen) {
            	// 옵스 박스 끄기.
            	Helper_Linker.SetActiveLinkedGO(Linker, "Operate_Box", false);
            }
            else {
				// 구매할 수 있는 비용 타입키.
				string coinImagePath = UIUtility.GetPrice_CoinIcon_Lobby(script.VoicePriceType);
        
				// 비용 돈 타입.
				Sprite coinSprite = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON,coinImagePath);
				Helper_Linker.SetSprite(Linker, "Coin_Icon", coinSprite);
        
				// 구매 비용.
				Helper_Linker.SetMoney(Linker, "Cost_Money", script.VoicePrice);

                // 옵스 박스 켜기.
                Helper_Linker.SetActiveLinkedGO(Linker, "Operate_Box", true);
            }
        }
    }

    private void SetCharacter()
    {
        if (null != CharacterImage) {
            AbstractGlobalInstance<LobbyRTMgr>.Get().OpenVoicePurchaseWindow(CharacterImage, CharacterID);
        }
    }

    private void InitVoiceData()
    {
        // Rows are rebuilt from the DB list on each SetWindowData.
        VoiceDataList.Clear();

        List<GDS_ClientDefine.GDS_CharacterAni> scripts = common.GameDB.instance.GetCharacterAniList(CharacterID);
        if (null != scripts) {
            int max = scripts.Count;
            for(int i = 0; i < max; ++i) {
                AddVoiceData(scripts[i]);
            }
        }
    }

    private void AddVoiceData(GDS_ClientDefine.GDS_CharacterAni characterAni)
    {
        // A repeated animation ID updates its existing row instead of adding one. For example, IDs
        // [4, 9, 4] give two rows. The empty-list branch only skips the search.
        if (0 < VoiceDataList.Count) {
            int index = VoiceDataList.FindIndex(data => { return (data.CharacterAniID == characterAni.ID); });
            if (0 <= index) {
                VoiceDataList[index].SetData(characterAni);
            }
            else {
                VoiceDataList.Add(new VoiceSlotData(characterAni));
            }
        }
        else {
            VoiceDataList.Add(new VoiceSlotData(characterAni));
        }
    }

    // 데이터 청소.
    void Clear()
    {
        VoiceDataList.Clear();
        CurSelectIndex = -1;
    }
    
    // 목소리 구입.
    void OnRequest_VoicePurchase()
    {
        common.net.msg.web.request.buy_voice request = new common.net.msg.web.request.buy_voice();
        if (null != request) {
            // 캐릭터 정보 얻기.
			GDS_ClientDefine.GDS_Character script = GameDB.instance.FindCharacter(CharacterID);
            if (null != script) {
				// 요청할 캐릭터 아이디.
				request.character_id = script.ID;

				// 요청할 목소리 구매 타입.
				request.price_type = script.VoicePriceType;

				// 요청.
				HttpProtocolManager.GetInstance().Request(request,OnSuccess_VoicePurchase);
            }
        }
    }

    // event ------------------------------------------------
    void OnSuccess_VoicePurchase(common.net.msg.web.response.header response)
    {
        // A non-success result changes nothing in this window.
        if (response.result_code == common.net.msg.web.result.success) {
            // 결과.
            common.net.msg.web.response.buy_voice pData = response as common.net.msg.web.response.buy_voice;

            // 갱신된 계정 정보 받아옴.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(pData.account_info);

            // 갱신된 캐릭터 정보 받아옴.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.AddCharacter(pData.character_info);

            // 갱신된 정보로 갱신 수행. 샀기 때문에 버튼이 갱신되며 목소리 플레이 버튼이 활성화됨.
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PREVIEW);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE);

            // 갱신.              
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
        }
    }

    void OnScrollUpdateListItem(int index, UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot slot)
    {
        if (0 <= index && index < VoiceDataList.Count) {
            VoiceSlotData script = VoiceDataList[index];
            if (null != script) {
                slot.SetVoiceData(script.CharacterID, script.CharacterAniID);
                // Each row reports its animation ID back to OnCallback_SlotClick.
                slot.SetEventHandler(OnCallback_SlotClick);
            }
        }
    }

    void OnScrollClearListItem(int index, UIComponent_RelatedCharacter_VoicePurchaseWindow_VoiceSlot slot)
    {
        if (null != slot) {
            slot.Clear();
        }
    }

    void OnCallback_SlotClick(int characterAniID)
    {
        // 퍼포먼스 정보 얻기.
        GDS_ClientDefine.GDS_CharacterAni script = common.GameDB.instance.FindCharacterAni(characterAniID);
        if (null != script) {
            // 말풍선창에 현제 캐릭터 목소리 텍스트 뿌려주기.
            string voiceStr = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(script.LocalizeKey);
           
            // 말풍선창 열어주기.
            Helper_Linker.SetActiveLinkedGO(Linker, "SpeechBubble_Box", true);
            Helper_Linker.SetText(Linker, "Speech_Text", voiceStr);
            
            // The clip length is read before playing so the coroutine knows how long to keep the
            // bubble up.
            VoiceSountLength = PlaySound_Character.Length(script.ArtistVoiceFile, true);

            // 목소리 플레이.
            PlaySound_Character.Play_ArtistVoice(script.ArtistVoiceFile, false);
            
            // 리스트 나머지들 모두 클릭불가하게하기.
            Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_SlotList", true);
            
            // While this runs, NotClickable_SlotList is active; the routine switches it off
            // together with the bubble.
            StartCoroutine(StartRoutine());
           }
    }
    
    IEnumerator StartRoutine()
    {   
        yield return new WaitForSeconds(VoiceSountLength);

        // 말풍선창 닫아주기.
        Helper_Linker.SetActiveLinkedGO(Linker, "SpeechBubble_Box", false);

        // 리스트 다시 클릭 가능하게하기.
        Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_SlotList", false);

        yield break;
    }

    // UI input ---------------------------------------------
    public override void OnBtnClick_Close()
    {
        AbstractGlobalInstance<LobbyRTMgr>.Get().CloseVoicePurchaseWindow();
        base.OnBtnClick_Close();
    }

    public void OnBtnClick_Cancel()
    {
        HideWindow(true);
    }

    public void OnBtnClick_Purchase()
    {
        // A true result sends the request; otherwise the price type decides which shortage handler
        // runs.
        bool isOpen = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseVoiceFromCharID(CharacterID);
        if (true == isOpen) {
            OnRequest_VoicePurchase();
            return;
        }

        GDS_ClientDefine.GDS_Character script = common.GameDB.instance.FindCharacter(CharacterID);
        if (null == script) {
			return;
        }

        // 코인이 부족할 때.
        if (GDE_PriceType.GOLD == script.VoicePriceType) {
            // The gold handler also gets the price and this window's ID; the dia handler gets only
            // its popup ID.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(script.VoicePrice, PopUpID.NOT_ENOUCH_GOLD_PURCHASE_VOICE, WndID);
        }
        // 다이아가 부족할 때.
        else if (GDE_PriceType.DIA == script.VoicePriceType) {
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_VOICE);
        }
    }
}
