using System;
using Android.Locations;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
    /// <summary>
    /// Carries exactly one of the two status kinds; the field for the other API stays null, so read
    /// IsNewAPI before choosing which property to use.
    /// </summary>
    public class GNSSStatusEventArgs : EventArgs
    {
        //
        // Summary:
        //     To support GPS Status for api's 23 & lower
        GpsStatus gpsStatus;
        //
        // Summary:
        //     To support GPS Status for api's 24 & higher
        GnssStatus gnssStatus;
        //
        // Summary:
        //     This variable determines if api's 23 & lower or api's 24 & higher will be used.
        bool isNewAPI;
        public GNSSStatusEventArgs(GpsStatus gpsStatus)
        {
            this.gpsStatus = gpsStatus;
            // Marks the event as the pre-24 form, so GnssStatus is null for it.
            this.isNewAPI = false;
        }

        public GpsStatus GpsStatus
        {
            get
            {
                return gpsStatus;
            }
        }

        public GNSSStatusEventArgs(GnssStatus gnssStatus)
        {
            this.gnssStatus = gnssStatus;
            // Marks the event as the 24-and-up form, so GpsStatus is null for it.
            this.isNewAPI = true;
        }
        public GnssStatus GnssStatus
        {
            get
            {
                return gnssStatus;
            }
        }

        /// <summary>
        /// Setting this by hand does not fill the other status field; flipping it can point callers
        /// at a null property.
        /// </summary>
        public bool IsNewAPI { get { return isNewAPI; } set { isNewAPI = value; } }
    }
}
