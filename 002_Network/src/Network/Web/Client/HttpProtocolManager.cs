/*
 * Lazily created, scene-persistent singleton that turns web request messages into HttpProtocol
 * objects and sends them one at a time. _Initialize fills a table from each request message type
 * to the HttpProtocol subclass that handles it, and MakeProtocol looks up a request's runtime type
 * there and builds that subclass by reflection. Request puts the protocol at the back of a FIFO
 * queue and calls RequestNext, which starts the head only while IsWaitingResponse is false. The
 * queue, the current protocol and the waiting flag are reset on every scene load, and destroying
 * the instance empties both the queue and the type table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Network.Web;
using VBLocalText;

namespace Network.Web.Client
{
    //--------------------------------------------------
    public class HttpProtocolManager : MonoBehaviour
    {
        //--------------------------------------------------
        private static HttpProtocolManager _instance;

        /// <summary>
        /// Keyed by the exact runtime type of a request message; the value is the HttpProtocol
        /// subclass that MakeProtocol instantiates for it. Filled once by _Initialize and emptied
        /// by _Clear.
        /// </summary>
        private Dictionary<Type, Type> _requestTypeMap = new Dictionary<Type, Type>();
        /// <summary>
        /// Protocols waiting to be sent, oldest first; RequestNext takes them from the front.
        /// </summary>
        private Queue<HttpProtocol> _protocolQueue = new Queue<HttpProtocol>();
        /// <summary>
        /// Last protocol that RequestNext dequeued and started; reset to null on scene change and
        /// on destroy.
        /// </summary>
        private HttpProtocol _currentProtocol = null;

        private bool _isWaitingResponse = false;

        /// <summary>
        /// Creates the manager on first use: a new GameObject named after the class carries the
        /// component, the type table is filled before the instance is returned, and the object
        /// survives scene loads. Later calls return the same instance until DestroyInstance clears
        /// it.
        /// </summary>
        public static HttpProtocolManager GetInstance()
        {
            if (null == _instance)
            {
                GameObject instance = new GameObject(typeof(HttpProtocolManager).Name);
                _instance = instance.AddComponent<HttpProtocolManager>() as HttpProtocolManager;
                // Must run before the instance is handed out, otherwise every lookup in
                // MakeProtocol hits an empty table and throws KeyNotFoundException.
                _instance._Initialize();
                // Passing the component keeps its GameObject alive across scene loads, which is
                // why OnLevelWasLoaded has to clear the per-scene queue state itself.
                DontDestroyOnLoad(_instance);
            }
            return _instance as HttpProtocolManager;
        }

        /// <summary>
        /// Reports whether an instance exists without creating one, unlike GetInstance; it turns
        /// false again as soon as DestroyInstance runs.
        /// </summary>
        public static bool IsValid()
        {
            return (null != _instance);
        }

        /// <summary>
        /// Gate for RequestNext: while true, newly queued protocols stay in the queue. Within this
        /// class the flag is only ever written as false, in ClearForSceneChange; other code changes
        /// it through this setter.
        /// </summary>
        public bool IsWaitingResponse
        {
            get { return _isWaitingResponse; }
            set { _isWaitingResponse = value; }
        }

        /// <summary>
        /// Registers each supported request message type once. Dictionary.Add throws
        /// ArgumentException if a type is listed twice, and a request type left out here makes
        /// MakeProtocol throw KeyNotFoundException, so each new request message needs one line here
        /// plus a matching HttpProtocol subclass with the four-argument constructor.
        /// </summary>
        private void _Initialize()
        {
            _requestTypeMap.Add(typeof(common.net.msg.web.request.account_login),                       typeof(HttpProtocolLogin));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.account_login_dev),                   typeof(HttpProtocolLoginDev));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.account_relogin),                     typeof(HttpProtocolReLogin));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.account_logout),                      typeof(HttpProtocolLogout));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.account_nickname_update),             typeof(HttpProtocolNicknameUpdate));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.recharge_poly),                       typeof(HttpProtocolReChargePoly));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.office_get_list),                     typeof(HttpProtocolOfficeGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.office_slot_update),                  typeof(HttpProtocolOfficeSlotUpdate));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_office),                          typeof(HttpProtocolBuyOffice));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.use_office),                          typeof(HttpProtocolUseOffice));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.hsp_get_info),                        typeof(HttpProtocolHspGetInfo));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.idp_remapping),                       typeof(HttpProtocolIdpRemapping));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.tutorial_reward),                     typeof(HttpProtocolTutorialReward));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.tutorial_update),                     typeof(HttpProtocolTutorialUpdate));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.exchange_wallet),                     typeof(HttpProtocolExchangeWallet));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.withdrawal),                          typeof(HttpProtocolWithdrawal));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.write_review),                        typeof(HttpProtocolWriteReview));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.use_character),                       typeof(HttpProtocolUseCharacter));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_character),                       typeof(HttpProtocolBuyCharacter));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_voice),                           typeof(HttpProtocolBuyVoice));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.item_get_list),                       typeof(HttpProtocolItemGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.item_sell),                           typeof(HttpProtocolItemSell));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.item_upgrade),                        typeof(HttpProtocolItemUpgrade));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.item_equip),                          typeof(HttpProtocolItemEquip));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.item_unequip),                        typeof(HttpProtocolItemUnEquip));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.starcard_get_list),                   typeof(HttpProtocolStarcardGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.starcard_deck_get_list),              typeof(HttpProtocolStarcardDeckGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.starcard_deck_slot_update),           typeof(HttpProtocolStarcardDeckSlotUpdate));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.deck_buff_update),                    typeof(HttpProtocolDeckBuffUpdate));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.starcard_upgrade),                    typeof(HttpProtocolStarCardUpgrade));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.starcard_evolve),                     typeof(HttpProtocolStarCardEvolve));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.collection_reward),                   typeof(HttpProtocolCollectionReward));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.use_starcard_back),                   typeof(HttpProtocolUseStarcardBack));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_starcard_back),                   typeof(HttpProtocolBuyStarcardBack));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.use_dice),                            typeof(HttpProtocolUseDice));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.dice_upgrade),                        typeof(HttpProtocolDiceUpgrade));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.dice_buy),                            typeof(HttpProtocolDiceBuy));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.valid_enter_stage),                   typeof(HttpProtocolValidEnterStage));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.shop_get_list),                       typeof(HttpProtocolShopGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_random_starcard),                 typeof(HttpProtocolBuyRandomStarcard));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_gacha),                           typeof(HttpProtocolBuyGacha));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_dia),                             typeof(HttpProtocolBuyDia));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_gold),                            typeof(HttpProtocolBuyGold));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_package),                         typeof(HttpProtocolBuyPackage));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.gift_box_open),                       typeof(HttpProtocolGiftBoxOpen));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.bonus_box_open),                      typeof(HttpProtocolBonusBoxOpen));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.purchase_cash),                       typeof(HttpProtocolPurchaseCash));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.buy_lobby_event),                     typeof(HttpProtocolBuyLobbyEvent));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.mail_get_list),                       typeof(HttpProtocolMailGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.mail_receive),                        typeof(HttpProtocolMailReceive));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.mail_gacha_receive),                  typeof(HttpProtocolMailGachaReceive));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.mail_all_receive),                    typeof(HttpProtocolMailAllReceive));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.mission_completion),                  typeof(HttpProtocolMissionCompletion));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.mission_reveive_reward),              typeof(HttpProtocolMissionReveiveReward));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.friend_get_list),                     typeof(HttpProtocolFriendGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_get_list),                      typeof(HttpProtocolCheatGetList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_reset_starcard),                typeof(HttpProtocolCheatResetStarcard));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_reset_all_starcard),            typeof(HttpProtocolCheatResetAllStarcard));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_create_starcard),               typeof(HttpProtocolCheatCreateStarcard));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_clear_starcard),                typeof(HttpProtocolCheatClearStarcard));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_create_gold),                   typeof(HttpProtocolCheatCreateGold));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_create_poly),                   typeof(HttpProtocolCheatCreatePoly));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_create_dia),                    typeof(HttpProtocolCheatCreateDia));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_clear_wallet),                  typeof(HttpProtocolCheatClearWallet));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_char_level_up),                 typeof(HttpProtocolCheatCharLevelUp));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_dice_level_up),                 typeof(HttpProtocolCheatDiceLevelUp));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_create_item),                   typeof(HttpProtocolCheatCreateItem));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_add_stat),                      typeof(HttpProtocolCheatAddStat));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.cheat_reset_mission),                 typeof(HttpProtocolCheatResetMission));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.get_ranking_list),                    typeof(HttpProtocolRankingList));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.get_ranking_reward),                  typeof(HttpProtocolRankingReward));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.item_craft),                          typeof(HttpProtocolItemCraft));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.star_dust_craft),                     typeof(HttpProtocolStardustCraft));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.starcard_craft),                      typeof(HttpProtocolStarcardCraft));
            _requestTypeMap.Add(typeof(common.net.msg.web.request.coupon_reward),                       typeof(HttpProtocolCouponReward));
        }

        /// <summary>
        /// Builds, but does not send, the protocol for a request. The lookup uses
        /// request.GetType(), so a subclass of a registered message type is not found unless it is
        /// registered itself, and a null request throws NullReferenceException.
        /// </summary>
        public HttpProtocol MakeProtocol(
            common.net.msg.web.request.header request,
            Action<common.net.msg.web.response.header> onSuccess,
            Action<common.net.msg.web.result, common.net.msg.web.response.header> onError,
            bool preventTouch)
        {
            Type httpProtocolType = _requestTypeMap[request.GetType()];
            // Activator.CreateInstance picks the public constructor that fits these four
            // arguments; a mapped type without one throws MissingMethodException. If a mapped type
            // were not an HttpProtocol, the as-cast would yield null, which Request then skips
            // without queuing.
            HttpProtocol httpProtocol = Activator.CreateInstance(httpProtocolType, request, onSuccess, onError, preventTouch) as HttpProtocol;
            return httpProtocol;
        }

        /// <summary>
        /// Builds the protocol and queues it in one call. The returned protocol may still be
        /// waiting in the queue, not yet sent, if IsWaitingResponse is true or other protocols are
        /// ahead of it. onError defaults to null and preventTouch to true.
        /// </summary>
        public HttpProtocol Request(common.net.msg.web.request.header request, Action<common.net.msg.web.response.header> onSuccess, Action<common.net.msg.web.result, common.net.msg.web.response.header> onError = null, bool preventTouch = true)
        {
            HttpProtocol httpProtocol = MakeProtocol(request, onSuccess, onError, preventTouch);
            Request(httpProtocol);

            return httpProtocol;
        }

        /// <summary>
        /// Queues a prebuilt protocol and then tries to start the next one. A null protocol is not
        /// queued but still triggers RequestNext, so Request(null) only retries the head of the
        /// queue.
        /// </summary>
        public void Request(HttpProtocol protocol)
        {
            if(null != protocol)
            {
                _protocolQueue.Enqueue(protocol);
            }

            RequestNext();
        }

        /// <summary>
        /// Starts at most one protocol per call, in FIFO order. Example: with A, B and C queued and
        /// IsWaitingResponse false, one call starts A and leaves B and C; while the flag is true
        /// nothing starts until it is cleared and this is called again. This method only reads the
        /// flag and never sets it.
        /// </summary>
        public void RequestNext()
        {
            if (IsWaitingResponse || _protocolQueue.Count <= 0)
            {
                return;
            }

            // Dequeued before Request is called, so a RequestNext triggered while Request runs
            // sees the following item rather than this one again.
            _currentProtocol = _protocolQueue.Dequeue();
            _currentProtocol.Request();
        }

        //--------------------------------------------------
        void OnLevelWasLoaded(int level)
        {
            // Unity calls this after each scene load; since the object survives loads, protocols
            // still pending from the previous scene are discarded here.
            ClearForSceneChange();
        }

        /// <summary>
        /// Returns the manager to an idle state: queued protocols are dropped without ever being
        /// sent, and clearing the flag lets the next Request start at once. The current protocol is
        /// only forgotten; nothing here stops one already in flight.
        /// </summary>
        public void ClearForSceneChange()
        {
            Debug.Log("------------------- HttpProtocolManager::ClearForSceneChange() -------------------------");

            IsWaitingResponse = false;
            _currentProtocol = null;
            _protocolQueue.Clear();
        }

        public void TryAgain()
        {
        }

        //--------------------------------------------------
        public static void DestroyInstance()
        {
            // Unity's Destroy takes effect at the end of the frame, but _instance is cleared
            // immediately, so a GetInstance in the same frame builds a fresh manager with a
            // freshly filled type table.
            if (null != _instance)
            {
                Destroy(_instance.gameObject);
                _instance = null;
            }
        }

        /// <summary>
        /// Empties the type table as well as the queue, so this instance can no longer build
        /// protocols afterwards; only a new instance from GetInstance can.
        /// </summary>
        private void _Clear()
        {
            _protocolQueue.Clear();
            _requestTypeMap.Clear();
            _currentProtocol = null;
        }

        /// <summary>
        /// Runs when the GameObject is destroyed, including through DestroyInstance.
        /// </summary>
        private void OnDestroy()
        {
            _Clear();
        }
    }

}
