/*
 * Writes one correction-source setup (NTRIP caster, radio link, GSM modem with its serial or
 * Bluetooth port, and RTX) into the shared config object. Every key is the caller's config name
 * followed by a fixed suffix, so several setups can sit side by side under different prefixes.
 * While the writes run, the config's inhibitsave flag is held true, and its earlier value is put
 * back at the end. Enum settings are turned into plain numbers or short text codes before they are
 * stored. One value, the RTCM online transformation switch, is also copied straight into the live
 * store of the interface object.
 */
using System;
using System.Linq;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Ssi.Core.Portable;
using Brimeto.Ssi.Interfaces.Gnss.Portable.Providers;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Ssi.Interfaces.Portable.Portable.Radio;
using Brimeto.Ssi.Interfaces.Portable;
using Brimeto.Ssi.Interfaces.Portable.Portable.TCPIP;
using Brimeto.Ssi.Interfaces.Portable.Connections;
using Brimeto.Ssi.Interfaces.Portable.Connections.Ports;
using Brimeto.Ssi.Interfaces.Portable.Connections.Bluetooth;
using Brimeto.Ssi.Interfaces.Portable.Portable.GSMModem.Devices;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo>
    {
        #region Protected Methods

        /// <summary>
        /// Keys are built by simple concatenation, e.g. configname "Corr1" gives "Corr1Mode" and
        /// "Corr1GSM_Port_Baud". The parameters and all their sub-objects (NTRIP, RADIO, GSM,
        /// GSM.COMpar, RTX) must be non-null, and so must GSM.Init1 and GSM.Init2, because Replace
        /// is called on them directly. The method does not itself call any save; it only updates
        /// entries.
        /// </summary>
        protected void SaveCorrConfig (string configname, GPS_CorrCombined_params parameters)	//save the corrector section of the ini file
        {
            // The old value is kept rather than assumed false, so a caller that already set
            // inhibitsave finds it still set when this method returns.
            bool oldinhibit = config.inhibitsave; // don't save updates if in config mode
            config.inhibitsave = true;

            //save RTCM params
            config.UpdateEntry(configname + "Mode", (int)parameters.mode);
            config.UpdateEntry(configname + "IN_Address", parameters.NTRIP.Host.Address);
            config.UpdateEntry(configname + "IN_Port", parameters.NTRIP.Host.Port);
            config.UpdateEntry(configname + "IN_CasterID", parameters.NTRIP.CasterID);
            config.UpdateEntry(configname + "IN_Mountpoint", parameters.NTRIP.MountPoint);
            config.UpdateEntry(configname + "IN_UserID", parameters.NTRIP.UserID);
            // The null-conditional makes a null password compare as false, so both null and ""
            // take the delete branch.
            if (parameters.NTRIP.Password?.Length > 0)
            {
                // Only an encrypted form is stored, never the plain password, and the user ID is
                // passed to StringCipher.Encrypt along with it.
                config.UpdateEntry(configname + "IN_PwHash", StringCipher.Encrypt(parameters.NTRIP.Password, parameters.NTRIP.UserID));
            }
            else
            {
                // Deleting the entry rather than writing an empty one means no hash from an
                // earlier password stays behind once the password is cleared.
                config.DeleteEntry(configname + "IN_PwHash", false);// CXB-586: Remove old password from file if username/password is updated
            }
            config.UpdateEntry (configname + "name", parameters.CommonName);
            config.UpdateEntry(configname + "IN_Format", parameters.NTRIP.Format);
            config.UpdateEntry(configname + "IN_UID1", parameters.NTRIP.UID1);
            config.UpdateEntry(configname + "IN_UID2", parameters.NTRIP.UID2);
            config.UpdateEntry(configname + "IN_NMEA", parameters.NTRIP.SendNMEA);
            config.UpdateEntry(configname + "IN_UseInternal", parameters.NTRIP.UseInternal);
            config.UpdateEntry(configname + "IN_RTCMTrafo", parameters.NTRIP.UseRTCMOnlineTransformation);
            // Unlike the entries around it, this takes effect at once in the running store,
            // whether or not saving is inhibited.
            _intaface.Store.UseRTCMOnlineTrafo = parameters.NTRIP.UseRTCMOnlineTransformation;
            // The radio stream, channel and internal flag are also written later under the
            // "Radio_" keys, so both key sets get the same values on every save.
            config.UpdateEntry (configname + "R_STREAM", (int)parameters.RADIO.stream);
            config.UpdateEntry (configname + "R_CHANNEL", parameters.RADIO.channel);
            config.UpdateEntry (configname + "R_UseInternal", parameters.RADIO.UseInternal);
            config.UpdateEntry (configname + "GSM_Number", parameters.GSM.Number);
            config.UpdateEntry (configname + "GSM_Port", parameters.GSM.PortName);// CXB-481 GSM_Port
            string str = parameters.GSM.Init1;
            // Each '=' in a modem init string becomes '~', so that no stored value holds the
            // character that splits key from value in an ini-style line. For example, "AT+X=1" is
            // stored as "AT+X~1".
            str = str.Replace ("=", "~");
            config.UpdateEntry (configname + "GSM_Init1", str);
            str = parameters.GSM.Init2;
            str = str.Replace ("=", "~");
            config.UpdateEntry (configname + "GSM_Init2", str);
            config.UpdateEntry (configname + "GSM_Hangup", parameters.GSM.Hangup);
            config.UpdateEntry (configname + "GSM_UseInternal", parameters.GSM.UseInternal);
            config.UpdateEntry (configname + "GSM_Dial", parameters.GSM.Dial);
            config.UpdateEntry (configname + "GSM_NMEA", parameters.GSM.SendNMEA);
            // The Bluetooth setting is stored in its ToString text form, not as a typed value.
            config.UpdateEntry (configname + "GSM_Port_BT", parameters.GSM.COMpar.bluetooth.ToString ());
            // The enum is turned into the plain bit rate, e.g. br_115200 is stored as 115200. Any
            // value not listed falls back to 38400.
            baudratemodes baud = parameters.GSM.COMpar.baud;
            switch (baud) {
            case baudratemodes.br_1200:
                config.UpdateEntry (configname + "GSM_Port_Baud", 1200);
                break;
            case baudratemodes.br_2400:
                config.UpdateEntry (configname + "GSM_Port_Baud", 2400);
                break;
            case baudratemodes.br_4800:
                config.UpdateEntry (configname + "GSM_Port_Baud", 4800);
                break;
            case baudratemodes.br_9600:
                config.UpdateEntry (configname + "GSM_Port_Baud", 9600);
                break;
            case baudratemodes.br_14400:
                config.UpdateEntry (configname + "GSM_Port_Baud", 14400);
                break;
            case baudratemodes.br_19200:
                config.UpdateEntry (configname + "GSM_Port_Baud", 19200);
                break;
            case baudratemodes.br_38400:
                config.UpdateEntry (configname + "GSM_Port_Baud", 38400);
                break;
            case baudratemodes.br_57600:
                config.UpdateEntry (configname + "GSM_Port_Baud", 57600);
                break;
            case baudratemodes.br_115200:
                config.UpdateEntry (configname + "GSM_Port_Baud", 115200);
                break;
            case baudratemodes.br_128000:
                config.UpdateEntry (configname + "GSM_Port_Baud", 128000);
                break;
            case baudratemodes.br_230400:
                config.UpdateEntry (configname + "GSM_Port_Baud", 230400);
                break;
            case baudratemodes.br_256000:
                config.UpdateEntry (configname + "GSM_Port_Baud", 256000);
                break;
            default:
                config.UpdateEntry (configname + "GSM_Port_Baud", 38400);
                break;
            }
            // Only sevenbits gives 7; eightbits and every other value give 8.
            databitmodes data = parameters.GSM.COMpar.data;
            switch (data) {
            case databitmodes.sevenbits:
                config.UpdateEntry (configname + "GSM_Port_Data", 7);
                break;
            case databitmodes.eightbits:
            default:
                config.UpdateEntry (configname + "GSM_Port_Data", 8);
                break;
            }
            // Stop bits are stored as text because one valid setting, "1.5", is not a whole
            // number; any value not listed is stored as "1".
            stopbitmodes stop = parameters.GSM.COMpar.stop;
            switch (stop) {
            case stopbitmodes.twobit:
                config.UpdateEntry (configname + "GSM_Port_Stop", "2");
                break;
            case stopbitmodes.onehalfbit:
                config.UpdateEntry (configname + "GSM_Port_Stop", "1.5");
                break;
            case stopbitmodes.onebit:
            default:
                config.UpdateEntry (configname + "GSM_Port_Stop", "1");
                break;
            }
            // Parity is stored as a one-letter code (E, M, O, S, N), and any value not listed
            // counts as none, "N".
            paritymodes parity = parameters.GSM.COMpar.parity;
            switch (parity) {
            case paritymodes.parity_even:
                config.UpdateEntry (configname + "GSM_Port_Parity", "E");
                break;
            case paritymodes.parity_mark:
                config.UpdateEntry (configname + "GSM_Port_Parity", "M");
                break;
            case paritymodes.parity_odd:
                config.UpdateEntry (configname + "GSM_Port_Parity", "O");
                break;
            case paritymodes.parity_space:
                config.UpdateEntry (configname + "GSM_Port_Parity", "S");
                break;
            case paritymodes.parity_none:
            default:
                config.UpdateEntry (configname + "GSM_Port_Parity", "N");
                break;
            }
            // Flow control is stored as an upper-case name, and any value not listed is stored as
            // "NONE".
            handshakemodes flow = parameters.GSM.COMpar.flow;
            switch (flow) {
            case handshakemodes.handshake_ctsrts:
                config.UpdateEntry (configname + "GSM_Port_Flow", "CTSRTS");
                break;
            case handshakemodes.handshake_dtrdsr:
                config.UpdateEntry (configname + "GSM_Port_Flow", "DTRDSR");
                break;
            case handshakemodes.handshake_full:
                config.UpdateEntry (configname + "GSM_Port_Flow", "FULL");
                break;
            case handshakemodes.handshake_xonxoff:
                config.UpdateEntry (configname + "GSM_Port_Flow", "XONXOFF");
                break;
            case handshakemodes.handshake_none:
            default:
                config.UpdateEntry (configname + "GSM_Port_Flow", "NONE");
                break;
            }
            config.UpdateEntry (configname + "GSM_PIN", parameters.GSM.PIN);
            config.UpdateEntry (configname + "GSM_EXTBT_Address", parameters.GSM.COMpar.address);
            config.UpdateEntry (configname + "GSM_EXTBT_Name", parameters.GSM.COMpar.name);
            // This key is spelled "GSM_EXEBT_Channel", not "EXTBT" like the two keys above it, so
            // any lookup must use exactly this spelling.
            config.UpdateEntry (configname + "GSM_EXEBT_Channel", parameters.GSM.COMpar.channel);
            config.UpdateEntry (configname + "Radio_Type", (int)parameters.RADIO.radioType);
            config.UpdateEntry (configname + "Radio_Stream", (int)parameters.RADIO.stream);
            config.UpdateEntry (configname + "Radio_Channel", parameters.RADIO.channel);
            config.UpdateEntry (configname + "Radio_UseInternal", parameters.RADIO.UseInternal);// internal or external
            // Only the internal/external choice is kept for RTX; no other RTX field is written
            // here.
            config.UpdateEntry(configname + "RTX_UseInternal", parameters.RTX.UseInternal);
            // Saving is set back to its state on entry, and only after every entry above has been
            // written.
            config.inhibitsave = oldinhibit;

        }
        #endregion
    }
}
