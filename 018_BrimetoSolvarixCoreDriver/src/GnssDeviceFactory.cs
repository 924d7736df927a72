/*
 * Chooses a GNSS unit from the manufacturer and receiver model, and gives receiver units their
 * connection settings before returning them. A manufacturer of none returns before the shared
 * model singletons are read. The local device, Subeo and Emulator share the mobile-device unit and
 * return early, so they never get the connection settings. Every other model becomes a
 * GPS_DeviceParent subclass built with the same three arguments, so a new model needs only a new
 * case that builds its class.
 */
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Creates the GNSS unit of the driver part for the receiver chosen in the settings. The local
    /// device (the phone's own location) gets the mobile-device unit; a receiver model with its own
    /// driver class gets that class; any other receiver is driven through the precision SDK parent,
    /// which talks to the receiver over the given connection. No manufacturer gives no unit.
    /// </summary>
    public class GnssDeviceFactory : IGnssDeviceFactory
    {
        /// <summary>
        /// The checks run in a fixed order: none first, then the mobile-device test, then the model
        /// switch. The mobile test is an OR, so the model Subeo or Emulator picks the mobile unit
        /// whatever the manufacturer. For example, a manufacturer other than android with model
        /// Emulator still gets GPS_Dev_MobileDevice.
        /// </summary>
        public IGNSSUnit GetGnssUnit(ISolvarix solvarix, gpsmanufacturer gnssManufacturer, GpsModel gnssModel, BrimetoPrecisionSDKparams brimetoPrecisionSdKparams)
        {
            if (gnssManufacturer == gpsmanufacturer.none)
            {
                return null;
            }

            // The stakeout model and application manager come from the Model.Instance singleton.
            // They are read once and passed to every constructor below.
            StakeoutModel stakeout = Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel;
            ApplicationManager application = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager;

            if (gnssManufacturer == gpsmanufacturer.android || gnssModel == GpsModel.Subeo || gnssModel == GpsModel.Emulator)
            {
                return new GPS_Dev_MobileDevice(solvarix, stakeout, application);
            }

            // Typed as GPS_DeviceParent rather than IGNSSUnit so that ForceConnection can be
            // called on it after the switch.
            GPS_DeviceParent unit;
            switch (gnssModel)
            {
                case GpsModel.GPS_Model_DataTypes_AllTypes_Brimeto_R10_Internal:
                    unit = new GPSBrimetoR10SSI(solvarix, stakeout, application);
                    break;
                case GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries:
                    unit = new GPSBrimetoRxxSSI(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Minimal:
                    unit = new GPSBrimetoR12SSI(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Minimal_i:
                    unit = new GPSBrimetoR12iSSI(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_SPS986:
                    unit = new GPSBrimetoSPS(solvarix, stakeout, application);
                    break;
                case GpsModel.GPS_BrimetoGeoXR:
                    unit = new GPSBrimetoGeoXR(solvarix, stakeout, application);
                    break;
                case GpsModel.GPSBrimetoR1:
                    unit = new GPSBrimetoR1(solvarix, stakeout, application);
                    break;
                case GpsModel.GPSBrimetoR2:
                    unit = new GPSBrimetoR2(solvarix, stakeout, application);
                    break;
                case GpsModel.GPSBrimetoR580:
                    unit = new GPSBrimetoR580(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Empower_Marine:
                    unit = new GPSBrimetoEM100(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Spectra_SP80:
                    unit = new GPSBrimetoSPxxSSI(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_BlueBottle:
                    unit = new GPSBrimetoBlueBottle(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Catalyst_DA2:
                    unit = new GPSBrimetoCatalystDA2(solvarix, stakeout, application);
                    break;
                case GpsModel.GPS_BrimetoLT300:
                    unit = new GPSBrimetoTDC150(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Spectra_SP20:
                    unit = new GPSSpectraSP20SSI(solvarix, stakeout, application);
                    break;
                case GpsModel.GPS_TERRA650:
                    unit = new GPSBrimetoTDC650(solvarix, stakeout, application);
                    break;
                case GpsModel.GNSS_SSI_Spectra_SP30:
                    unit = new GPSSpectraSP30SSI(solvarix, stakeout, application);
                    break;
                // Any model without its own case falls through to the precision SDK parent, so
                // unit is always assigned when the switch ends.
                default:
                    unit = new GPS_Dev_BrimetoPrecisionSDKParent(solvarix, stakeout, application);
                    break;
            }

            // The unit connects over the connection chosen for the receiver.
            if (brimetoPrecisionSdKparams != null)
            {
                // Null parameters skip this step, and the unit is returned without a forced
                // connection.
                unit.ForceConnection(brimetoPrecisionSdKparams);
            }

            return unit;
        }
    }
}
