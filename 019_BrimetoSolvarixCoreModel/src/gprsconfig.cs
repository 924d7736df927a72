/*
 * Holds mobile data connection settings (provider, APN, host, port, credentials, QoS and PIN),
 * filled from a positional string list, copied from another instance, or left at empty defaults.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model
{
    public class gprsconfig
    {
        public string provider = "";

        public string apn = "";

        public string IP = "";

        public string port = "";

        public string userid = "";

        public string password = "";

        public int qos;

        public string pin = "";

        public gprsconfig()
        {
        }

        /// <summary>
        /// Needs at least six elements, else every field keeps its default. Order is provider, apn,
        /// userid, password, IP, port, then an optional seventh element for pin; qos is reset to 0.
        /// </summary>
        public gprsconfig(ref List<string> elements)
        {
            if (elements != null && elements.Count > 5)
            {
                provider = elements[0];
                apn = elements[1];
                IP = elements[4];
                port = elements[5];
                if (elements.Count > 6)
                {
                    pin = elements[6];
                }
                userid = elements[2];
                password = elements[3];
                qos = 0;
            }
        }

        public gprsconfig(gprsconfig gc)
        {
            CopyFrom(gc);
        }

        /// <summary>
        /// Copies all eight fields; a null argument throws on the first field read.
        /// </summary>
        public void CopyFrom(gprsconfig gc)
        {
            provider = gc.provider;
            apn = gc.apn;
            IP = gc.IP;
            port = gc.port;
            qos = gc.qos;
            userid = gc.userid;
            password = gc.password;
            pin = gc.pin;
        }
    }
}
