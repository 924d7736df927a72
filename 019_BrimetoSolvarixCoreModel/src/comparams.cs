using Newtonsoft.Json;
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Serial or Bluetooth link settings, with a readable summary in ToString and a connection mode
    /// derived from name, address and channel.
    /// </summary>
    public class comparams
    {
        public enum paramsMode
        {
            Standard,
            DeviceBluetooth,
            DeviceCable,
            Internal
        }

        /// <summary>
        /// Defaults to 19200 baud and 8 data bits; stop, parity and flow take the first member of
        /// their enums.
        /// </summary>
        public baudratemodes baud = baudratemodes.mode19200;

        public databitmodes data = databitmodes.databits8;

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

        /// <summary>
        /// Copies every field of cp, so cp must not be null.
        /// </summary>
        public comparams(comparams cp)
        {
            CopyFrom(cp);
        }

        public comparams(bool isBT)
        {
            bluetooth = isBT;
        }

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
        /// All fields are value types or strings, so the copy shares nothing that can be changed
        /// through cp.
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
            // A Bluetooth link is summarised as just "Bluetooth", ignoring every serial setting.
            if (bluetooth)
            {
                return "Bluetooth";
            }
            string text = "";
            // An unlisted baud leaves the text empty, so the summary then starts with a comma.
            switch (baud)
            {
                case baudratemodes.mode1200:
                    text = "1200";
                    break;
                case baudratemodes.mode2400:
                    text = "2400";
                    break;
                case baudratemodes.mode4800:
                    text = "4800";
                    break;
                case baudratemodes.mode9600:
                    text = "9600";
                    break;
                case baudratemodes.mode14400:
                    text = "14400";
                    break;
                case baudratemodes.mode19200:
                    text = "19200";
                    break;
                case baudratemodes.mode38400:
                    text = "38400";
                    break;
                case baudratemodes.mode57600:
                    text = "57600";
                    break;
                case baudratemodes.mode115200:
                    text = "115200";
                    break;
                case baudratemodes.mode128000:
                    text = "128000";
                    break;
                case baudratemodes.mode230400:
                    text = "230400";
                    break;
                case baudratemodes.mode256000:
                    text = "256000";
                    break;
            }
            switch (parity)
            {
                case paritymodes.none:
                    text += ",N";
                    break;
                case paritymodes.odd:
                    text += ",O";
                    break;
                case paritymodes.even:
                    text += ",E";
                    break;
                case paritymodes.mark:
                    text += ",M";
                    break;
                case paritymodes.space:
                    text += ",S";
                    break;
            }
            // Any data value other than the zero member is shown as 8 bits; the zero member is
            // shown as 7.
            text = ((data != 0) ? (text + ",8") : (text + ",7"));
            switch (stop)
            {
                case stopbitmodes.stopbit1:
                    text += ",1";
                    break;
                case stopbitmodes.stopbit15:
                    text += ",1.5";
                    break;
                case stopbitmodes.stopbit2:
                    text += ",2";
                    break;
            }
            switch (flow)
            {
                case handshakemodes.RTS_CTS:
                    text += ",CTS/RTS";
                    break;
                case handshakemodes.DTR_DSR:
                    text += ",DTR/DSR";
                    break;
                case handshakemodes.FULL:
                    text += ",Full";
                    break;
                case handshakemodes.XON_XOFF:
                    text += ",XON/XOFF";
                    break;
                default:
                    text += ",None";
                    break;
            }
            // Name, address and channel are appended only when name or address is set, e.g.
            // "9600,N,8,1,None,Dev,00:11,1".
            if (!(name == "") || !(address == ""))
            {
                text = text + "," + name + "," + address + ",";
                return text + channel;
            }
            return text;
        }

        /// <summary>
        /// Baud mode as bits per second; an unlisted mode falls back to 9600.
        /// </summary>
        public int baudasint()
        {
            int result = 9600;
            switch (baud)
            {
                case baudratemodes.mode1200:
                    result = 1200;
                    break;
                case baudratemodes.mode2400:
                    result = 2400;
                    break;
                case baudratemodes.mode4800:
                    result = 4800;
                    break;
                case baudratemodes.mode9600:
                    result = 9600;
                    break;
                case baudratemodes.mode14400:
                    result = 14400;
                    break;
                case baudratemodes.mode19200:
                    result = 19200;
                    break;
                case baudratemodes.mode38400:
                    result = 38400;
                    break;
                case baudratemodes.mode57600:
                    result = 57600;
                    break;
                case baudratemodes.mode115200:
                    result = 115200;
                    break;
                case baudratemodes.mode128000:
                    result = 128000;
                    break;
                case baudratemodes.mode230400:
                    result = 230400;
                    break;
                case baudratemodes.mode256000:
                    result = 256000;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The order of the checks decides the mode: a set address wins over any name.
        /// </summary>
        public paramsMode Mode
        {
            get
            {
                if (address != "")
                {
                    return paramsMode.DeviceBluetooth;
                }
                // A name starting with "#" marks an internal device, whatever the channel.
                if (name.StartsWith("#"))
                {
                    return paramsMode.Internal;
                }
                // With everything empty and channel 0 the link is standard.
                if (name == "" && address == "" && channel == 0)
                {
                    return paramsMode.Standard;
                }
                // A name without "COM" in any case counts as a cable device; an empty name with a
                // non-zero channel also lands here.
                if (!name.ToUpper().Contains("COM"))
                {
                    return paramsMode.DeviceCable;
                }
                return paramsMode.Standard;
            }
        }
    }
}
