/*
 * Holds serial link settings (baud, data bits, stop bits, parity, handshake) plus a Bluetooth flag
 * and a device name, address and channel. Instances are built directly or copied field by field
 * through CopyFrom. ToString renders a comma-separated summary, and baudasint turns the baud enum
 * into a number. Mode classifies the link from name, address and channel alone, so it needs no
 * stored state of its own.
 */
using Newtonsoft.Json;
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class comparams
    {
        /// <summary>
        /// Result kinds of Mode; which one applies depends on the order of checks in that getter.
        /// </summary>
        public enum paramsMode
        {
            Standard,
            DeviceBluetooth,
            DeviceCable,
            Internal
        }

        /// <summary>
        /// Field initializers give 19200 baud and eight data bits; the other enum fields start at
        /// their zero value.
        /// </summary>
        public baudratemodes baud = baudratemodes.br_19200;

        public databitmodes data = databitmodes.eightbits;

        public stopbitmodes stop;

        public paritymodes parity;

        public handshakemodes flow;

        public bool bluetooth;

        public string name = "";

        public string address = "";

        public byte channel;

        public comparams()
        {
        }

        public comparams(comparams cp)
        {
            CopyFrom(cp);
        }

        /// <summary>
        /// Only the Bluetooth flag is set; every other field keeps its initializer value.
        /// </summary>
        public comparams(bool isBT)
        {
            bluetooth = isBT;
        }

        /// <summary>
        /// Name, address and channel are set to the same values the initializers give, so Mode
        /// reports Standard for an object built this way.
        /// </summary>
        public comparams(bool isBT, baudratemodes Baud, paritymodes Parity, databitmodes Databits, stopbitmodes Stopbits, handshakemodes Handshake)
        {
            bluetooth = isBT;
            baud = Baud;
            parity = Parity;
            data = Databits;
            stop = Stopbits;
            flow = Handshake;
            channel = 0;
            name = "";
            address = "";
        }

        /// <summary>
        /// Copies all nine fields; Mode is computed from name, address and channel, so it follows
        /// automatically. A null argument throws on the first field read.
        /// </summary>
        public void CopyFrom(comparams cp)
        {
            bluetooth = cp.bluetooth;
            channel = cp.channel;
            baud = cp.baud;
            parity = cp.parity;
            data = cp.data;
            stop = cp.stop;
            flow = cp.flow;
            name = cp.name;
            address = cp.address;
        }

        public override string ToString()
        {
            // A Bluetooth link short-circuits the summary: no serial settings, name, address or
            // channel are included.
            if (bluetooth)
            {
                return "Bluetooth";
            }
            // A baud value outside the listed cases leaves the text empty, so the result would
            // start directly with the parity part.
            string text = "";
            switch (baud)
            {
                case baudratemodes.br_1200:
                    text = "1200";
                    break;
                case baudratemodes.br_2400:
                    text = "2400";
                    break;
                case baudratemodes.br_4800:
                    text = "4800";
                    break;
                case baudratemodes.br_9600:
                    text = "9600";
                    break;
                case baudratemodes.br_14400:
                    text = "14400";
                    break;
                case baudratemodes.br_19200:
                    text = "19200";
                    break;
                case baudratemodes.br_38400:
                    text = "38400";
                    break;
                case baudratemodes.br_57600:
                    text = "57600";
                    break;
                case baudratemodes.br_115200:
                    text = "115200";
                    break;
                case baudratemodes.br_128000:
                    text = "128000";
                    break;
                case baudratemodes.br_230400:
                    text = "230400";
                    break;
                case baudratemodes.br_256000:
                    text = "256000";
                    break;
            }
            // Unmatched parity and stop-bit values add nothing, while an unmatched handshake falls
            // to the default branch and adds ,None.
            switch (parity)
            {
                case paritymodes.parity_none:
                    text += ",N";
                    break;
                case paritymodes.parity_odd:
                    text += ",O";
                    break;
                case paritymodes.parity_even:
                    text += ",E";
                    break;
                case paritymodes.parity_mark:
                    text += ",M";
                    break;
                case paritymodes.parity_space:
                    text += ",S";
                    break;
            }
            // The data-bits enum member whose underlying value is zero prints ,7; every other
            // value prints ,8.
            text = ((data != 0) ? (text + ",8") : (text + ",7"));
            switch (stop)
            {
                case stopbitmodes.onebit:
                    text += ",1";
                    break;
                case stopbitmodes.onehalfbit:
                    text += ",1.5";
                    break;
                case stopbitmodes.twobit:
                    text += ",2";
                    break;
            }
            switch (flow)
            {
                case handshakemodes.handshake_ctsrts:
                    text += ",CTS/RTS";
                    break;
                case handshakemodes.handshake_dtrdsr:
                    text += ",DTR/DSR";
                    break;
                case handshakemodes.handshake_full:
                    text += ",Full";
                    break;
                case handshakemodes.handshake_xonxoff:
                    text += ",XON/XOFF";
                    break;
                default:
                    text += ",None";
                    break;
            }
            // Device details are appended only when name or address is set; a non-zero channel
            // alone does not add them. Example: br_9600, parity_none, data printing ,8, onebit,
            // handshake_ctsrts, name "X", address "" and channel 2 give 9600,N,8,1,CTS/RTS,X,,2.
            if (!(name == "") || !(address == ""))
            {
                text = text + "," + name + "," + address + ",";
                return text + channel;
            }
            return text;
        }

        public int baudasint()
        {
            // The starting value 9600 is what any baud outside the listed cases returns.
            int result = 9600;
            switch (baud)
            {
                case baudratemodes.br_1200:
                    result = 1200;
                    break;
                case baudratemodes.br_2400:
                    result = 2400;
                    break;
                case baudratemodes.br_4800:
                    result = 4800;
                    break;
                case baudratemodes.br_9600:
                    result = 9600;
                    break;
                case baudratemodes.br_14400:
                    result = 14400;
                    break;
                case baudratemodes.br_19200:
                    result = 19200;
                    break;
                case baudratemodes.br_38400:
                    result = 38400;
                    break;
                case baudratemodes.br_57600:
                    result = 57600;
                    break;
                case baudratemodes.br_115200:
                    result = 115200;
                    break;
                case baudratemodes.br_128000:
                    result = 128000;
                    break;
                case baudratemodes.br_230400:
                    result = 230400;
                    break;
                case baudratemodes.br_256000:
                    result = 256000;
                    break;
            }
            return result;
        }

        public paramsMode Mode
        {
            get
            {
                // Check order decides the result: a non-empty address wins over everything, even a
                // name starting with #.
                if (address != "")
                {
                    return paramsMode.DeviceBluetooth;
                }
                if (name.StartsWith("#"))
                {
                    return paramsMode.Internal;
                }
                // An all-empty setup with channel 0 is Standard. Otherwise a name without COM in
                // any letter case is DeviceCable, including an empty name with a non-zero channel;
                // a name such as com3 becomes COM3 after ToUpper and falls through to Standard.
                if (name == "" && address == "" && channel == 0)
                {
                    return paramsMode.Standard;
                }
                if (!name.ToUpper().Contains("COM"))
                {
                    return paramsMode.DeviceCable;
                }
                return paramsMode.Standard;
            }
        }
    }
}
