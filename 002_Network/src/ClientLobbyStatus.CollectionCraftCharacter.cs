/*
 * Keeps the lobby's collection, craft, character and dice state in step with web server replies,
 * as one part of the partial ClientLobbyStatus class. Each request first waits for any pending
 * HTTP request to finish, and craft requests first pass local dust and gold checks. On a Success
 * result, the callbacks copy account, card, item and character data into the shared lists and then
 * refresh the open windows. The "new" marks for collection cards and characters come from
 * PlayerPrefs: each ID has its own int key, built from a prefix plus the ID. A mark appears when
 * the saved value differs from current ownership. Character and dice lists are replaced in full on
 * login or relogin, and are searched by linear scans.
 */
using UnityEngine;
using System.Collections.Generic;
using RenneRa.Window;
using GDS_ClientDefine;

using common;
using common.dto.web;
using common.net.msg.web;

using Singleton.Data;
using SaveDB;
public partial class ClientLobbyStatus
{
    // NETWORK : GiftBox
    #region [NETWORK] : GiftBox
    private void OnSuccess_GiftBox(common.net.msg.web.response.header response)
    {
        // Reads the generic header as the gift box payload; no result_code test is made here, and
        // its account, card, character, dice and item fields are applied as received.
        common.net.msg.web.response.gift_box_open gift_box_open = response as common.net.msg.web.response.gift_box_open;

        // The owned data is renewed through LobbyManager's LobbyStatus before anything reads it,
        // so the gift box data, swipe windows and mission checks below all see the new state.
        LobbyManager.Get().LobbyStatus.SetAccount( gift_box_open.account_info );
        LobbyManager.Get().LobbyStatus.RenewalStarCardList( gift_box_open.starcard_list );
        LobbyManager.Get().LobbyStatus.RenewalCharacter( gift_box_open.character_info );
        LobbyManager.Get().LobbyStatus.AddDice( gift_box_open.dice_info );
        LobbyManager.Get().LobbyStatus.SetOwnedItemList( gift_box_open.item_list );

        // Runs only after all owned lists are renewed, so it works on the updated account and
        // inventory.
        SetData_GiftBox();

        // UIDATA : SwipeWindow All
        LobbyManager.Get().ReceiveUIServerData_AllSwipeWindow();

        // Mission
        MissionMgr.Instance.TryMission_Completeion(false);

        // 가챠 창이 열려있지 않는지 확인
        UI_PopUpWindow_Gacha window = WindowOutGameManager.Get().GetWindow(WindowID.POPUP_WINDOW_GACHA) as UI_PopUpWindow_Gacha;
        // The gacha popup is filled with this payload and shown only when the window exists and is
        // hidden; an already visible popup is neither re-initialised nor shown again.
        if ( null != window && window.IsShown == false)
        {
            window.Init(gift_box_open);
            WindowOutGameManager.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_GACHA, true);
        }       
    }
    #endregion

    // COLLECTION
    #region [COLLECTION]
    public void InitSaveClient_Collection()
    {
        // GameDB
        List<GDS_CollectionList> list = GameDB.instance.GetCollectionList();
        // Only the first collection card's key is tested as a marker. If it is missing, as on a
        // first run, every card's current ownership is saved as the baseline, so no card shows as
        // new at the start.
        if (null != list && 0 < list.Count)
        {
            // The key for list[0] stands for the whole set, because SaveClient_Collection and
            // ClearPlayerPrefs_Collection write or delete all keys together.
            if (false == PlayerPrefs.HasKey(GetClient_SaveCollectionKey(list[0].StarCardID)))
            {
                SaveClient_Collection();
            }
        }
    }

    //-- Save
    public void SaveClient_Collection()
    {
        // GameDB
        List<GDS_CollectionList> list = GameDB.instance.GetCollectionList();
        // Writes one int per collection card: 1 if owned, 0 if not. For example, card 101 owned
        // and card 102 not owned give prefix+"101"=1 and prefix+"102"=0.
        if( null != list && 0 < list.Count )
        {
            int starcard_id = 0;
            for (int i = 0, loop = list.Count; i < loop; ++i)
            {
                starcard_id = list[i].StarCardID;
                PlayerPrefs.SetInt(GetClient_SaveCollectionKey(starcard_id), GetClient_OwnedCardValue(starcard_id));
            }
        }
    }

    //-- Clear
    public void ClearPlayerPrefs_Collection()
    {
        // GameDB
        List<GDS_CollectionList> list = GameDB.instance.GetCollectionList();
        // Deletes exactly the keys SaveClient_Collection writes; the next
        // InitSaveClient_Collection then finds the first key missing and saves a new baseline.
        if (null != list && 0 < list.Count)
        {
            int starcard_id = 0;
            for (int i = 0, loop = list.Count; i < loop; ++i)
            {
                starcard_id = list[i].StarCardID;
                PlayerPrefs.DeleteKey(GetClient_SaveCollectionKey(starcard_id));
            }
        }
    }
    private string GetClient_SaveCollectionKey(int _card_id)
    {
        // The key is COLLECTION_CARD_ID_KEY followed by the decimal ID, so card 101 becomes
        // prefix+"101". Save, clear and compare all build their keys here.
        return string.Concat(COLLECTION_CARD_ID_KEY, _card_id.ToString());
    }
    /// <summary>
    /// Ownership is cut down to 1 or 0 depending on whether FindStarCardFromStarCardID finds the
    /// card; the stack size plays no part.
    /// </summary>
    private int GetClient_OwnedCardValue(int _card_id)
    {
        // StarCard
        common.dto.web.STARCARD starcard = FindStarCardFromStarCardID(_card_id);

        // Result
        return null == starcard ? 0 : 1;
    }
    
    /// <summary>
    /// Returns true at the first collection card whose saved flag differs from its current
    /// ownership; a null or empty collection list gives false.
    /// </summary>
    public bool IsSaveClient_Collection()
    {
        // GameDB
        List<GDS_CollectionList> list = GameDB.instance.GetCollectionList();
        if (null != list && 0 < list.Count)
        {
            for (int i = 0, loop = list.Count; i < loop; ++i)
            { 
                if ( IsSaveClient_Collection(list[i].StarCardID) )
                {
                    // Is New Mark
                    return true;
                }
            }
        }

        // 없음
        return false;
    }
    public bool IsSaveClient_Collection(int _starcard_id)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a card that is owned but never saved
        // compares 0 against 1 and counts as new.
        int save  = PlayerPrefs.GetInt( GetClient_SaveCollectionKey(_starcard_id) );
        int count = GetClient_OwnedCardValue(_starcard_id);

        // Is New Mark
        if ( save != count )
        {
            // A difference in either direction counts, so a card saved as 1 that is no longer
            // owned also sets the mark.
            return true;
        }

        return false;
    }
    /// <summary>
    /// The mark is on when either the client-side ownership compare or the server-side reward check
    /// finds something; the client check runs first and can settle the result alone.
    /// </summary>
    public bool IsCollectionNewMark()
    {
        if(IsSaveClient_Collection())
        {
            return true;
        }

        if(IsSaveServer_Collection())
        {
            return true;
        }

        return false;
    }

    private void SetData_Collection(List<common.dto.web.COLLECTION_REWARD> _reward_list)
    {
        // Replaces the whole reward list with the server's list; AddRange needs a non-null list.
        CollectionRewardList.Clear();
        CollectionRewardList.AddRange(_reward_list);
    }
    private void SetCollectionReward(common.dto.web.COLLECTION_REWARD _reward)
    {
        if (null != CollectionRewardList)
        {
            // Upsert by COLLECTION_ID: an existing entry is overwritten in place, otherwise the
            // reward is appended, so one reply never adds a second entry for a known ID.
            int index = CollectionRewardList.FindIndex( data => data.COLLECTION_ID == _reward.COLLECTION_ID );
            if( 0 <= index )
            {
                CollectionRewardList[index] = _reward;
            }
            else
            {
                CollectionRewardList.Add(_reward);
            }
        }
    }
    /// <summary>
    /// OwnedStarCardList pairs keys with flags against the current reward list, and any true flag
    /// turns on the mark. A null owned list or an empty result gives false.
    /// </summary>
    public bool IsSaveServer_Collection()
    {
        if (null != OwnedStarCardList)
        {
            // The check list is built again on each call from CollectionRewardList, so it reflects
            // the latest SetCollectionReward or SetData_Collection.
            List<KeyValuePair<int, bool>> check_list = OwnedStarCardList.check_collection_reward_list(CollectionRewardList);
            if( null != check_list && 0 < check_list.Count )
            {
                for (int i = 0, loop = check_list.Count; i < loop; ++i )
                { 
                    if( check_list[i].Value )
                    { 
                        return true;
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Like the check above, but for one group: it returns the flag of the first pair whose Key
    /// equals _group_id, or false when no pair matches.
    /// </summary>
    public bool IsSaveServer_Collection(int _group_id)
    {
        if (null != OwnedStarCardList)
        {
            List<KeyValuePair<int, bool>> check_list = OwnedStarCardList.check_collection_reward_list(CollectionRewardList);
            if( null != check_list && 0 < check_list.Count )
            {
                int index = check_list.FindIndex( data => data.Key == _group_id );
                if( 0 <= index )
                {
                    return check_list[index].Value;
                }
            }
        }

        return false;
    }

    // NETWORK : Reward
    public void OnRequest_CollectionReward(int _collection_id)
    {
        // While another web request is pending, the call is ignored rather than queued, so a
        // repeated reward request sends nothing.
        if(Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        common.net.msg.web.request.collection_reward msg = new common.net.msg.web.request.collection_reward();
        if( null != msg )
        {
            msg.m_collection_id = _collection_id;
            // OnSuccess_CollectionReward receives the reply; nothing else in this class is changed
            // until it runs.
            Network.Web.Client.HttpProtocolManager.GetInstance().Request(msg, OnSuccess_CollectionReward, null, true);
        }
    }
    private void OnSuccess_CollectionReward(common.net.msg.web.response.header response)
    {
        // Any result other than Success leaves all state, popups and windows untouched.
        if (response.result_code == common.net.msg.web.result.Success)
        {
            // Applies in order the account, the reward entry, the item, the star card back, and
            // then the WorldTour UI data, so the UI refresh reads the values already updated.
            common.net.msg.web.response.collection_reward collection_reward = response as common.net.msg.web.response.collection_reward;

            // Account
            SetAccount(collection_reward.account_info);

            // Collection Reward
            SetCollectionReward(collection_reward.collection_reward_info);

            // Item Owned
            SetOwnedItem(collection_reward.item_info);

            // StarCard Back Owned
            SetOwnedStarCardBack(collection_reward.starcard_back_info);

            // UIDATA : WorldTour
            LobbyManager.Get().ReceiveUIServerData_WorldTour();

            // SetPopUpWindow_Default : COMPLETE
            GDS_Collection collection = GameDB.instance.FindCollection(collection_reward.collection_reward_info.COLLECTION_ID);
            // If GameDB has no entry for the rewarded collection ID, no popup is shown, but the
            // reward list window below is still refreshed.
            if (null != collection)
            {
                // The collection's RewardType name is localized first and inserted into the
                // LOBBY_COMMON_REWARD text, which is then passed with
                // LOBBY_COLLECTION_PERFECTREWARD to a one-button confirm popup.
                string desc = Localization.Instance.GetLocalizeStr("LOBBY_COMMON_REWARD", new[] { Localization.Instance.GetLocalizeStr(collection.RewardType.ToString(), new string[0]) });
                LobbyUI.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, new[] { "LOBBY_COLLECTION_PERFECTREWARD", desc });
            }

            // Reward List Data
            UI_Window_RelatedWorldTour_Collection window = WindowOutGameManager.Get().GetWindow(WindowID.RELATED_WORLDTOUR_COLLECTION) as UI_Window_RelatedWorldTour_Collection;
            // Unlike the craft refresh, this one does not test IsShown; any existing collection
            // window updates its list.
            if (null != window)
            { 
                window.TryListUpdate();
            }
        }
    }
    #endregion

    // CRAFT
    #region [CRAFT]
    public long GetWeeklyLimitDust()
    {
        // Stardust left this week is the best grade's CraftStardustUseLimit minus
        // WEEKLY_USE_STAR_DUST. With a limit of 500 and 120 used, the result is 380. A missing
        // grade, a limit of 0 or less, or usage above the limit (for example 600 of 500) gives 0,
        // never a negative value.
        long limit_dust = 0;
        GDS_UserGrade grade = GameDB.instance.FindUserGrade(Account.BEST_USER_GRADE_ID);
        if( null != grade )
        {
            int max_dust = grade.CraftStardustUseLimit;
            int use_dust = Account.WEEKLY_USE_STAR_DUST;
            if( 0 < max_dust && use_dust <= max_dust )
            {
                limit_dust = (max_dust - use_dust);          
            }
        }
        return limit_dust;
    }
    /// <summary>
    /// Three checks run in order: the weekly dust limit, the dust owned, then the gold. The first
    /// that fails shows its own popup and returns false, so later checks and the request never run.
    /// </summary>
    private bool CheckCraft_Make(long _price, int _dust_count)
    { 
        // 최대 사용량
        if (0 >= GetWeeklyLimitDust() || GetWeeklyLimitDust() < _dust_count)
        {
            // This limit failure uses the LOBBY_CRAFT_USEALLSTSTARDUST text, while
            // CheckCraft_LimitDust uses LOBBY_CRAFT_ITEM_MAKE_FAIL_MAXSTARDUST for the same
            // condition.
            LobbyUI.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, new string[] { "LOBBY_CRAFT", "LOBBY_CRAFT_USEALLSTSTARDUST" } );
            return false;
        }

        // 보유 수량 체크
        if (false == CheckCraft_StarDust(_dust_count))
        {
            return false;
        }

        // 비용 체크
        if(!CheckStore_Currency(GDE_PriceType.GOLD, _price))
        {
            // A gold shortage is passed on to TryBuy_NotEnouchGold with the price, its popup ID
            // and the craft window ID, instead of showing a plain popup.
            LobbyManager.Get().LobbyStatus.TryBuy_NotEnouchGold(_price, PopUpID.NOT_ENOUCH_GOLD_UPGRADE_STARCARD, WindowID.RELATED_WORLDTOUR_CRAFT);
            return false;
        }
        
        return true;
    }
    public bool CheckCraft_LimitDust(int _dust_count)
    {
        // 최대 사용량 체크
        long limit_dust = GetWeeklyLimitDust();
        // The same limit test as in CheckCraft_Make, done once on a stored value. With 380 left, a
        // request for 400 fails and a request for 380 passes.
        if (0 >= limit_dust || limit_dust < _dust_count)
        {
            LobbyUI.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, new string[] { "LOBBY_CRAFT", "LOBBY_CRAFT_ITEM_MAKE_FAIL_MAXSTARDUST" });
            return false;
        }
        return true;
    }
    /// <summary>
    /// A balance equal to the required amount passes; only a strictly smaller balance fails with a
    /// popup.
    /// </summary>
    public bool CheckCraft_StarDust(int _dust_count)
    {
        // 보유한 수량 확인
        if (GetAccountStarDust() < _dust_count)
        {
            LobbyUI.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, new string[] { "LOBBY_CRAFT", "LOBBY_CRAFT_ITEM_MAKE_FAIL_REQSTARDUST" }  );
            return false;
        }
        return true;
    }

    // NETWORK : Update
    private void TryUpdate_Craft()
    {
        // UPDATE
        UI_Window_RelatedWorldTour_Craft window = WindowOutGameManager.Get().GetWindow(WindowID.RELATED_WORLDTOUR_CRAFT) as UI_Window_RelatedWorldTour_Craft;
        // The craft window is refreshed only while it is shown, but the controller's asset mark
        // and amount are refreshed every time, because a craft changes the account's currencies.
        if( null != window && window.IsShown )
        {
            window.TryUpdate();
        }

        // Asset : GOLD
        LobbyUI.Get()._Controller.SetAssetMark();
        LobbyUI.Get()._Controller.SetAssetAmount();
    }  

    //-- Star Dust
    public void TryCraft_MakeStarDust(long _card_uid, int _count)
    {    
        // Star dust making runs no local dust or gold checks before sending the request, unlike
        // card and item making.
        OnRequest_MakeStarDust(_card_uid, _count );
    }
    /// <summary>
    /// Applies the account first, then renews the spent card, refreshes the craft UI and the card
    /// deck window, and finally reports delta_star_dust in the completion message box.
    /// </summary>
    private void DoCraft_MakeStarDust(common.net.msg.web.response.star_dust_craft _response)
    {
        // Account
        SetAccount(_response.account_info);

        // StarCard
        RenewalStarCard(_response.starcard_info);

        // UPTATE
        TryUpdate_Craft();

        // SwipeWindow : CARDDECK
        LobbyManager.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CARDDECK);

        // SetMessageBox
        LobbyUI.Get().CreateMessageBox( PopUpID.MAKE_STAR_DUST_COMPLETE, LobbyUI.ButtonState.ONE_BTN_CONFIRM, null, 15L, _response.delta_star_dust);
    }

    //-- StarCard
    public void TryCraft_MakeStarCard(int _card_id, int _count, long _price, int _dust_count)
    {
        // 보유 수량 체크
        if (CheckCraft_Make(_price, _dust_count))
        {
            // The request is sent only when all three checks pass; the card ID and count go to the
            // server, while the price and dust count are used only for the local checks.
            OnRequest_MakeStarCard(_card_id, _count);
        }
    }
    /// <summary>
    /// The crafted card goes through AddStarCard rather than RenewalStarCard, and the message box
    /// shows its STARCARD_ID and delta_stack_count.
    /// </summary>
    private void DoCraft_MakeStarCard(common.net.msg.web.response.starcard_craft _response)
    {
        // Account Info
        SetAccount(_response.account_info);

        // StarCard Info
        AddStarCard(_response.starcard_info);

        // UPTATE
        TryUpdate_Craft();

        // SwipeWindow : CARDDECK
        LobbyManager.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CARDDECK);

        // SetMessageBox
        LobbyUI.Get().CreateMessageBox( PopUpID.MAKE_STAR_CARD_COMPLETE, LobbyUI.ButtonState.ONE_BTN_CONFIRM, null, _response.starcard_info.STARCARD_ID, _response.delta_stack_count);
    }

    //-- Item
    public void TryCraft_MakeItem(int _craft_item_id, int _star_dust, long _price)
    {
        // 보유 수량 체크
        if (CheckCraft_Make(_price, _star_dust))
        {
            // Only craft_item_id is sent; _star_dust and _price are used only by CheckCraft_Make.
            OnRequest_MakeItem(_craft_item_id);
        }
    }
    /// <summary>
    /// Unlike the two card crafts, this one does not refresh the card deck window; the message box
    /// receives the new ITEM_UID.
    /// </summary>
    private void DoCraft_MakeItem(common.net.msg.web.response.item_craft _response)
    {
        // Account
        SetAccount(_response.account_info);

        // Item
        SetOwnedItem(_response.item_info);

        // UPTATE
        TryUpdate_Craft();

        // SetMessageBox
        LobbyUI.Get().CreateMessageBox( PopUpID.MAKE_ITEM_COMPLETE, LobbyUI.ButtonState.ONE_BTN_CONFIRM, null, _response.item_info.ITEM_UID);
    }

    // NETWORK : Star Dust
    private void OnRequest_MakeStarDust(long _card_uid, int _count)
    {
        // Same pending-request guard as the other requests: a call made while waiting is dropped.
        if(Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        common.net.msg.web.request.star_dust_craft msg = new common.net.msg.web.request.star_dust_craft();
        if( null != msg )
        {
            // The server receives the card's UID and the stack count to convert.
            msg.starcard_uid            = _card_uid;
            msg.delta_stack_count       = _count;
            Network.Web.Client.HttpProtocolManager.GetInstance().Request(msg, OnSuccess_MakeStarDust, null, true);
        }
    }
    private void OnSuccess_MakeStarDust(common.net.msg.web.response.header response)
    {
        // The cast happens before the result check, but the payload is used only on Success.
        common.net.msg.web.response.star_dust_craft craft = response as common.net.msg.web.response.star_dust_craft;

        // TryCraft_MakeStarDust
        if (response.result_code == common.net.msg.web.result.Success)
        {
            DoCraft_MakeStarDust(craft);
        }
    }

    // NETWORK : StarCard
    private void OnRequest_MakeStarCard(int _card_id, int _count)
    {
        // A star card craft request is dropped while another request is pending.
        if(Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        common.net.msg.web.request.starcard_craft msg = new common.net.msg.web.request.starcard_craft();
        if( null != msg )
        {
            // The server receives the card's ID and the stack count to make, not a UID.
            msg.starcard_id             = _card_id;
            msg.delta_stack_count       = _count;
            Network.Web.Client.HttpProtocolManager.GetInstance().Request(msg, OnSuccess_MakeStarCard, null, true);
        }
    }
    private void OnSuccess_MakeStarCard(common.net.msg.web.response.header response)
    {
        // The reply is read as starcard_craft; DoCraft_MakeStarCard runs only on Success.
        common.net.msg.web.response.starcard_craft craft = response as common.net.msg.web.response.starcard_craft;

        // TryCraft_MakeStarCard
        if (response.result_code == common.net.msg.web.result.Success)
        {
            DoCraft_MakeStarCard(craft);
        }
    }

    // NETWORK : Item
    private void OnRequest_MakeItem(int _craft_item_id)
    {
        // Item craft requests share the same pending-request guard.
        if(Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse)
        {
            return;
        }

        common.net.msg.web.request.item_craft msg = new common.net.msg.web.request.item_craft();
        if( null != msg )
        {
            msg.craft_item_id = _craft_item_id;
            Network.Web.Client.HttpProtocolManager.GetInstance().Request(msg, OnSuccess_MakeItem, null, true);
        }
    }
    private void OnSuccess_MakeItem(common.net.msg.web.response.header response)
    {
        // The reply is read as item_craft; a failed result changes nothing.
        common.net.msg.web.response.item_craft item_craft = response as common.net.msg.web.response.item_craft;

        // TryCraft_MakeItem
        if (response.result_code == common.net.msg.web.result.Success)
        {
            DoCraft_MakeItem(item_craft);
        }
    }
    #endregion

    /// <summary>
    /// Applies an ad bonus reply. It plays the gold effect at vPos with fixed arguments, applies
    /// the account, sets the controller's money animation times, reloads the controller data and
    /// re-checks missions.
    /// </summary>
    public void GetGoldByAds(common.net.msg.web.response.bonus_box_open _response, Vector3 vPos)
    {
        LobbyUI.Get().RelatedStoreUI_ShowGettingGoldGem(60001, 100L, vPos);

        SetAccount( _response.account_info );

        // Main Controller IF
        UI_Window_Main_Controller window = WindowOutGameManager.Get().GetWindow(WindowID.MAIN_WINDOW_CONTROLLER) as UI_Window_Main_Controller;
        // The money animation times are set before the controller data refresh that follows.
        window.SetMoneyAniTime(1.0f, 1.0f);

        LobbyManager.Get().ReceiveControllerServerData();

        // Mission
        MissionMgr.Instance.TryMission_Completeion(false);
    }

    // CHARACTER DATA
    #region [CHARACTER]
    private void SetData_Character(common.net.msg.web.response.account_login response)
    {
        // All three login reply types hand their character_list to the same replace-and-init path.
        SetOwnedCharacterList(response.character_list);
    }
    private void SetData_Character(common.net.msg.web.response.account_login_dev response)
    {
        SetOwnedCharacterList(response.character_list);
    }
    private void SetData_Character(common.net.msg.web.response.account_relogin response)
    {
        SetOwnedCharacterList(response.character_list);
    }
    public void SetAllCharacterList()
    {
        // GameDB fills AllCharacterList through the ref parameter; the not-owned list is built
        // from this list.
        GameDB.instance.GetAllCharacter(ref AllCharacterList);
    }
    public List<GDS_ClientDefine.GDS_Character> GetAllCharacterList()
    {
        return AllCharacterList;
    }
    public void SetOwnedCharacterList(List<common.dto.web.CHARACTER> list)
    {
        // The owned list is replaced in full and then InitClient_Character runs, which may write
        // the first save of the new-mark state.
        OwnedCharacterList.Clear();
        OwnedCharacterList.AddRange(list);

        // New Mark Init
        InitClient_Character();
    }
    public List<common.dto.web.CHARACTER> GetOwnedCharacterList()
    {
        return OwnedCharacterList;
    }

    public List<GDS_ClientDefine.GDS_Character> GetNotOwnedCharacterList()
    {
        // Copies all characters, then removes those whose ID is owned. The outer loop runs
        // backward so RemoveAt does not shift unvisited entries. For example, all [1,2,3] with
        // owned [2] visits indices 2, 1, 0, removes index 1, and leaves [1,3], which is then
        // sorted.
        List<GDS_ClientDefine.GDS_Character> lstNotOwnedCharacter = new List<GDS_ClientDefine.GDS_Character>(AllCharacterList);

        for (int i = lstNotOwnedCharacter.Count - 1; i >= 0; --i)
        {
            for (int j = 0; j < OwnedCharacterList.Count; ++j)
            {
                if (lstNotOwnedCharacter[i].ID == OwnedCharacterList[j].CHARACTER_ID)
                {
                    lstNotOwnedCharacter.RemoveAt(i);
                    break;
                }
            }
        }

        lstNotOwnedCharacter.Sort(new NotOwnedCharacerSort());

        return lstNotOwnedCharacter;
    }

    public common.dto.web.CHARACTER GetInUseCharacter()
    {
        // Returns the first owned character whose ISUSE_CHARACTER is 1, or null when none is
        // marked.
        for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
        {
            if (OwnedCharacterList[i].ISUSE_CHARACTER == 1)
            {
                return OwnedCharacterList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same UID search as FindCharacterFromCharacterUID: first match or null.
    /// </summary>
    public common.dto.web.CHARACTER GetToUseCharacter(long characterUID)
    {
        for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
        {
            if (OwnedCharacterList[i].CHARACTER_UID == characterUID)
            {
                return OwnedCharacterList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches by table CHARACTER_ID, not by per-owner UID, and returns the first match or null.
    /// </summary>
    public common.dto.web.CHARACTER FindCharacterFromCharacterID(long characterID)
    {
        for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
        {
            if (OwnedCharacterList[i].CHARACTER_ID == characterID)
            {
                return OwnedCharacterList[i];
            }
        }

        return null;
    }

    public common.dto.web.CHARACTER FindCharacterFromCharacterUID(long caracterUID)
    {
        for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
        {
            if (OwnedCharacterList[i].CHARACTER_UID == caracterUID)
            {
                return OwnedCharacterList[i];
            }
        }
        return null;
    }

    public bool HasOwnedCharacter(long characterID)
    {
        // The lookup result is inverted twice, so the method returns true exactly when a character
        // with that ID is found.
        bool hasCharacte = (null == FindCharacterFromCharacterID(characterID));

        return !hasCharacte;
    }

    /// <summary>
    /// Upsert by CHARACTER_ID: null input or an ID of 0 or less is ignored, a known ID is replaced
    /// in place, and any other is appended.
    /// </summary>
    public void AddCharacter(common.dto.web.CHARACTER character)
    {
        if (character == null || character.CHARACTER_ID <= 0)
            return;

        for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
        {
            if (OwnedCharacterList[i].CHARACTER_ID == character.CHARACTER_ID)
            {
                OwnedCharacterList[i] = character;
                return;
            }
        }

        OwnedCharacterList.Add(character);
    }

    /// <summary>
    /// Replace-only version of AddCharacter: a character whose ID is not owned yet is dropped, not
    /// added.
    /// </summary>
    public void RenewalCharacter(common.dto.web.CHARACTER Character)
    {
        if (Character == null || Character.CHARACTER_ID <= 0)
            return;

        for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
        {
            if (OwnedCharacterList[i].CHARACTER_ID == Character.CHARACTER_ID)
            {
                OwnedCharacterList[i] = Character;
                return;
            }
        }
    }

    /// <summary>
    /// Merges the list: each incoming entry replaces the first owned entry with the same ID or is
    /// appended. An empty list returns at once, and the list must not be null.
    /// </summary>
    public void RenewalCharacterList(List<common.dto.web.CHARACTER> CharacterList)
    {
        if (CharacterList.Count <= 0)
            return;

        bool isExist = false;
        for (int l = 0; l < CharacterList.Count; ++l)
        {
            isExist = false;
            for (int i = 0; i < OwnedCharacterList.Count; ++i)
            {
                if (CharacterList[l].CHARACTER_ID == OwnedCharacterList[i].CHARACTER_ID)
                {
                    isExist = true;
                    OwnedCharacterList[i] = CharacterList[l];
                    break;
                }
            }
            if (!isExist)
            {
                OwnedCharacterList.Add(CharacterList[l]);
            }
        }
    }

    public bool IsOwnedCharacter(long CharacterUID)
    {
        // UIDs of 0 or less are treated as not owned without searching.
        if (0 < CharacterUID)
        {
            common.dto.web.CHARACTER ownedCharacter = FindCharacterFromCharacterUID(CharacterUID);
            return (null != ownedCharacter);
        }
        return false;
    }

    public bool IsOwnedCharacterFromCharID(int CharacterID)
    {
        if (0 < CharacterID)
        {
            common.dto.web.CHARACTER owned = FindCharacterFromCharacterID(CharacterID);
            return (null != owned);
        }
        return false;
    }

    /// <summary>
    /// Ownership is checked first, then the same UID lookup runs again to read ISUSE_CHARACTER,
    /// which must be 1.
    /// </summary>
    public bool IsUsingCharacter(long CharacterUID)
    {
        if (IsOwnedCharacter(CharacterUID))
        {
            common.dto.web.CHARACTER ownedCharacter = FindCharacterFromCharacterUID(CharacterUID);
            if (null != ownedCharacter)
            {
                return (1 == ownedCharacter.ISUSE_CHARACTER);
            }
        }
        return false;
    }

    public bool IsUsingCharacterFromCharID(int CharacterID)
    {
        if (IsOwnedCharacterFromCharID(CharacterID))
        {
            common.dto.web.CHARACTER owned = FindCharacterFromCharacterID(CharacterID);
            if (null != owned)
            {
                return (1 == owned.ISUSE_CHARACTER);
            }
        }
        return false;
    }

    /// <summary>
    /// True when the character is owned and the account can pay its voice price: the cash sum for
    /// CASH, gold for GOLD, and false for any other price type. Whether the voice was already
    /// bought is not checked here.
    /// </summary>
    public bool IsPurchaseVoiceFromCharID(int CharacterID)
    {
        if (IsOwnedCharacterFromCharID(CharacterID))
        {
            GDS_ClientDefine.GDS_Character gdsCharacter = GameDB.instance.FindCharacter(CharacterID);
            if (null != gdsCharacter)
            {
                if (GDE_PriceType.CASH == gdsCharacter.VoicePriceType)
                {
                    return LobbyManager.Get().LobbyStatus.GetAccountCashSum() >= gdsCharacter.VoicePrice;
                }
                else if ( GDE_PriceType.GOLD == gdsCharacter.VoicePriceType)
                { 
                    return LobbyManager.Get().LobbyStatus.GetAccountGold() >= gdsCharacter.VoicePrice;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A voice counts as bought only when the owned entry's BUYING_VOICE is 1.
    /// </summary>
    public bool IsPurchasedVoiceFromCharID(int CharacterID)
    {
        if (IsOwnedCharacterFromCharID(CharacterID))
        {
            common.dto.web.CHARACTER owned = FindCharacterFromCharacterID(CharacterID);
            if (null != owned)
            {
                return (1 == owned.BUYING_VOICE);
            }
        }
        
        return false;
    }

    /// <summary>
    /// An owned UID resolves the GameDB entry through the owned CHARACTER_ID and ignores the
    /// CharacterID argument. Any other UID, including 0, uses CharacterID directly.
    /// </summary>
    public GDS_Character GetDBCharacter(long CharacterUID, int CharacterID)
    {
        if(IsOwnedCharacter(CharacterUID))
        {
            common.dto.web.CHARACTER owned = FindCharacterFromCharacterUID(CharacterUID);
            if (null != owned)
            { 
                return GameDB.instance.FindCharacter(owned.CHARACTER_ID);
            }
        }
        else
        {
            return GameDB.instance.FindCharacter(CharacterID);
        }
        return null;
    }

    /// <summary>
    /// Only CASH and GOLD prices are compared against the balance; a missing GameDB entry or any
    /// other price type returns false.
    /// </summary>
    public bool IsPurchaseCharacter( int CharacterID)
    {
        GDS_ClientDefine.GDS_Character  character = GameDB.instance.FindCharacter(CharacterID);
        if(null == character)
        {
            return false;
        }
        
        if(character.PriceType == GDE_PriceType.CASH)
        {
            return GetAccountCashSum() >= character.Price;
        }
        else if(character.PriceType == GDE_PriceType.GOLD) 
        { 
            return GetAccountGold() >= character.Price;
        }

        return false;
    }

    /// <summary>
    /// This overload also accepts BATTLE_POINT and compares it against GetAccountPoly, which the
    /// ID-based overload does not.
    /// </summary>
    public bool IsPurchaseCharacter(GDE_PriceType PriceType, long Price)
    {
        if (PriceType == GDE_PriceType.CASH)
        {
            return GetAccountCashSum() >= Price;
        }
        else if (PriceType == GDE_PriceType.GOLD)
        {
            return GetAccountGold() >= Price;
        }
        else if (PriceType == GDE_PriceType.BATTLE_POINT)
        {
            return GetAccountPoly() >= Price;
        }

        return false;
    }

    // CLIENT SAVE
    private void InitClient_Character()
    {
        // The bare CHARACTER_ID_KEY, with no ID suffix, marks that the baseline has been saved.
        // The first time the owned list is non-empty, every owned character is saved as seen.
        // Characters added after that have no key, so they show as new.
        if (null != OwnedCharacterList && 0 < OwnedCharacterList.Count )
        {
            if (false == PlayerPrefs.HasKey(ClientLobbyStatus.CHARACTER_ID_KEY))
            {
                PlayerPrefs.SetInt(ClientLobbyStatus.CHARACTER_ID_KEY, 1);
                SaveClient_Character();
            }
        }
    }

    //-- Save
    public void SaveClient_Character()
    {
        if (null != OwnedCharacterList && 0 < OwnedCharacterList.Count)
        {
            for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
            {
                int id        = OwnedCharacterList[i].CHARACTER_ID;
                string key    = GetClient_SaveCharacterKey(id);
                // Because the id comes from the owned list itself, the lookup finds it and the
                // stored value is 1.
                int value     = (null != FindCharacterFromCharacterID(id)) ? 1 : 0;
                PlayerPrefs.SetInt(key, value);
            }
        }
    }
    /// <summary>
    /// The mark is on when any owned character has no saved key or a value other than 1; a null or
    /// empty owned list gives false.
    /// </summary>
    public bool IsCharacterNewMark()
    {
        if (null != OwnedCharacterList && 0 < OwnedCharacterList.Count)
        {
            for (int i = 0, loop = OwnedCharacterList.Count; i < loop; ++i)
            {
                if (false == IsLoadClient_Character(OwnedCharacterList[i].CHARACTER_ID))
                {
                    return true;
                }
            }
        }

        return false;
    }
    public bool IsLoadClient_Character(int CharacterID)
    {
        if (PlayerPrefs.HasKey(GetClient_SaveCharacterKey(CharacterID)))
        {
            int result = PlayerPrefs.GetInt(GetClient_SaveCharacterKey(CharacterID));
            // Only a stored 1 counts as seen; a missing key returns false before any read.
            return (1 == result);
        }

        return false;
    }
    /// <summary>
    /// Returns the raw stored value, or 0 when the key is missing.
    /// </summary>
    private int GetLoadClient_Character(int CharacterID)
    {
        if (PlayerPrefs.HasKey(GetClient_SaveCharacterKey(CharacterID)))
        {
            return PlayerPrefs.GetInt(GetClient_SaveCharacterKey(CharacterID));
        }
        return 0;
    }
    private string GetClient_SaveCharacterKey(int CharacterID)
    {
        // The key is CHARACTER_ID_KEY plus the decimal ID, so ID 5 becomes prefix+"5", next to the
        // bare prefix key used as the baseline flag.
        return string.Concat(CHARACTER_ID_KEY, CharacterID.ToString());
    }
    #endregion

    // CHARACTER RULE
    #region [CHARACTER RULE] Function
    public void SortOwnedCharacterList(ref List<common.dto.web.CHARACTER> List)
    {
        // Sorts the caller's list in place with OwnedCharacterSort.
        List.Sort(new OwnedCharacterSort());
    }
    public void SortNotOwnedCharacterList(ref List<GDS_ClientDefine.GDS_Character> List)
    {
        List.Sort(new NotOwnedCharacerSort());
    }
    public void SortOwnedDeployCharacterList(ref List<common.dto.web.CHARACTER> List, int OfficeID)
    {
        // OfficeID is passed into the comparer, so the order depends on the office being deployed
        // to.
        List.Sort(new OwnedDeployCharacterSort(OfficeID));
    }
    #endregion

    // DICE DATA
    #region [DICE]
    private void SetData_Dice(common.net.msg.web.response.account_login response)
    {
        // All three login reply types route their dice_list through SetOwnedDiceList.
        SetOwnedDiceList(response.dice_list);
    }
    private void SetData_Dice(common.net.msg.web.response.account_login_dev response)
    {
        SetOwnedDiceList(response.dice_list);
    }
    private void SetData_Dice(common.net.msg.web.response.account_relogin response)
    {
        SetOwnedDiceList(response.dice_list);
    }

    public void SetAllDiceList()
    {
        // GameDB fills AllDiceList through the ref parameter; GetNotOwnedDiceList starts from this
        // list.
        GameDB.instance.GetAllDice(ref AllDiceList);
    }
    public List<GDS_ClientDefine.GDS_Dice> GetAllDiceList()
    {
        return AllDiceList;
    }

    public void SetOwnedDiceList(List<common.dto.web.DICE> List)
    {
        // The owned dice are replaced in full and then InitClient_Dice runs, following the same
        // pattern as characters.
        OwnedDiceList.Clear();
        OwnedDiceList.AddRange(List);
        InitClient_Dice();
    }
    public List<common.dto.web.DICE> GetOwnedDiceList()
    {
        return OwnedDiceList;
    }

    public List<GDS_ClientDefine.GDS_Dice> GetNotOwnedDiceList()
    {
        // Same backward removal as for characters, matched on DICE_ID, but the result is returned
        // in GameDB order with no sort.
        List<GDS_ClientDefine.GDS_Dice> lstNotOwnedDice = new List<GDS_ClientDefine.GDS_Dice>(AllDiceList);

        for (int i = lstNotOwnedDice.Count - 1; i >= 0; --i)
        {
            for (int j = 0; j < OwnedDiceList.Count; ++j)
            {
                if (lstNotOwnedDice[i].ID == OwnedDiceList[j].DICE_ID)
                {
                    lstNotOwnedDice.RemoveAt(i);
                    break;
                }
            }
        }

        return lstNotOwnedDice;
    }

    public common.dto.web.DICE GetInUseDice()
    {
        for (int i = 0, loop = OwnedDiceList.Count; i < loop; ++i)
        {
            // Returns the first owned die with ISUSE_DICE equal to 1, or null.
            if (OwnedDiceList[i].ISUSE_DICE == 1)
            {
                return OwnedDiceList[i];
            }
        }
        return null;
    }

    public common.dto.web.DICE GetToUseDice(long DiceUID)
    {
        for (int i = 0, loop = OwnedDiceList.Count; i < loop; ++i)
        {
            // Same UID search as FindDiceByDiceUID, returning the first match or null.
            if (OwnedDiceList[i].DICE_UID == DiceUID)
            {
                return OwnedDiceList[i];
            }
        }

        return null;
    }

    public common.dto.web.DICE FindDiceByDiceID(long DiceID)
    {
        for (int i = 0, loop = OwnedDiceList.Count; i < loop; ++i)
        {
            // Matches the table DICE_ID and returns the first owned entry found, or null.
            if (OwnedDiceList[i].DICE_ID == DiceID)
            {
                return OwnedDiceList[i];
            }
        }

        return null;
    }

    public common.dto.web.DICE FindDiceByDiceUID(long DiceUID)
    {
        for (int i = 0, loop = OwnedDiceList.Count; i < loop; ++i)
        {
            if (OwnedDiceList[i].DICE_UID == DiceUID)
            {
                return OwnedDiceList[i];
            }
        }
        return null;
    }

    public bool HasOwnedDice(long DiceID)
    {
        // True exactly when FindDiceByDiceID finds an owned die with that ID.
        return !(null == FindDiceByDiceID(DiceID));
    }
    #endregion
}
