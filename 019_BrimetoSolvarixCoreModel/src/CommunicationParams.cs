/*
 * Plain settings holders for a serial GPS/GSM modem link, a GPRS bearer and a Bluetooth pairing.
 * Each class can be built from values or from another instance. Its CopyFrom overwrites every
 * field, so a caller can refresh an existing object in place. GPS_GSM_params owns a nested
 * comparams object and copies into it instead of replacing it.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class GPS_GSM_params
    {
        public bool UseInternal;
        public string PortName = "";
        public string Number = "";
        public string Init1 = "";
        public string Init2 = "";
        /// <summary>
        /// Dial and Hangup default to the Hayes AT dial and hang-up commands, used when no other
        /// values are given.
        /// </summary>
        public string Dial = "ATD";
        public string Hangup = "ATH";
        public string PIN = "";
        public bool SendNMEA = true;
        /// <summary>
        /// Created with the object so that every constructor and CopyFrom can call COMpar.CopyFrom
        /// without a null check. The shown code never reassigns this reference.
        /// </summary>
        public comparams COMpar = new comparams();
        public GPS_GSM_params() {}
        public GPS_GSM_params(GPS_GSM_params clone)
        {
            PortName = clone.PortName;
            UseInternal = clone.UseInternal;
            Number = clone.Number;
            Init1 = clone.Init1;
            Init2 = clone.Init2;
            Dial = clone.Dial;
            Hangup = clone.Hangup;
            PIN = clone.PIN;
            SendNMEA = clone.SendNMEA;
            COMpar.CopyFrom(clone.COMpar);
        }
        /// <summary>
        /// COMpar is not taken from any argument here, so it stays the freshly created default
        /// instance, and PortName is forced to empty.
        /// </summary>
        public GPS_GSM_params(string number, string init1, string init2, string dial, string hangup, string pin, bool sendNMEA, bool useInternal)
        {
            PortName = "";
            Number = number;
            Init1 = init1;
            Init2 = init2;
            UseInternal = useInternal;
            PIN = pin;
            Dial = dial;
            SendNMEA = sendNMEA;
            Hangup = hangup;
        }
        /// <summary>
        /// par is copied into this object's own COMpar, so later changes to par do not alter this
        /// instance through that field.
        /// </summary>
        public GPS_GSM_params(String number, String init1, String init2, String dial, String hangup, string pin, bool sendNMEA, bool useInternal, String portname, comparams par)
        {
            PortName = portname;
            Init1 = init1;
            PIN = pin;
            Number = number;
            UseInternal = useInternal;
            Init2 = init2;
            SendNMEA = sendNMEA;
            Dial = dial;
            COMpar.CopyFrom(par);
            Hangup = hangup;
        }

        /// <summary>
        /// COMpar is updated in place, so any outside reference to this.COMpar sees the new values.
        /// clone must not be null.
        /// </summary>
        public void CopyFrom(GPS_GSM_params clone)
        {
            PortName = clone.PortName;
            UseInternal = clone.UseInternal;
            Number = clone.Number;
            Init1 = clone.Init1;
            Init2 = clone.Init2;
            Dial = clone.Dial;
            Hangup = clone.Hangup;
            PIN = clone.PIN;
            SendNMEA = clone.SendNMEA;
            COMpar.CopyFrom(clone.COMpar);
        }
        /// <summary>
        /// Strings are compared by value with ordinal rules. COMpar is not compared, so two
        /// instances that differ only in serial settings still count as equal.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (obj == null) return false;
            // The runtime types must match exactly, so a subclass instance compared with a base
            // instance returns false.
            if (GetType() != obj.GetType()) return false;
            GPS_GSM_params pr = (GPS_GSM_params)obj;
            if (PortName != pr.PortName) return false;
            if (Number != pr.Number) return false;
            if (Init1 != pr.Init1) return false;
            if (Init2 != pr.Init2) return false;
            if (Dial != pr.Dial) return false;
            if (Hangup != pr.Hangup) return false;
            if (PIN != pr.PIN) return false;
            if (SendNMEA != pr.SendNMEA) return false;
            return UseInternal == pr.UseInternal;
        }

    }

    public class GPRS_BEARER_params
    {
        public string APN = string.Empty;
        public string UserID = string.Empty;
        public string Password = string.Empty;
        public string Pin = string.Empty;
        public bool Auto;
        public GPRS_BEARER_params() { }

        public GPRS_BEARER_params(string apn, string userid, string password, string pin, bool auto)
        {
            APN = apn;
            UserID = userid;
            Password = password;
            Auto = auto;
            Pin = pin;
        }

        /// <summary>
        /// The field initializers run first, then CopyFrom overwrites all five fields.
        /// </summary>
        public GPRS_BEARER_params(GPRS_BEARER_params clone)
        {
            CopyFrom(clone);
        }
        public void CopyFrom(GPRS_BEARER_params clone)
        {
            APN = clone.APN;
            UserID = clone.UserID;
            Password = clone.Password;
            Auto = clone.Auto;
            Pin = clone.Pin;
        }
    }

    public class BT_params
    {
        public string DeviceName = string.Empty;
        public string BondID = string.Empty;
        public BT_params() { }

        public BT_params(string devicename, string bondID)
        {
            DeviceName = devicename;
            BondID = bondID;
        }

        public BT_params(BT_params clone)
        {
            CopyFrom(clone);
        }
        /// <summary>
        /// Only the two string references are copied; since strings are immutable, sharing them
        /// between instances is harmless.
        /// </summary>
        public void CopyFrom(BT_params clone)
        {
            DeviceName = clone.DeviceName;
            BondID = clone.BondID;
        }


    }
}
