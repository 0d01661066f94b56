/*
 * Shows one character's voice-pack status and a rendered preview of the character in the lobby.
 * SetWindowData stores the character ID. SetupComponent then sets the voice icon and price area
 * from lobby status and game data, and SetCharacter asks LobbyRTMgr to draw the character into
 * CharacterImage. ReceiveServerData reruns only the voice setup, and only while the window is
 * shown, so the model is not reloaded. Closing releases the LobbyRTMgr preview before the base
 * close, and each emotion button forwards one animation to that same preview.
 */
using UnityEngine;
using RenneRa.Window;
using UnityEngine.UI;

public class UI_Window_RelatedCharacter_CharacterPreview : UI_Window_RelatedCharacter
{
    #region UIObject
    [SerializeField]
    private RawImage        CharacterImage;
    #endregion

    /// <summary>
    /// Filled and linked in InitWindow; every Helper_Linker call below finds its objects
    /// ("Voice_Icon", "Icon", "Cost_Money" and so on) by name through it.
    /// </summary>
    protected UILinker      Linker;
    /// <summary>
    /// Written only by SetWindowData and read by the setup, preview and voice-purchase calls; it
    /// stays 0 until SetWindowData runs.
    /// </summary>
    protected int           CharacterID;

    public UI_Window_RelatedCharacter_CharacterPreview() :
        base(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PREVIEW)
    {
    }

    protected override void InitWindow()
    {
        // Linking runs once, before base initialization, so the name lookups in SetupComponent
        // resolve on every later call.
        Linker  = GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }

    //***********************************************************************
    // 서버 데이터 수신
    //***********************************************************************
    public override void ReceiveServerData()
    {
        // A refresh that arrives while the window is hidden is dropped; the next SetWindowData
        // rebuilds the section anyway.
        if (IsShown == true)
        {
            SetupComponent();
        }
    }

    //***********************************************************************
    // 데이터 갱신
    //***********************************************************************
    public void SetWindowData(int characteID)
    {
        // The ID is stored first because both SetupComponent and SetCharacter read the field
        // rather than take a parameter.
        CharacterID = characteID;
        SetupComponent();
        SetCharacter();
    }

    //***********************************************************************
    // UIObject 설정
    //***********************************************************************
    private void SetupComponent()
    {
        // If LobbyStatus or the character row is missing, nothing is changed, so the voice objects
        // keep the state they had for the previous character.
        ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (null != lobbyStatus)
        {
            GDS_ClientDefine.GDS_Character charData = AbstractGlobalInstance<LobbyManager>.Get()
                                                        .LobbyStatus.GetDBCharacter(0, CharacterID);
            if (null != charData)
            {
                // Cases: owned with voice shows the icon and the price only if the voice is not
                // yet bought; owned without voice hides both; not owned shows an inactive icon if
                // a voice exists and never shows the price.
                if (true == lobbyStatus.IsOwnedCharacterFromCharID(CharacterID))
                {
                    // An empty ArtistPrefix is treated as "no voice", which hides the voice icon.
                    if (charData.ArtistPrefix != string.Empty)
                    {
                        Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Icon", true);

                        // A bought voice switches the icon to its "Active" child and hides the
                        // price area.
                        if (true == lobbyStatus.IsPurchasedVoiceFromCharID(CharacterID))
                        {
                            Helper_Linker.ToggleLinkedObject(Linker, "Icon", "Active");
                            Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Content", false);
                        }
                        else
                        {
                            Helper_Linker.ToggleLinkedObject(Linker, "Icon", "Deactive");
                            Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Content", true);

                            // 화폐 아이콘
                            {
                                // The currency icon depends on VoicePriceType and is loaded from
                                // the common out-game UI atlas.
                                string iconName = UIUtility.GetPrice_CoinIcon_Lobby(charData.VoicePriceType);
                                Sprite iconSprite = Singleton.Data.SingletonData<ResourceMgr>.Instance
                                                                    .Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON, iconName);
                                Helper_Linker.SetSprite(Linker, "Coin_Icon", iconSprite);
                            }
                            // 화폐 금액
                            Helper_Linker.SetMoney(Linker, "Cost_Money", charData.VoicePrice);
                        }
                    }
                    else
                    {
                        Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Icon", false);
                        Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Content", false);
                    }
                }
                else
                {
                    // For a character the player doesn't own, the voice price area is hidden in
                    // both branches, so a voice can't be offered for purchase here.
                    if (charData.ArtistPrefix != string.Empty)
                    {
                        Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Icon", true);
                        Helper_Linker.ToggleLinkedObject(Linker, "Icon", "Deactive");
                    }
                    else
                    {
                        Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Icon", false);
                    }
                    Helper_Linker.SetActiveLinkedGO(Linker, "Voice_Content", false);
                }
            }
        }
    }

    private void SetCharacter()
    {
        // Without an assigned RawImage, no render preview is requested, and the voice section
        // still works.
        if (null != CharacterImage)
        {
            AbstractGlobalInstance<LobbyRTMgr>.Get().OpenCharacterPreviewWindow(CharacterImage, CharacterID);
        }
    }

    //***********************************************************************
    // 이벤트 함수
    // OnBtnClick_Close()               : 닫기 버튼 클릭
    //***********************************************************************
    public override void OnBtnClick_Close()
    {
        // The render preview is released before the base close runs.
        AbstractGlobalInstance<LobbyRTMgr>.Get().CloseCharacterPreviewWindow();
        base.OnBtnClick_Close();
    }

    public void OnBtnClick_VoicePurchase()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowVoicePurchase(CharacterID);
    }

    public void OnBtnClick_VoiceLookInfo()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowVoiceLookInfo(CharacterID);
    }

    public void OnBtnClick_PlayAni_Angry()
    {
        // Each emotion button passes a single animation ID to the open preview and does no other
        // checks.
        AbstractGlobalInstance<LobbyRTMgr>.Get().PlayAni_CharacterPreviewWindow(LobbyRTMgr.LobbyCharacterAnimDef.EMOTION_ANGRY);
    }

    public void OnBtnClick_PlayAni_Smile()
    {
        AbstractGlobalInstance<LobbyRTMgr>.Get().PlayAni_CharacterPreviewWindow(LobbyRTMgr.LobbyCharacterAnimDef.EMOTION_SMILE);
    }

    public void OnBtnClick_PlayAni_Idle()
    {
        AbstractGlobalInstance<LobbyRTMgr>.Get().PlayAni_CharacterPreviewWindow(LobbyRTMgr.LobbyCharacterAnimDef.EMOTION_IDLE);
    }

    public void OnBtnClick_PlayAni_Sad()
    {
        AbstractGlobalInstance<LobbyRTMgr>.Get().PlayAni_CharacterPreviewWindow(LobbyRTMgr.LobbyCharacterAnimDef.EMOTION_SAD);
    }
}
