/*
 * Configures the shared precision-SDK receiver driver for a receiver family. It sets the device
 * name and returns a fixed model type, configuration prefix and SSI driver library name. It also
 * reports capability flags. Unlike the R10 driver class in this program, bubble support is
 * reported only while the driver is running, and magnetometer support is not overridden, so the
 * base class decides it.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


namespace Brimeto.Solvarix.Core.Driver
{
    public class GPSBrimetoRxxSSI : GPS_Dev_BrimetoPrecisionSDKParent
    {
        #region init
        public GPSBrimetoRxxSSI(ISolvarix iface, StakeoutModel stakeout, Brimeto.Solvarix.Core.Model.TypesAndEnums.ApplicationManager application)
            : base(iface, stakeout, application)
        {
            // Set after the base constructor returns, so this name replaces any name the base
            // constructor assigned.
            deviceInfo.DeviceName = "R-Series";
        }

        ~GPSBrimetoRxxSSI()
        {
            // The finalizer passes false, so managed objects are not disposed from the finalizer
            // thread.
            Dispose(false);
        }

        #endregion

        #region client abstract and virtual functions
        public override Brimeto.Solvarix.Storage.Core.Types.GpsModel GPS_model()
        {
            return Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries;
        }
        #endregion

        #region  platform overrides

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoRxx";
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                // Treated as supported when there is no test-function configuration; otherwise the
                // internal-modem setting decides.
                return (base.SolvarixGNSSTestFunctionConfig == null) || base.SolvarixGNSSTestFunctionConfig.useGNSSInternalModem;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return true;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        public override bool supportsBubble
        {
            get
            {
                // False while stopped, even on tilt-capable hardware; true only once running and
                // tiltSupported is set.
                return Running && tiltSupported;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                // This is the same library name the R10 driver class returns, so both classes load
                // one SSI driver.
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
        #endregion
    }

    
}
