using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

// Ignore Spelling: ssid bssid

namespace Brimeto.Solvarix.Core.Model {
    #region BrimetoPrecisionSDKparams

    /// <summary>
    /// All parameters which are necessary to connect with a Brimeto GNSS complete via bluetooth
    /// </summary>
    public partial class BrimetoPrecisionSDKparams {
        /// <summary>
        /// These defaults describe a USB connection to the receiver's usual address and port.
        /// Channel, network and port start at 1.
        /// </summary>
        private int _iChannel = 1;
        private int _iNetworkID = 1;
        private int _iPort = 1;
        private string _strHost = "192.168.142.1";
        private int _iPortIP = 5018;
        private string _BTAdress = "";
        private string _BTName = "";
        /// <summary>
        /// This is left at the enum's default value until a constructor or the setter assigns it.
        /// </summary>
        private TrmConnectionType _Connection;
        private string _Pin = "";
        private string _SerialNumber = "";
        private string _WiFiParameter = "";

        /// <summary>
        /// Channel number that the computer and Hub uses to communicate with each other.
        /// </summary>
        public int Channel {
            get { return _iChannel; }
            set { _iChannel = value; }
        }
        /// <summary>
        /// Represents a network to connect to. This must be same as the network ID on the Hub.
        /// </summary>
        public int NetworkID {
            get { return _iNetworkID; }
            set { _iNetworkID = value; }
        }
        /// <summary>
        /// Port number that refers to a specific send/receive subtype or connection between particular devices or application program occurring within a channel.
        /// </summary>
        public int Port {
            get { return _iPort; }
            set { _iPort = value; }
        }
        /// <summary>
        /// As TCP/IP refers to a connection between two networked devices the Host String is required. Typically "192.168.142.1" to connect via USB.
        /// </summary>
        public string Host {
            get { return _strHost; }
            set { _strHost = value; }
        }
        /// <summary>
        /// TCP receiving port number of the Hub but not the data transmission port. Use 5018 when using Brimeto Access compatible network settings.
        /// </summary>
        public int PortIP {
            get { return _iPortIP; }
            set { _iPortIP = value; }
        }
        /// <summary>
        /// Bluetooth devices require 2 layers of identification of each Bluetooth device to enable connections. This is the low-level string.
        /// </summary>
        public string BTAdress {
            get { return _BTAdress; }
            set { _BTAdress = value; }
        }

        /// <summary>
        /// Bluetooth devices require 2 layers of identification of each Bluetooth device to enable connections. This is the higher-level string.
        /// </summary>
        public string BTName {
            get { return _BTName; }
            set { _BTName = value; }
        }

        /// <summary>
        /// Connection type to the GNSS
        /// </summary>
        public TrmConnectionType Connection {
            get { return _Connection; }
            set { _Connection = value; }
        }
        /// <summary>
        /// 4 pin number to protect the connection to the Bluetooth device.
        /// </summary>
        public string Pin {
            get { return _Pin; }
            set { _Pin = value; }
        }
        /// <summary>
        /// Receiver serial number. It is part of the equality check, so the same link to another
        /// receiver counts as a different connection.
        /// </summary>
        public string SerialNumber {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        /// <summary>
        /// Comma separated string of WiFi parameters such as SSID and BSSID
        /// </summary>
        public string WiFiParameter {
            get { return _WiFiParameter; }
            set { _WiFiParameter = value; }
        }

        public BrimetoPrecisionSDKparams () { }

        /// <summary>
        /// Copies every setting from the given instance so later changes to either object stay
        /// independent.
        /// </summary>
        public BrimetoPrecisionSDKparams (BrimetoPrecisionSDKparams param) {
            CopyFrom (param);
        }

        /// <summary>
        /// Fields are set directly, so no setter logic runs. WiFiParameter stays "" and the object
        /// describes no WiFi network.
        /// </summary>
        public BrimetoPrecisionSDKparams (TrmConnectionType connection, int port, int channel, int networkid,
                                          string pin, string sn, string host, int portip, string btname, string btadress) {
            Connection = connection;
            _iPort = port;
            _iChannel = channel;
            _iNetworkID = networkid;
            _Pin = pin;
            _SerialNumber = sn;
            _strHost = host;
            _iPortIP = portip;
            _BTName = btname;
            _BTAdress = btadress;
        }
        /// <summary>
        /// Only a WiFi connection is taken over. For any other type, all fields, including
        /// Connection, keep their defaults and the parameter string is ignored.
        /// </summary>
        public BrimetoPrecisionSDKparams (TrmConnectionType connection, string parameterString) {
            if (connection == TrmConnectionType.Wifi) {
                Connection = TrmConnectionType.Wifi;
                WiFiParameter = parameterString;
            }
        }

        public override string ToString () {
            TrmConnectionType tTemp;
            string strReturn = Connection.ToString ();
            // The summary shows only the fields that matter for each connection type. For example,
            // an SSI connection with port 1, channel 2 and network 3 gives "SSI - P1,C2,N3".
            // Toggle, All and allComPort return just the type name.
            switch (Connection) {
                case TrmConnectionType.Usb:
                case TrmConnectionType.IP:
                case TrmConnectionType.Ethernet:
                case TrmConnectionType.Simulator:
                    strReturn = strReturn + " - " + Host + ":" + PortIP.ToString ();
                    break;
                case TrmConnectionType.Wifi:
                    strReturn = strReturn + " - " + WiFiParameter;
                    break;
                case TrmConnectionType.SSI:
                    strReturn = strReturn + " - P" + Port.ToString () + ",C" + Channel.ToString () + ",N" + NetworkID.ToString ();
                    break;
                case TrmConnectionType.BTComPort:
                    strReturn = strReturn + " - P" + Port.ToString ();
                    break;
                case TrmConnectionType.MassStorage:
                    strReturn = strReturn + " - P" + Port.ToString ();
                    break;
                case TrmConnectionType.ActiveSyncSocket:
                    strReturn = strReturn + " - P" + Port.ToString ();
                    break;
                case TrmConnectionType.Bluetooth:
                    // A Bluetooth connection is labelled with the ActiveSyncSocket name followed
                    // by the Bluetooth name. The summary drops the BT type name entirely.
                    tTemp = TrmConnectionType.ActiveSyncSocket;
                    strReturn = tTemp.ToString () + " - " + BTName;
                    break;
                case TrmConnectionType.Toggle:
                    break;
                case TrmConnectionType.All:
                    break;
                case TrmConnectionType.allComPort:
                    break;
            }
            return strReturn;
        }

        public bool IsEqual (Object obj) {
            // The exact runtime types must match. A subclass instance is never equal to a base
            // instance, even with identical fields.
            if (obj == null || GetType () != obj.GetType ()) {
                return false;
            }
            string[] strSplit;
            string strParam = "";
            string strSsid = "";
            string strBSsid = "";
            string strSsidOther = "";
            string strBSsidOther = "";
            BrimetoPrecisionSDKparams p = (BrimetoPrecisionSDKparams) obj;
            // Only entries of the form "SSID: x" or "BSSID: x" are read, each trimmed. For "SSID:
            // Base1, BSSID: aa:bb" the SSID is "Base1". A value missing from the string stays ""
            // and compares equal to another missing value.
            if (WiFiParameter != "") {
                strSplit = WiFiParameter.Split (',');
                for (int i = 0; i < strSplit.Length; i++) {
                    strParam = strSplit[i].Trim ();
                    if (strParam.StartsWith ("SSID: ")) {
                        strSsid = strParam.Replace ("SSID: ", "");
                    } else if (strParam.StartsWith ("BSSID: ")) {
                        strBSsid = strParam.Replace ("BSSID: ", "");
                    }
                    if (strSsid != "" && strBSsid != "") {
                        break;
                    }
                }
            }
            if (p.WiFiParameter != "") {
                strSplit = p.WiFiParameter.Split (',');
                for (int i = 0; i < strSplit.Length; i++) {
                    strParam = strSplit[i].Trim ();
                    if (strParam.StartsWith ("SSID: ")) {
                        strSsidOther = strParam.Replace ("SSID: ", "");
                    } else if (strParam.StartsWith ("BSSID: ")) {
                        strBSsidOther = strParam.Replace ("BSSID: ", "");
                    }
                    if (strSsidOther != "" && strBSsidOther != "") {
                        break;
                    }
                }
            }
            // Two settings match only when every field here agrees. The WiFi part compares only
            // the extracted SSID and BSSID, not the raw parameter string. BTName is not compared,
            // so two settings that differ only in Bluetooth name count as equal.
            if (Connection == p.Connection && Port == p.Port && Channel == p.Channel && NetworkID == p.NetworkID &&
                Pin == p.Pin && SerialNumber == p.SerialNumber
                && Host == p.Host && PortIP == p.PortIP
                && strSsid == strSsidOther && strBSsid == strBSsidOther
                && BTAdress == p.BTAdress) {
                return true;
            }
            return false;
        }

    }
    #endregion
}
