/*
 * Static helpers that each build one web request message and hand it, together with the caller's
 * Callback, to the Request method of the WebHandler instance reached through SingletonComponent.
 * wrapped_header bundles a single request header with its callback so the two can be stored or
 * passed around as one object.
 */
using Network.Web.Client;
using Proto;
using Proto.Serializer;
using Singleton.Component;
using UnityEngine;
using VBLocalText;
using Protocol.Common;
using protocol_serializer;
using static common.log;
using protocol;
using protocol.common.account;
using protocol.common;
using protocol.common.error;
using protocol.web;
using protocol.web.json;
using protocol.web.json.account;
using protocol.web.json.error;
using protocol.web.json.message;
using protocol.web.json.stage;
using ProtoBuf;
using UnityEngine.SceneManagement;

namespace Network.Web
{
    public class Messenger
    {
        public Messenger()
        {
        }

        public static void Ping(Callback cb)
        {
            common.net.msg.web.request.ping msg = new common.net.msg.web.request.ping();

            // Each helper below follows this same pattern: create the message, then send it with
            // the callback through the WebHandler singleton.
            SingletonComponent<WebHandler>.Instance.Request(msg,cb);
        }

        public static void Login(string account_id, string password, Callback cb)
        {
            common.net.msg.web.request.account_login msg = new common.net.msg.web.request.account_login();

            SingletonComponent<WebHandler>.Instance.Request(msg,cb);
        }

        public static void LoginDev(string account_id, string password, Callback cb)
        {
            common.net.msg.web.request.account_login_dev msg = new common.net.msg.web.request.account_login_dev();

            SingletonComponent<WebHandler>.Instance.Request(msg,cb);
        }

        public static void NicknameUpdate(
            string nickname,
            Callback cb
        )
        {
            common.net.msg.web.request.account_nickname_update msg = new common.net.msg.web.request.account_nickname_update(nickname);

            SingletonComponent<WebHandler>.Instance.Request(msg,cb);
        }


    }

    /// <summary>
    /// Holds one request header and the callback meant for it; the constructor stores both
    /// references as given, without checking either for null.
    /// </summary>
    public class wrapped_header
    {
        public common.net.msg.web.request.header m_header;
        public Callback m_call_back;

        public wrapped_header(common.net.msg.web.request.header val, Callback cb)
        {
            m_header = val;
            m_call_back = cb;
        }      
    }
}
