/*
 * Android checks for storage, Bluetooth and notification permissions, each gated on the device API
 * level. Every check first reads the current status through Xamarin.Essentials and, if it is not
 * granted, asks the user and reports whether the answer was a grant. On API levels where a
 * permission does not apply, the check returns true without asking. Two nested permission types
 * tell Essentials which Android manifest permissions make up Bluetooth and notification access.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;
using Permissions = Xamarin.Essentials.Permissions;

namespace Brimeto.Solvarix.Application.Droid
{
	public class PermissionHandler_Android : PermissionHandler
    {
        public override async Task<bool> CheckStorageWritePermission()
        {
            // Storage write is only checked below API 33. From API 33 on the method returns true
            // without asking.
            if ((int)Android.OS.Build.VERSION.SdkInt < 33)
            {
                var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

                if (status != PermissionStatus.Granted)
                {
                    // Essentials permission requests show a system dialog and must be started from
                    // the main thread, so the request is marshalled there.
                    var request = MainThread.InvokeOnMainThreadAsync(Permissions.RequestAsync<Permissions.StorageWrite>);

                    // Only an explicit grant counts; Denied or any other status gives false.
                    return (await request) == PermissionStatus.Granted;
                }
            }

            return true;
        }
        
        public override async Task<bool> CheckStorageReadPermission()
        {
            // Same API 33 cut-off and request path as the write check, but for read access.
            if ((int)Android.OS.Build.VERSION.SdkInt < 33)
            {
                var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
                
                if (status != PermissionStatus.Granted)
                {
                    var request = MainThread.InvokeOnMainThreadAsync(Permissions.RequestAsync<Permissions.StorageRead>);

                    return (await request) == PermissionStatus.Granted;
                }
            }

            return true;
        }
        
        public override async Task<bool> CheckBluetoothPermission()
        {
            // Bluetooth is only checked from API 31 on; older systems get true without a request.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 31)
            {
                var status = await Permissions.CheckStatusAsync<Bluetooth>();

                if (status != PermissionStatus.Granted)
                {
                    var request = MainThread.InvokeOnMainThreadAsync(Permissions.RequestAsync<Bluetooth>);

                    return (await request) == PermissionStatus.Granted;
                }
            }

            return true;
        }

        public override async Task<bool> CheckNotificationPermission()
        {
            // Notifications need a runtime permission only from API 33 (Android 13); older systems
            // report true without asking.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 33)
            {
                var status = await Permissions.CheckStatusAsync<Notification>();

                if (status != PermissionStatus.Granted)
                {
                    var request = MainThread.InvokeOnMainThreadAsync(Permissions.RequestAsync<Notification>);

                    return (await request) == PermissionStatus.Granted;
                }
            }

            return true;
        }

        public class Bluetooth : Permissions.BasePlatformPermission
        {
            /// <summary>
            /// All three entries are marked as runtime permissions, so Essentials asks for them
            /// when requesting instead of relying on the manifest alone.
            /// </summary>
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                new List<(string androidPermission, bool isRuntime)>
                {
                    (global::Android.Manifest.Permission.Bluetooth, true),
                    (global::Android.Manifest.Permission.BluetoothScan, true),
                    (global::Android.Manifest.Permission.BluetoothConnect, true)
                }.ToArray();
        }

        public class Notification : Permissions.BasePlatformPermission
        {
            /// <summary>
            /// A single runtime entry for posting notifications.
            /// </summary>
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                new List<(string androidPermission, bool isRuntime)>
                {
                    (global::Android.Manifest.Permission.PostNotifications, true)
                }.ToArray();
        }
    }
}
