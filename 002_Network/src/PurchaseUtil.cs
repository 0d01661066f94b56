/*
 * Routes in-app purchase, restore and server-side item delivery through HSPMgr, but only while
 * HSPMgr.useInapp is true; otherwise the calls do nothing and Purchase returns false.
 * ReqGameServer_ItemDelivery sends a purchase_cash web request, and its callback ResPurchaseCash
 * applies a successful reply to the lobby status. It then refreshes two lobby UI parts and logs
 * every purchased product. One static StringBuilder is reused for each of these logs.
 */
using UnityEngine;
using System.Text;

public static class PurchaseUtil
{
    public const string testReceipt = "testReceipt";
    /// <summary>
    /// Shared by every ResPurchaseCash call and cleared at the start of each use.
    /// </summary>
    static StringBuilder stringBuilder = new StringBuilder();

    // HSP
    public static bool Purchase(string _billing_code)
    {
        if (HSPMgr.useInapp == true)
        {
            return HSPMgr.Instance.Purchase(_billing_code);
        }
        return false;
    }

    public static void Restore ()
	{
		if (HSPMgr.useInapp == true)
		{
            // When the web session is not alive, the restore is skipped with only an error log.
            if (!Network.Web.WebHandler.Instance.IsAliveSession())
            {
                Debug.LogErrorFormat("[Skip Restore] Invalid web session.");
                return;
            }

            HSPMgr.Instance.Restore();
		}
	}

    public static void ReqGameServer_ItemDelivery(common.dto.web.item_delivery _info)
    {
        if (HSPMgr.useInapp == true)
        {
            common.net.msg.web.request.purchase_cash reqMsg = new common.net.msg.web.request.purchase_cash();
            reqMsg.purchase_info = _info;
            Network.Web.Client.HttpProtocolManager.GetInstance().Request(reqMsg, ResPurchaseCash);
        }
    }

    static void ResPurchaseCash(common.net.msg.web.response.header response)
    {
        // Non-success results, and replies of another response type, are dropped without any log.
        if (response.result_code == common.net.msg.web.result.success)
        {
            var response_purchase_cash = response as common.net.msg.web.response.purchase_cash;
            if (response_purchase_cash != null)
            {
                LobbyManager lobbyManager = LobbyManager.Get();
                if (null == lobbyManager)
                {
                    Debug.LogError(@"LobbyManager is null.");
                    return;
                }

                ClientLobbyStatus lobbyStatus = lobbyManager.LobbyStatus;
                if (null == lobbyStatus)
                {
                    Debug.LogError(@"ClientLobbyStatus is null.");
                    return;
                }

                // The account, the purchase dictionary and the new mail are written before the UI
                // refresh calls that follow.
                lobbyStatus.SetAccount(response_purchase_cash.account_info);
                lobbyStatus.SetProductPurchaseDictionary(response_purchase_cash.account_buy_product_info);
                lobbyStatus.AddMailList(response_purchase_cash.mail_list);

                LobbyManager.Get().ReceiveUIServerData_WorldTour();
                LobbyManager.Get().ReceiveUIServerData(RenneRa.Window.WindowID.SWIPE_WINDOW_STORE);

                // Empties the shared builder so the text from an earlier delivery is not carried
                // over.
                stringBuilder.Remove(0, stringBuilder.Length);
                stringBuilder.Append("Game server item delivery.\n");
                // account_buy_product_info is read through Values, so it is a dictionary, and null
                // entries are skipped.
                foreach (common.dto.web.ACCOUNT_BUY_PRODUCT buyProduct in response_purchase_cash.account_buy_product_info.Values)
                {
                    if (buyProduct == null)
                        continue;

                    // For example, a product bought 2 times adds a line of the form
                    // "<FIRST_BUY_DATE> - <PRODUCT_ID> (2ea)".
                    stringBuilder.AppendFormat("{0} - {1} ({2}ea)\n", buyProduct.FIRST_BUY_DATE, buyProduct.PRODUCT_ID, buyProduct.BUY_COUNT);
                }

                Debug.Log(stringBuilder);
            }
        }
    }
}
