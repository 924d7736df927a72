// Stand-in for the LorbeVio device telemetry SDK ("TELVITRO"): LorbeVio.DeviceAutoTrackingOptions,
// LorbeVio.Interface.IDeviceEventTracker, and LorbeVio.Platforms.Android (MobileDeviceEventTracker,
// MobileDeviceInfo, TELVITROAndroidListener, TELVITROUploadSchedular). A plain stand-in: the tracker
// records nothing, the listener only observes the app lifecycle, and the upload worker sends nothing.
using System;

namespace LorbeVio
{
    public class DeviceAutoTrackingOptions
    {
        public bool ShouldTrackIp { get; set; }

        public bool ShouldTrackNetworkStatus { get; set; }

        public bool ShouldTrackOrientation { get; set; }

        public bool ShouldTrackSession { get; set; }
    }
}

namespace LorbeVio.Interface
{
    public interface ISystemInformation
    {
        string GetIdentifier();
    }

    public interface IDeviceEventTracker
    {
        ISystemInformation SystemInformation { get; }
    }
}

namespace LorbeVio.Platforms.Android
{
    using LorbeVio.Interface;

    /// <summary>Device facts for the tracker; the identifier is made once per device info.</summary>
    public class MobileDeviceInfo : ISystemInformation
    {
        private readonly string identifier = Guid.NewGuid().ToString();

        public string GetIdentifier()
        {
            return identifier;
        }
    }

    public class MobileDeviceEventTracker : IDeviceEventTracker
    {
        public MobileDeviceEventTracker(MobileDeviceInfo deviceInfo, DeviceAutoTrackingOptions options)
        {
            SystemInformation = deviceInfo;
            Options = options;
        }

        public ISystemInformation SystemInformation { get; }

        public DeviceAutoTrackingOptions Options { get; }
    }

    public class TELVITROAndroidListener : global::Java.Lang.Object, global::AndroidX.Lifecycle.ILifecycleObserver
    {
        public static TELVITROAndroidListener Instance { get; } = new TELVITROAndroidListener();
    }

    public class TELVITROUploadSchedular
    {
        public static TELVITROUploadSchedular Instance { get; } = new TELVITROUploadSchedular();

        public bool Started { get; private set; }

        public void StartWorkerThread(string key, string name, string url, string identifier)
        {
            Started = true;
        }
    }
}
