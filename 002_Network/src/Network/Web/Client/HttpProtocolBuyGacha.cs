/*
 * HttpProtocol subclass that HttpProtocolManager builds for buy_gacha requests; its OnSuccess adds
 * nothing and only forwards the response to the base class.
 */
using UnityEngine;
using LitJson;
using common.game;
using System;
using Network.Web;

namespace Network.Web.Client
{
    public class HttpProtocolBuyGacha : HttpProtocol
    {
        /// <summary>
        /// MakeProtocol creates this type by reflection with exactly these four arguments, so the
        /// signature must stay.
        /// </summary>
        public HttpProtocolBuyGacha(
            common.net.msg.web.request.header request,
            Action<common.net.msg.web.response.header> onSuccess,
            Action<common.net.msg.web.result, common.net.msg.web.response.header> onError,
            bool preventTouch) :
            base(request, onSuccess, onError, preventTouch)
        {
        }

        protected override void OnSuccess (common.net.msg.web.response.header response)
        {
            base.OnSuccess(response);
        }
    }
}
