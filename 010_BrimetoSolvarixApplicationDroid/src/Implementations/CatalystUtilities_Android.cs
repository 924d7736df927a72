/*
 * Decides whether a device can run the Catalyst data-acquisition feature and reports warnings and
 * errors for the UI. It combines a licence record from the licensing service, the installed
 * version of the Catalyst service package, a hardware score built from RAM, core count, clock rate
 * and CPU feature flags, and a scan of USB devices and accessories for the antenna. The hardware
 * score is computed once and cached in two fields, so later checks reuse the same state and text.
 * USB permission requests are broadcast asynchronously, so an antenna check that triggers one
 * returns Red, and the caller must check again once permission is granted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Usb;
using Android.OS;

using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;


namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    /// <summary>
    /// The class holds no lock around the cached hardware fields, so concurrent first calls to
    /// IsHardwareCompatible may each run the full hardware probe.
    /// </summary>
    public class CatalystUtilities_Android : CatalystUtilities
    {
        /// <summary>
        /// Resolved once in the constructor and used for all logging except in
        /// CheckRequestCatalystPermissions, which resolves its own copy.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IBrimetoLicensingV2 _licensing;

        const string Tag = "CatalystUtilities";

        public const string _catalystPackageName = "com.brimeto.bluebottle";                                    // check this on other devises to see, if installed
        public const string _mobileManagerPackageName = "com.brimeto.brimetomobilemanager";                     // check this on other devises to see, if installed
        /// <summary>
        /// Minimum required service version; ServiceState reports UpgradeNeeded when the installed
        /// version compares lower than this, and it also forms the APK file name.
        /// </summary>
        public const string _catalystPackageVersion = "1.0.1947";


        /// <summary>
        /// Cached hardware result; IsHardwareCompatible recomputes only while this still holds
        /// Undefined, and _hardwareCompatibleStr carries the matching user text.
        /// </summary>
        private HardwareAlertStates _hardwareCompatible;
        private string _hardwareCompatibleStr;

        /// <summary>
        /// Both flags are written by CheckCpuCapabilities on a worker thread and read only after
        /// that thread is joined.
        /// </summary>
        private bool IsIntelCpu { get; set; }
        private bool HasPmull { get; set; }


        /// <summary>
        /// Both services are looked up at construction, so they must be registered with
        /// DependencyManager before this class is created.
        /// </summary>
        public CatalystUtilities_Android()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _licensing = DependencyManager.Get<IBrimetoLicensingV2>();
        }

        /// <summary>
        /// Returns true on the first failing check, so the order decides which check wins, and an
        /// expired licence stops both modes before any hardware probing.
        /// </summary>
        public override Boolean HasWarningsOrErrors(bool isCatalystDA2)
        {
            if (IsCatalystLicenseExpired())
                return true;

            // check if the device in principle supports  Catalyst DA2
            if (isCatalystDA2)
            {
                // In the DA2 mode any result other than Green counts, so a Yellow device that only
                // might work also raises a warning.
                var hardwareOk = IsHardwareCompatible(out _);
                if (hardwareOk != HardwareAlertStates.Green)
                    return true;

                // Uses the same licence condition as HasErrors: true when a licence record exists
                // and its state is anything but Expired.
                if (_licensing.CatalystLicenseInfo != null && _licensing.CatalystLicenseInfo.SubscriptionState != SubscriptionStates.Expired)
                    return true;
            }

            if (!isCatalystDA2)
            {
                // A service state of UpgradeNeeded or Unknown also counts, because only Installed
                // passes.
                if ((_licensing.CatalystLicenseInfo != null && _licensing.CatalystLicenseInfo.SubscriptionState != SubscriptionStates.Expired) ||
                    ServiceState != ServiceStates.Installed)
                    return true;

                // Check if Antenna is connected
                if (IsAntennaConnected(out _, out _, false) != HardwareAlertStates.Green)
                    return true;

                // Runs after the antenna check, so the cached hardware probe is only reached once
                // both the service and antenna checks have passed.
                if (IsHardwareCompatible(out _) != HardwareAlertStates.Green)
                    return true;

                return false;
            }
            return false;
        }
        /// <summary>
        /// Unlike HasWarningsOrErrors, this checks hardware and antenna only for Red, so a Yellow
        /// hardware result is not an error here.
        /// </summary>
        public override Boolean HasErrors(bool isCatalystDA2)
        {
            if (isCatalystDA2)
            {
                if (IsHardwareCompatible(out _) == HardwareAlertStates.Red)
                    return true;
                if (_licensing.CatalystLicenseInfo != null && _licensing.CatalystLicenseInfo.SubscriptionState != SubscriptionStates.Expired)
                    return true;
                return false;
            }

            // Service state comes first because it is a package scan, which is cheaper than the
            // hardware probe that follows.
            if (ServiceState != ServiceStates.Installed)
                return true;
            if (IsHardwareCompatible(out _) == HardwareAlertStates.Red)
                return true;
            // Check if Antenna is connected
            if (IsAntennaConnected(out _, out _, false) == HardwareAlertStates.Red)
                return true;
            if (_licensing.CatalystLicenseInfo != null && _licensing.CatalystLicenseInfo.SubscriptionState != SubscriptionStates.Expired)
                return true;
            return false;
        }
        /// <summary>
        /// check if catalyst is already used by another application
        /// </summary>
        public override Boolean IsCatalystAlreadyInUse()
        {
            const string serviceClassName = "com.brimeto.bluebottle.service";
            // Scans the running services and matches any whose class name begins with the service
            // prefix below.
            var manager = (ActivityManager)Android.App.Application.Context.GetSystemService(Android.App.Application.ActivityService);
            IList<ActivityManager.RunningServiceInfo> services = manager.GetRunningServices(65535);
            for(int i=0; i< services.Count; i++)
            {
                // The length guard keeps Substring from throwing on class names shorter than the
                // prefix; together the two tests act as an ordinal prefix match.
                if (services[i].Service.ClassName.Length >= serviceClassName.Length)
                {
                    if (services[i].Service.ClassName.Substring(0, serviceClassName.Length).Equals(serviceClassName))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// With no licence record this reports not expired; with one, a past UTC expiry or the
        /// DATAAQUISITIONLIC subscription type both count as expired.
        /// </summary>
        public override Boolean IsCatalystLicenseExpired()
        {
            if (_licensing.CatalystLicenseInfo != null)
            {
                if (_licensing.CatalystLicenseInfo.UTCExpiredDateTime < DateTime.UtcNow)
                    return true;
                return _licensing.CatalystLicenseInfo.SubscriptionType == SKU.DATAAQUISITIONLIC;
            }
            return false;
        }

        public string CatalystServiceFilename
        {
            get
            {
                // With the current constant this yields "CatalystService1.0.1947.apk".
                return "CatalystService" + _catalystPackageVersion + ".apk";
            }
        }


        /// <summary>
        /// Catalyst should be running and installed service
        /// </summary>
        public void FromStore(string appPackageName, Activity activity)
        {
            try
            {
                // The market scheme is handled by an installed store app; when no activity can
                // handle it, the platform throws ActivityNotFoundException and the web store page
                // is opened instead.
                activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + appPackageName)));
            }
            catch (ActivityNotFoundException)
            {
                activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName)));
            }
        }
        public void FromTestStore(string appPackageName, Activity activity)
        {
            // No fallback here, so an ActivityNotFoundException reaches the caller.
            activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/apps/testing/" + appPackageName)));
        }

        /// <summary>
        /// return 1 if current is lower than new
        ///       -1 if current is higher than new
        ///        0 if both are same
        /// </summary>
        public int VersionCompare(string currentVersion, string newVersion)
        {
            // Empty segments count as 0, so "1..2" parses as [1,0,2]; a segment that is not a
            // number such as "beta" makes Int32.Parse throw FormatException to the caller.
            var vnums1 = currentVersion.Split('.').Select(o => o.Length > 0 ? Int32.Parse(o) : 0).ToArray();
            var vnums2 = newVersion.Split('.').Select(o => o.Length > 0 ? Int32.Parse(o) : 0).ToArray();

            var length = Math.Max(vnums1.Length, vnums2.Length);

            // Handle the case where the array lengths are different
            if (vnums1.Length != vnums2.Length)
            {
                //Cat Service version numbers have no used decimal, hence the below impl. to handle their format
                //eg: For version 1.0.1847 - new System.Version( is returning decimal value of 1.74699994277954 which makes it challenging to caluclate the version diff
                Array.Resize(ref vnums1, length);
                Array.Resize(ref vnums2, length);
            }

            // Compare the arrays element-wise
            for (int i = 0; i < length; i++)
            {
                // The first differing segment decides the result; "1.2.0" against "1.10.0" gives 2
                // < 10, so it returns 1 because segments compare as numbers, not as text.
                if (vnums1[i] < vnums2[i])
                    return 1;
                if (vnums1[i] > vnums2[i])
                    return -1;
            }

            // If both arrays are equal, return 0
            return 0;
        }
        public bool CheckPackagedAssets()
        {
            return true;
        }

        public override SubscriptionStates SubscriptionState
        {
            get
            {
                // The catch also covers a null CatalystLicenseInfo, whose access throws
                // NullReferenceException, so no licence reads as Unknown.
                try
                {
                    return _licensing.CatalystLicenseInfo.SubscriptionState;
                }
                catch (Exception)
                {
                    return SubscriptionStates.Unknown;
                }
            }
        }

        public override int DaysUntilSubscriptionExpired
        {
            get
            {
                // As with SubscriptionState, a missing licence record yields -1 through the catch
                // rather than a day count.
                try
                {
                    return _licensing.CatalystLicenseInfo.DaysUntilExpired;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }

        // Get the current services state
        public override ServiceStates ServiceState
        {
            get
            {
                // Stays Unknown when the Catalyst package is not installed, which HasErrors and
                // HasWarningsOrErrors both treat as a failure.
                var _serviceState = ServiceStates.Unknown;
                foreach (var p in Android.App.Application.Context.PackageManager.GetInstalledPackages(0))
                {
                    if (_catalystPackageName == p.PackageName)             // Catalyst service
                    {
                        _diagnostics.CommonDiagnostics(Tag, string.Format("Catalyst Service version: {0} / {1}",  p.VersionName, _catalystPackageVersion));
                        // Installed "1.0.1900" against required "1.0.1947" returns 1, so
                        // UpgradeNeeded; an equal or newer installed version gives Installed.
                        if (VersionCompare(p.VersionName, _catalystPackageVersion) == 1)
                            _serviceState = ServiceStates.UpgradeNeeded;
                        else
                            _serviceState = ServiceStates.Installed;
                    }
                    else
                        continue;

                    // Reached only after the matching package is handled, because non-matching
                    // packages hit the continue above.
                    break;
                }

                return _serviceState;
            }
        }



        public override void UpdateOrInstall()
        {
            // Without a foreground activity there is nothing to start the store intent from, so
            // the call does nothing.
            if (SolvarixApplication.CurrentActivity == null)
                return;

            FromStore(_catalystPackageName, SolvarixApplication.CurrentActivity);
        }

        public bool IsHardwareCompatibilityKnown()
        {
            return _hardwareCompatible != HardwareAlertStates.Undefined;
        }
        public override HardwareAlertStates IsHardwareCompatible(out string deviceHwInfo)
        {
            // The first call runs the full probe, which reads several system files and starts two
            // threads; later calls return the cached state and text.
            if (_hardwareCompatible == HardwareAlertStates.Undefined)
                _hardwareCompatible = UpdateHardwareCompatibility(out _hardwareCompatibleStr);
            deviceHwInfo = _hardwareCompatibleStr;
            return _hardwareCompatible;
        }
        public HardwareAlertStates UpdateHardwareCompatibility(out string deviceHwInfo)
        {
            // Starts as Red so that any path not reaching Green or Yellow reports incompatible.
            HardwareAlertStates str = HardwareAlertStates.Red;
            // Not useful to check on screen resolution since some Android devices incorrectly reports this ( due to custom screen crop)

            deviceHwInfo = "";



            // API levels below 21 are rejected before any probing, and this Red result with its
            // text is then cached like any other.
            if ((int)Build.VERSION.SdkInt < 21)
            {
                deviceHwInfo = "Kitkat not supported";
                return HardwareAlertStates.Red;
            }

            // CPU specific  status textures
            long mbRAMsize = 0;
            bool modern = false;
            int cores = 1;

            // The RAM query and the CPU file parsing run on two threads while GetMaxMHz runs on
            // the calling thread, which overlaps the three probes.
            Thread thGetAvailableMemmory = new Thread(() =>
            {
                var activityManager = (ActivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ActivityService);
                var memoryInfo = new ActivityManager.MemoryInfo();
                activityManager.GetMemoryInfo(memoryInfo);
                // TotalMem is in bytes, so dividing by 1048576 gives megabytes; 3221225472 bytes
                // becomes 3072.
                mbRAMsize = memoryInfo.TotalMem / 1048576;
            });
            thGetAvailableMemmory.Priority = System.Threading.ThreadPriority.Highest;

            Thread thGetCupInfo = new Thread(() =>
            {
                modern = CheckCpuCapabilities();
                cores = GetCupCores();
            });
            thGetCupInfo.Priority = System.Threading.ThreadPriority.Highest;
            // Kick off the threads:
            thGetAvailableMemmory.Start();
            thGetCupInfo.Start();

            int megaHz = GetMaxMHz();

            // Both joins must finish before mbRAMsize, modern, cores, HasPmull or IsIntelCpu are
            // read, because the threads write them.
            thGetAvailableMemmory.Join();
            thGetCupInfo.Join();

            int mhzBonus = 0;
            // Lowers both clock thresholds by 150 MHz for slower chips with PMULL, more than four
            // cores and over 1536 MB; for example 1500 MHz, 8 cores and 3072 MB give thresholds of
            // 1250 and 1450, so a modern CPU turns Green instead of Yellow.
            if (megaHz <= 1600 && HasPmull && cores > 4 && mbRAMsize > 1536)
                mhzBonus = 150;

            // Passing this outer gate yields at least Yellow, while any failure here or an
            // IsIntelCpu result yields Red.
            if (mbRAMsize >= 1536 && cores >= 4 && megaHz > 1400 - mhzBonus && !IsIntelCpu)
            {
                // Green also needs the higher clock threshold and a modern CPU flag; failing
                // either leaves the device at Yellow.
                if (megaHz > 1600 - mhzBonus && modern)
                {
                    // OK
                    str = HardwareAlertStates.Green;
                }
                else
                {
                    // Requires SolvarixApplication.CurrentActivity to be set whenever the result is
                    // not Green. The same applies to the other resource lookups in this method.
                    deviceHwInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_device_might_support_web);

                    // The format indexes put RAM in slot 0 but print it last, after cores and MHz.
                    _diagnostics.CommonDiagnostics(Tag, String.Format("Device might do DAS:  cores={1} mhz={2} ram={0}", mbRAMsize, cores, megaHz));
                    str = HardwareAlertStates.Yellow;   // Might support
                }
            }
            else
            {
                deviceHwInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_device_Incompatible_mb_cores);

                _diagnostics.CommonDiagnostics(Tag, String.Format("Device not for DAS:  cores={1} mhz={2} ram={0} cpu={3}",
                    mbRAMsize, cores, megaHz, modern ? "New" : "old"));

                // Not running Gen2/Gen3 or Android version is too old
                str = HardwareAlertStates.Red;
            }

            // A Green result replaces any earlier text with the supported message and skips the
            // model suffix below.
            if (str == HardwareAlertStates.Green)
            {
                deviceHwInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_device_supported);
                return str;
            }

            // For Yellow and Red, the message gains the model name and a list of the metrics that
            // fall short, such as "(Model -  1450MHz lowCPU)".
            deviceHwInfo += "(" + Build.Model + " - ";

            if (cores < 4)
                deviceHwInfo += String.Format(" {0}cores", cores);
            if (megaHz <= (1600 - mhzBonus))
                deviceHwInfo += String.Format(" {0}MHz", megaHz);
            // This listing threshold is 1792 MB, above the 1536 MB used for the decision, so a
            // device with 1700 MB that passed still has its RAM listed.
            if (mbRAMsize < (1600 + 192))
                deviceHwInfo += String.Format(" {0}Mb", mbRAMsize);
            if (!modern)
                deviceHwInfo += " lowCPU";
            if (IsIntelCpu)
                deviceHwInfo += " INTEL";

            deviceHwInfo += ")";

            // Log
            _diagnostics.CommonDiagnostics(Tag, "Catalyst device: " + deviceHwInfo);

            return str;
        }

        /// <summary>
        /// Requests usb permissions
        /// Shows a permission dialog if device/android version need it
        /// </summary>
        /// <returns>true if no permission request was needed</returns>
        public override bool CheckRequestCatalystPermissions()
        {
            // This local copy shadows the field of the same name for the rest of the method.
            IDiagnostics.IDiagnostics _diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
            var tag = "CheckRequestCatalystPermissions";

            _diagnostics.CommonDiagnostics("Start: " + tag);

            // Request permissions
            const string ACTION_USB_PERMISSION = "com.brimeto.solvarix.USB_PERMISSION";

            UsbManager usbManager = (UsbManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.UsbService);
            // The grant result comes back later as a broadcast with this action; the method itself
            // never waits for the answer.
            PendingIntent PermissionIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, new Intent(ACTION_USB_PERMISSION), PendingIntentFlags.Immutable);

            _diagnostics.CommonDiagnostics(tag + ": try DeviceList");

            // get devives
            var deviceList = usbManager.DeviceList;

            _diagnostics.CommonDiagnostics(String.Format($"{tag}: devices found: {deviceList.Count()}"));

            foreach (KeyValuePair<string, UsbDevice> kvp in deviceList)
            {
                UsbDevice device = kvp.Value;
                if (device != null)
                {
                    int vid = device.VendorId;
                    int pid = device.ProductId;

                    // Only the vendor and product pair 2462 and 1538 counts here, and the first
                    // matching device decides the result; other devices are skipped.
                    if (vid == 2462 && pid == 1538)
                        if (!usbManager.HasPermission(device))
                        {
                            _diagnostics.CommonDiagnostics(tag + ": request permissions");
                            usbManager.RequestPermission(device, PermissionIntent);
                            // Returning false tells the caller that a permission dialog may now be
                            // showing and the antenna check should be repeated later.
                            return false;
                        }
                        else
                        {
                            _diagnostics.CommonDiagnostics(tag + ": already" + " has permissions");
                            return true;
                        }

                }
            }

            _diagnostics.CommonDiagnostics("Start: " + tag + ": try AccessoryList");

            // get accessories
            var accessoryList = usbManager.GetAccessoryList();
            // Reached only when no matching device was found; a null accessory list means nothing
            // needs permission.
            if (accessoryList == null)
                return true;

            _diagnostics.CommonDiagnostics(String.Format($"{tag}: accessories found: {accessoryList.Length}"));

            // The first non-null accessory decides the result whatever its manufacturer, because
            // both branches return.
            for (var i = 0; i < accessoryList.Length; i++)
            {
                UsbAccessory accessory = accessoryList[i];
                if (accessory != null)
                    if (!usbManager.HasPermission(accessory))
                    {
                        _diagnostics.CommonDiagnostics(tag + ": request permissions accessory");
                        usbManager.RequestPermission(accessory, PermissionIntent);

                        return false;
                    }
                    else
                    {
                        _diagnostics.CommonDiagnostics(tag + ": already" + " has permissions accessory");
                        return true;
                    }
            }

            return true;
        }
        /// <summary>
        /// Do quick check that device claim to be  or easily be modified to be Catalyst device 
        /// </summary>
        HardwareAlertStates IsAntennaConnectedQuickCheck()
        {
            const string tag = "IsAntennaConnectedQuickCheck";

            _diagnostics.CommonDiagnostics(tag);

            UsbManager usbManager = (UsbManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.UsbService);
            if (usbManager == null)
            {
                _diagnostics.CommonDiagnostics(tag + ": usbManager not available");
                return HardwareAlertStates.Undefined;
            }

            foreach (UsbDevice device in usbManager.DeviceList.Values)
            {
                int vid = device.VendorId;
                int pid = device.ProductId;

                // Either the vendor id 2462 or the product id 1538 alone is enough for a match
                // here.
                if (vid == 2462 || pid == 1538)
                {
                    _diagnostics.CommonDiagnostics(tag + ": antenna found via DeviceList");
                    return HardwareAlertStates.Green;
                }
            }

            var accessoryList = usbManager.GetAccessoryList();
            // Uses GetUsbAccessoryDevice as the predicate, so only an accessory whose manufacturer
            // and model both match counts.
            var accessory = accessoryList == null ? null : accessoryList.FirstOrDefault(GetUsbAccessoryDevice);
            if (accessory != null)
            {
                _diagnostics.CommonDiagnostics(tag + ": antenna found via AccessoryList");
                return HardwareAlertStates.Green;
            }

            _diagnostics.CommonDiagnostics(tag + ": antenna not found");
            return HardwareAlertStates.Undefined;
        }

        /// <summary>
        /// With checkSerial true, looks first for the USB device by vendor and product id and then
        /// falls back to accessories; the serial number and firmware found decide Red, Yellow or
        /// Green, and the two out strings carry the user text.
        /// </summary>
        public override HardwareAlertStates IsAntennaConnected(out string catalystInfo, out string modeInfo, bool checkSerial)
        {
            const string tag = "IsAntennaConnected";

            _diagnostics.CommonDiagnostics(tag);

            catalystInfo = "";
            modeInfo = "";

            // The quick path leaves both out strings empty.
            if (!checkSerial)
                return IsAntennaConnectedQuickCheck();

            HardwareAlertStates state = HardwareAlertStates.Undefined;

            bool gen3found = false;
            // Becomes true only when the antenna is found as a USB accessory rather than as a USB
            // device.
            bool hostOnly = false;  // No DA ant
            string hardwareRevision = string.Empty;
            string firmwareVersion = string.Empty;
            long sn = -1;
            string serialNumber = string.Empty;

            string protocol = string.Empty;

            UsbManager usbManager = null;
            try
            {
                _diagnostics.CommonDiagnostics("IsAntennaConnected: get service");
                usbManager = (UsbManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.UsbService);
                if (usbManager == null)
                    return state;

                var deviceList = usbManager.DeviceList;
                if (deviceList == null)
                    return state;

                foreach (KeyValuePair<string, UsbDevice> kvp in deviceList)
                {
                    UsbDevice device = kvp.Value;
                    if (device != null)
                    {
                        int vid = device.VendorId;
                        int pid = device.ProductId;

                        _diagnostics.CommonDiagnostics(String.Format("Trace device list: {0}:{1}", vid, pid));

                        if (vid == 2462 && pid == 1538)
                        {
                            _diagnostics.CommonDiagnostics(string.Format("Catalyst antenna identified: {0}:{1}", vid, pid));
                            // Without permission the serial cannot be read, so the request is
                            // started and Red is returned at once; the caller must check again
                            // after the grant broadcast.
                            if (!usbManager.HasPermission(device))
                            {
                                CheckRequestCatalystPermissions();
                                return HardwareAlertStates.Red;
                            }

                            // A failure here leaves serialNumber and protocol as empty strings, so
                            // the split below has one part and firmware parsing is skipped.
                            try
                            {
                                _diagnostics.CommonDiagnostics("Check Catalyst serialNumber");
                                serialNumber = device.SerialNumber;
                                protocol = device.ProductName;
                            }
                            catch (Exception e1)
                            {
                                _diagnostics.CommonDiagnostics(e1, "");
                            }
                            // Set before the serial and name are checked, so a device with an
                            // unreadable serial or name still counts as found.
                            gen3found = true;
                            hostOnly = false;
                            // TryParse writes 0 into sn when the serial is empty or not numeric,
                            // so sn leaves this line as 0 rather than -1.
                            long.TryParse(serialNumber, out sn);

                            // The product name must split on '-' into exactly two parts; for
                            // "name-a1.2.3" the second part "a1.2.3" goes to FormatVersion, while
                            // any other count moves on to the next device.
                            var s = protocol.Split('-');
                            _diagnostics.CommonDiagnostics("CatalystUtilities", "Has Antenna, Name: " + protocol);
                            if (s.Length != 2)
                                continue;

                            firmwareVersion = FormatVersion(s[1], out hardwareRevision);

                            _diagnostics.CommonDiagnostics("CatalystUtilities", "Antenna FW Version: " + firmwareVersion + " / " + hardwareRevision);
                        }
                    }
                }
            }
            catch (Exception e3)
            {
                _diagnostics.CommonDiagnostics(e3, "");
            }

            // The accessory list is only checked when no matching USB device was found.
            if (!gen3found)
            {
                if (usbManager != null)
                {
                    _diagnostics.CommonDiagnostics("Check accessory");

                    // Check for USB Host
                    var accessoryList = usbManager.GetAccessoryList(); // Android.Hardware.Usb.UsbAccessory
                    if (accessoryList != null)
                        foreach (var device in accessoryList)
                        {
                            if (device == null)
                                continue;

                            // Any accessory lacking permission stops the scan with Red after a
                            // request, even before its manufacturer is checked.
                            if (!usbManager.HasPermission(device))
                            {
                                CheckRequestCatalystPermissions();
                                return HardwareAlertStates.Red;
                            }

                            try
                            {
                                _diagnostics.CommonDiagnostics("CatalystUtilities", string.Format("USB host device: {0}; {1}; {2}; {3} :  {4} / {5}", device.Model, device.JniIdentityHashCode, device.Manufacturer, device.Class, device.Description, device.Serial));

                                // Only this manufacturer and model pair counts, the same pair that
                                // GetUsbAccessoryDevice tests for.
                                if (device.Manufacturer == "Brimeto Navigation")
                                {
                                    if (device.Model == "Catalyst DA1")
                                    {
                                        gen3found = true;

                                        // Marks the antenna as found through an accessory, which
                                        // later skips the USB host test and adds " Host" to the
                                        // info text.
                                        hostOnly = true;
                                        long.TryParse(device.Serial, out sn);
                                        firmwareVersion = FormatVersion(device.Version, out hardwareRevision);
                                        _diagnostics.CommonDiagnostics("CatalystUtilities", "Antenna FW Version: " + firmwareVersion + ";");
                                    }
                                }
                            }
                            catch (Exception e1)
                            {
                                _diagnostics.CommonDiagnostics(e1, "");
                            }
                        }

                }
            }

            // Red when nothing was found; the next-action hint is added only when the device has
            // no USB host feature and its hardware is not Red.
            if (!gen3found)
            {
                catalystInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_not_found);
                if (!IsUsbHost() && IsHardwareCompatible(out _) != HardwareAlertStates.Red)
                {
                    modeInfo = ". " + SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_not_found_next_action);
                }
                return HardwareAlertStates.Red;
            }

            // The check is for the initial -1 value; a serial that failed to parse holds 0 instead
            // and takes the serial range check below.
            if (sn == -1)
            {
                catalystInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_unknown);
                _diagnostics.CommonDiagnostics("CatalystUtilities", $"Catalyst cannot read SN, Hardware serial : {sn};");
                if (!hostOnly)
                    if (!IsUsbHost())
                    {
                        modeInfo = ". " + SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_not_found_next_action);
                        return HardwareAlertStates.Red;
                    }
                return HardwareAlertStates.Green;
            }

            // Serials above 5700000000 go on to the firmware and host checks; any other value,
            // including 0 from a failed parse, returns Yellow with the host-only hint and the
            // serial shown.
            if (sn - 5700000000 > 0)
            {
                catalystInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_unknown);
            }
            else
            {
                catalystInfo = SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_unknown);
                modeInfo = ". " + SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_host_only) + string.Format(" (SN: {0})", sn);
                _diagnostics.CommonDiagnostics("CatalystUtilities", $"Hardware serial : {sn};");
                return HardwareAlertStates.Yellow;
            }

            if (!string.IsNullOrEmpty(firmwareVersion))
                catalystInfo = catalystInfo + " (fw: " + firmwareVersion + ")";
            if (hostOnly)
                catalystInfo = catalystInfo + " Host";

            // A device-path antenna still needs the USB host feature to reach Green; an accessory
            // antenna is Green here without it.
            if (!hostOnly && !IsUsbHost())
            {
                modeInfo = ". " + SolvarixApplication.CurrentActivity.GetString(Resource.String.catalyst_antenna_not_found_next_action);
                state = HardwareAlertStates.Red;
            }
            else
                state = HardwareAlertStates.Green;

            return state;
        }
        /// <summary>
        /// The first character becomes the upper-cased revision and the rest splits on backslash or
        /// dot; "b01.02.30" yields revision "B" and version "1.2.30." with a trailing dot.
        /// </summary>
        string FormatVersion(string s, out string revision)
        {
            string version = "";

            revision = s[0].ToString().ToUpper();
            var n = s.Substring(1, s.Length - 1).Split(new char[] { '\\', '.' });

            // Any other segment count returns an empty version; an empty input throws at s[0], and
            // a part that is not a number throws in int.Parse, both caught by the callers.
            if (n.Length == 3)
                version = int.Parse(n[0]).ToString() + "." + int.Parse(n[1]).ToString() + "." + int.Parse(n[2]).ToString() + ".";

            _diagnostics.CommonDiagnostics("CatalystUtilities", "Catalyst DA1 attached (rev" + revision + " v" + version + ")");
            return version;
        }

        bool IsUsbHost()
        {
            // Reports the platform USB host feature flag, which the antenna checks use to decide
            // whether the next-action hint applies.
            return Android.App.Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureUsbHost);
        }


        /// <summary>
        /// check the number of cores of the processor
        /// </summary>
        private int GetCupCores()
        {

            // kernel_max holds the highest CPU index, so "7" gives 8 cores; a value of 0, an empty
            // file or a read failure leaves the default of 1.
            int cores = 1;
            try
            {
                using (var fileStream = new FileStream("/sys/devices/system/cpu/kernel_max", FileMode.Open, FileAccess.Read))
                using (var streamReader = new StreamReader((Stream)fileStream, Encoding.UTF8))
                {
                    var maxCpus = streamReader.ReadToEnd();
                    if (!string.IsNullOrEmpty(maxCpus))
                    {
                        // Int32.Parse tolerates the trailing newline in the file, because it
                        // allows trailing white space.
                        var max = Int32.Parse(maxCpus);
                        if (max > 0)
                            cores = max + 1;
                    }
                }
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception, "CatalystUtilitiesGetCpuCores");

            }
            return cores;
        }

        /// <summary>
        /// check the maximum clock rate of the processor
        /// </summary>
        private int GetMaxMHz()
        {
            // Reads each core's maximum frequency and keeps the highest; despite its name, maxMhz
            // holds the index of that fastest core, which the fallback below uses.
            int numberOfCpu = Java.Lang.Runtime.GetRuntime().AvailableProcessors();
            int speed = 0;
            int maxMhz = 0;
            for (int i = 0; i < numberOfCpu; i++)
            {
                try
                {
                    string filename = string.Format("/sys/devices/system/cpu/cpu{0}/cpufreq/cpuinfo_max_freq", i);
                    if (File.Exists(filename))
                    {
                        using (var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                        using (var streamReader = new StreamReader((Stream)fileStream, Encoding.UTF8))
                        {
                            string maxCpu = streamReader.ReadToEnd();
                            if (!string.IsNullOrEmpty(maxCpu))
                            {
                                // max speed in Khz
                                long kHz = long.Parse(maxCpu);
                                if (kHz > 1000) // Nbr bogus value
                                {
                                    // Dividing by 1024 rather than 1000 gives 2000000 kHz as 1953
                                    // MHz, and the thresholds in UpdateHardwareCompatibility are
                                    // compared against these values.
                                    int Mhz = (int)(kHz / 1024);
                                    if (Mhz > speed)
                                    {
                                        speed = Mhz;
                                        maxMhz = i;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    _diagnostics.CommonDiagnostics(exception, "CatalystUtilitiesGetMaxMHz file cpu" + i);
                }
            }

            // At or below 1500 MHz, the frequency table of the fastest core is scanned as well,
            // and any higher step it lists replaces the result.
            if (speed <= 1500)
            {
                try
                {
                    // Fallback if prev fail // Samsung A10 shows 1000 mhz ???    Pixel shows 2000 mhz
                    string filename = string.Format("/sys/devices/system/cpu/cpu{0}/cpufreq/stats/time_in_state", maxMhz);
                    // When no core reported a frequency, maxMhz is still 0, so the table of core 0
                    // is read.
                    if (!File.Exists(filename))
                        return speed;

                    FileStream fileStream;
                    try
                    {
                        fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    }
                    catch (Exception exception)
                    {
                        _diagnostics.CommonDiagnostics(exception, "GetMaxMHz file cpu" + maxMhz);
                        // When the per-core table cannot be opened, the combined table for all
                        // CPUs is tried instead.
                        filename = "/sys/devices/system/cpu/cpufreq/all_time_in_state";
                        if (!File.Exists(filename))
                            return speed;
                        fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    }
                    using (var streamReader = new StreamReader((Stream)fileStream, Encoding.UTF8))
                    {
                        string line;
                        while (null != (line = streamReader.ReadLine()))
                        {
                            line = line.Replace("\t", " ");
                            if (!string.IsNullOrEmpty(line))
                            {                                   // include some sanity check
                                // Requires a digit first and at least seven characters before the
                                // first space, so header lines and short values are skipped.
                                if (line.Length > 8 && line.IndexOf(" ") > 6 && char.IsDigit(line[0]))
                                {
                                    // Eg;  1200000 44078 
                                    long kHz = long.Parse(line.Substring(0, line.IndexOf(" ")));
                                    if (kHz > 1000)
                                    {
                                        int Mhz = (int)(kHz / 1024);
                                        if (Mhz > speed)
                                            speed = Mhz;
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Exception exception)
                {
                    _diagnostics.CommonDiagnostics(exception, "GetMaxMHz");
                }
            }

            // A result of 0 also fails the clock checks in UpdateHardwareCompatibility, so the
            // device there gets no better than Red.
            if (speed <= 0)
                _diagnostics.CommonDiagnostics("CatalystUtilities", "GetMaxMHz: No Speed");
            return speed;
        }


        /// <summary>
        /// check the capabilities of the processor
        /// </summary>
        private bool CheckCpuCapabilities()
        {
            // Runs on a worker thread; besides returning the modern flag it resets and then sets
            // HasPmull and IsIntelCpu as side effects.
            bool modern = false;  // we assume that device is old
            HasPmull = false;
            IsIntelCpu = false;

            try
            {
                using (var fileStream = new FileStream("/proc/cpuinfo", FileMode.Open, FileAccess.Read))
                using (var streamReader = new StreamReader((Stream)fileStream, Encoding.UTF8))
                {
                    var info = streamReader.ReadToEnd();
                    if (!string.IsNullOrEmpty(info))
                    {
                        // Matching on lower-cased text with a leading space finds whole entries in
                        // the features list; IndexOf must be above 0, so a match at the very start
                        // would not count.
                        info = info.ToLower();

                        modern = info.IndexOf(" idiva") > 0;                    // Modern Cpu has divider i.e. faster cpu
                        // Either the idiva or the asimd feature is enough to mark the CPU as
                        // modern.
                        modern |= info.IndexOf(" asimd") > 0;
                        IsIntelCpu = info.IndexOf("genuineintel") > 0;      // i7, not supported during development

                        HasPmull = info.IndexOf(" pmull") > 0;
                    }

                }
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception, "CatalystUtilitiesIsModernCpu");

            }
            return modern;
        }
        /// <summary>
        /// Predicate for FirstOrDefault in the quick antenna check; a null accessory never matches.
        /// </summary>
        static internal bool GetUsbAccessoryDevice(Android.Hardware.Usb.UsbAccessory t)
        {
            return t != null && t.Manufacturer == "Brimeto Navigation" && t.Model == "Catalyst DA1";
        }
    }
}
