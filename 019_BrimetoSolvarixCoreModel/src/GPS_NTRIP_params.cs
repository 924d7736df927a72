/*
 * Holds the settings for connecting to an NTRIP caster: host address and port, mount point, stream
 * format, login credentials, caster and unit identifiers, and three flags. An instance can be
 * built empty, from explicit values, or as a field-by-field copy of another instance, and IsEqual
 * compares two instances across all of these values.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class GPS_NTRIP_params
    {
        public GPS_NTRIP_params()
        {

        }
        /// <summary>
        /// Copies each setting from clone; passing null throws a NullReferenceException at the
        /// first access.
        /// </summary>
        public GPS_NTRIP_params(GPS_NTRIP_params clone)
        {
            // Writes into the CasterHost already created by the Host field initializer, which runs
            // before this body, instead of taking over clone's Host reference.
            this.Host.Address = clone.Host.Address;
            this.Host.Port = clone.Host.Port;
            this.MountPoint = clone.MountPoint;
            this.UID1 = clone.UID1;
            this.UID2 = clone.UID2;
            this.UserID = clone.UserID;
            this.Password = clone.Password;
            this.SendNMEA = clone.SendNMEA;
            this.Format = clone.Format;
            this.CasterID = clone.CasterID;
            this.UseInternal = clone.UseInternal;
            this.UseRTCMOnlineTransformation = clone.UseRTCMOnlineTransformation;
        }
        /// <summary>
        /// Stores each argument unchanged; the port stays a string and nothing is parsed or checked
        /// here.
        /// </summary>
        public GPS_NTRIP_params(string address, string port, string mountpoint, string format, string userID, string password, string casterID, string uid1, string uid2, bool sendNMEA, bool useInternal, bool useRTCMOnlineTransformation)
        {
            this.Host.Address = address;
            this.Host.Port = port;
            this.MountPoint = mountpoint;
            this.UID1 = uid1;
            this.UID2 = uid2;
            this.UserID = userID;
            this.Password = password;
            this.SendNMEA = sendNMEA;
            this.Format = format;
            this.UseInternal = useInternal;
            this.CasterID = casterID;
            this.UseRTCMOnlineTransformation = useRTCMOnlineTransformation;
        }
        public CasterHost Host = new CasterHost(string.Empty, string.Empty);
        public string MountPoint = string.Empty;
        public string Format = string.Empty;
        public string UserID = string.Empty;
        public string Password = string.Empty;
        public string CasterID = string.Empty;
        public string UID1 = string.Empty;
        public string UID2 = string.Empty;
        /// <summary>
        /// NMEA sending is on by default, while UseInternal and UseRTCMOnlineTransformation start
        /// false.
        /// </summary>
        public bool SendNMEA = true;
        public bool UseInternal;
        public bool UseRTCMOnlineTransformation;

        /// <summary>
        /// Returns true only when obj is non-null, has exactly this runtime type, and matches on
        /// every value; it stops at the first difference. Strings compare by content, so separately
        /// built copies with the same text match.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (obj == null) return false;
            // An exact type check, so a derived-class instance never equals a base instance even
            // when every value matches.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            GPS_NTRIP_params compare = (GPS_NTRIP_params)obj;

            // The host is compared by its Address and Port values, not by reference.
            if (this.Host.Address != compare.Host.Address)
                return false;
            if (this.Host.Port != compare.Host.Port)
                return false;
            if (this.MountPoint != compare.MountPoint)
                return false;
            if (this.Format != compare.Format)
                return false;
            if (this.UserID != compare.UserID)
                return false;
            if (this.Password != compare.Password)
                return false;
            if (this.CasterID != compare.CasterID)
                return false;
            if (this.UID1 != compare.UID1)
                return false;
            if (this.UID2 != compare.UID2)
                return false;
            if (this.SendNMEA != compare.SendNMEA)
                return false;
            if (this.UseInternal != compare.UseInternal)
                return false;
            if (this.UseRTCMOnlineTransformation != compare.UseRTCMOnlineTransformation)
                return false;

            return true;
        }
    }
}
