/*
 * Configures the shared precision-SDK receiver driver for one receiver model. The constructor
 * renames the device, and the overrides return a fixed model type, configuration prefix, SSI
 * driver library name and a set of capability flags. GPRS support depends on the test-function
 * configuration. Bubble and magnetometer support are reported as true until the driver is running,
 * and after that they follow the detected hardware support. The finalizer takes the dispose path
 * with false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;


namespace Brimeto.Solvarix.Core.Driver
{
    public class GPSBrimetoR10SSI : GPS_Dev_BrimetoPrecisionSDKParent
    {
        #region init
        public GPSBrimetoR10SSI(ISolvarix iface, StakeoutModel stakeout, Brimeto.Solvarix.Core.Model.TypesAndEnums.ApplicationManager application)
            : base(iface, stakeout, application)
        {
            // Set after the base constructor returns, so this name replaces any name the base
            // constructor assigned.
            deviceInfo.DeviceName = "R10";
        }

        ~GPSBrimetoR10SSI()
        {
            // Passing false follows the dispose pattern: from the finalizer thread only unmanaged
            // state is released.
            Dispose(false);
        }

        #endregion

        #region client abstract and virtual functions
        public override Brimeto.Solvarix.Storage.Core.Types.GpsModel GPS_model()
        {
            return Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_Model_DataTypes_AllTypes_Brimeto_R10_Internal;
        }
        #endregion

        #region  platform overrides

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoR10";
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                // With no test-function configuration loaded, GPRS counts as supported; otherwise
                // the internal-modem setting of that configuration decides.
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
                // True whenever the driver is not running; while running, true only if
                // tiltSupported is set.
                return !Running || tiltSupported;
            }
        }

        public override bool supportsMagnetometer
        {
            get
            {
                // Same rule as the bubble flag, using magnetometerSupported: true while stopped,
                // hardware-dependent while running.
                return !Running || magnetometerSupported;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                // Name of the SSI driver library the base class loads for this receiver.
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
        #endregion
    }   
}
