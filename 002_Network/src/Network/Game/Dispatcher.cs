/*
 * Dispatcher for game-server messages that handles no ids: every message is logged as invalid and
 * reported as false.
 */
namespace Network.Game
{
    using System.Net.Security;
    using System.Security.Authentication;
    using UnityEngine;
    using common;
    using common.protocol;
    using common.net.msg.game;
    using Newtonsoft.Json;
    using SuperSocket.ClientEngine;
    using SuperSocket.ProtoBase;

    public class Dispatcher : idispatch
    {
        public Dispatcher()
        {
        }

        public bool dispatch(header data)
        {

            message_id id = (message_id)extentions.get_message_id(data);

            // Only default exists, so every id, known or not, takes the error path; new cases go
            // above it.
            switch (id)
            {               
                default:
                    log.error(@"invalid message | id[{0}]", id);
                    return false;
            }
        }
    }
}
