/*
 * Holds a game server endpoint and resolves it to an IP address. It also defines client-side
 * notification messages for connect, connected, disconnected and error events, each identified
 * only by its internal id.
 */
namespace Network.Game
{
    using System;
    using common.protocol;
    using common.net.msg.game;
    
    public class ConnectionInfo
    {
        public string IP_or_DNS = string.Empty;
        public ushort PORT;
        /// <summary>
        /// -1 for StageUID and 0 for PORT are the unset values that Reset restores.
        /// </summary>
        public long StageUID = -1;
        public bool Reenter = false;

        public ConnectionInfo(string IP, ushort PORT, long StageUID)
        {
            this.IP_or_DNS = IP;
            this.PORT = PORT;
            this.StageUID = StageUID;
        }

        /*
         * @ NI 가 DNS fqdn으로 GameServer 들어오는 형태
         * @ DNS 의 세팅에 따라, IP_or_DNS 가 IP 인 경우도 있음
         */
        public string GetIPAddress()
        {
            UnityEngine.Debug.LogFormat("ConnectionInfo::GetIPAddress() request IP_or_DNS = '{0}'", IP_or_DNS);

            if (string.IsNullOrEmpty(IP_or_DNS))
            {
                UnityEngine.Debug.LogErrorFormat("Failed resolve IP_or_DNS is invalid. IP_or_DNS = '{0}'", IP_or_DNS);
                return null;
            }

            // In private-service mode, the stored text is returned without any lookup, so it may
            // still be a host name.
            if (ServerIP.IsPrivateService() == true)
            {
                return IP_or_DNS;
            }

            string tofind = IP_or_DNS;
            if (tofind.ToLower().Contains("http://") == false)
                tofind = string.Format("http://{0}:{1}", IP_or_DNS, PORT);


            System.Net.IPAddress addr = NetAddressInfo.ResolvedIPAddress(tofind);
            if (addr == null)
            {
                UnityEngine.Debug.LogErrorFormat("Failed resolve ip address. used = '{0}'", tofind);
                return null;
            }

            return addr.ToString();
        }

        public void Reset()
        {
            IP_or_DNS = string.Empty;
            PORT = 0;
            StageUID = -1;
            Reenter = false;
        }
        
        public bool ValidateConnectionInfo()
        {
            // Returns false for an empty host or a zero port, which is the state Reset leaves.
            if (IP_or_DNS == string.Empty || PORT == 0)
                return false;
            else
                return true;
        }
    }

    public class ntf_client_internal : wheader
    {
        public ntf_client_internal(message_id id)
        {
            base.id = id;
            // Every internal notification has null data, so only the id tells them apart;
            // ntf_error also carries its args.
            base.data = null;
        }
    }

    public class ntf_connect : ntf_client_internal
    {
        public ntf_connect() : base(message_id.fn_internal_connect)
        {
        }
    }

    public class ntf_connected : ntf_client_internal
    {
        public ntf_connected() : base(message_id.fn_internal_connected)
        {
        }
    }

    public class ntf_disconnected : ntf_client_internal
    {
        public ntf_disconnected() : base(message_id.fn_internal_disconnected)
        {
        }
    }

    public class ntf_error : ntf_client_internal
    {
        /// <summary>
        /// Stored as object, so a receiver must cast it back before use.
        /// </summary>
        public object error_event_args;

        public ntf_error(object error_event_args) : base(message_id.fn_internal_error)
        {
            this.error_event_args = error_event_args;
        }
    }

}
