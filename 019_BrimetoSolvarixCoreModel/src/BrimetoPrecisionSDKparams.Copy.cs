/*
 * Overwrites every connection setting of this instance with the values from another, field by
 * field. This lets an existing object take new settings in place.
 */
namespace Brimeto.Solvarix.Core.Model {
    public partial class BrimetoPrecisionSDKparams {
        /// <summary>
        /// Takes every setting of param.
        /// </summary>
        public void CopyFrom (BrimetoPrecisionSDKparams param) {
            // param must not be null; the first read would throw a NullReferenceException.
            _iChannel = param._iChannel;
            _iNetworkID = param._iNetworkID;
            _iPort = param._iPort;
            _strHost = param._strHost;
            _iPortIP = param._iPortIP;
            _BTAdress = param._BTAdress;
            _BTName = param._BTName;
            _Connection = param._Connection;
            _Pin = param._Pin;
            _SerialNumber = param._SerialNumber;
            _WiFiParameter = param._WiFiParameter;
        }
    }
}
