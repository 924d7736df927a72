/*
 * Sets up Android device event tracking for the shared diagnostics base and, when the base accepts
 * it, starts the upload scheduler's background worker for this device.
 */
using Brimeto.Solvarix.IDiagnostics;
using LorbeVio.Platforms.Mobile;
using LorbeVio.Platforms.Android;
using LorbeVio;
using LorbeVio.Interface;
using IDeviceEventTracker = LorbeVio.Interface.IDeviceEventTracker;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class Diagnostics_Android : Brimeto.Solvarix.Diagnostics.Diagnostics
    {
        public Diagnostics_Android(ILog log, Brimeto.Solvarix.IFolderProvider.IFolderProvider folderProvider) : base(log, folderProvider)
        {
        }
        public override void SetupTELVITRO(bool? isProductionEnvironment)
        {
            // Network status, session, orientation and IP are all switched on for automatic
            // tracking.
            DeviceAutoTrackingOptions deviceAutoTrackingOptions = new DeviceAutoTrackingOptions()
            {
                ShouldTrackNetworkStatus = true,
                ShouldTrackSession = true,
                ShouldTrackOrientation = true,
                ShouldTrackIp = true
            };

            IDeviceEventTracker telviTroTracker = new MobileDeviceEventTracker(new MobileDeviceInfo(), deviceAutoTrackingOptions);

            // A false result ends setup here, so no upload worker is started.
            if (!base.ManageLogging(telviTroTracker, isProductionEnvironment))
                return;

            var telvitroParam = base.GetLogParam();

            // The worker gets the key, name and URL read from the base plus the tracker's device
            // identifier.
            TELVITROUploadSchedular.Instance.StartWorkerThread(telvitroParam.Key, telvitroParam.Name, telvitroParam.Url, telviTroTracker.SystemInformation.GetIdentifier());
        }
    }
}
