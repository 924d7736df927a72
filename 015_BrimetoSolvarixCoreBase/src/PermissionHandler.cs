/*
 * Determines whether the app holds all the runtime permissions it needs, requesting any that are
 * missing. Camera and when-in-use location are handled here through Xamarin.Essentials, while
 * storage and Bluetooth checks come from platform subclasses; the combined check awaits each in
 * turn.
 */
using System.Threading.Tasks;
using Brimeto.Solvarix.Interfaces;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Base
{
    public abstract class PermissionHandler : IPermissionHandler
    {

        public async Task<bool> CheckForPermissions()
        {
            // Every check is awaited before the AND, so all five prompts run even after a denial;
            // notification permission is not part of the result.
            bool hasStoragewritePermission = await CheckStorageWritePermission();

            bool hasStoragereadPermission = await CheckStorageReadPermission();
            bool hasLocationPermission = await CheckLocationPermission();
            bool hasCameraPermission = await CheckCameraPermission();
            bool hasbluetoothPermission = await CheckBluetoothPermission();
            return (hasStoragewritePermission && hasStoragereadPermission && hasLocationPermission && hasCameraPermission && hasbluetoothPermission);
        }

        public async Task<bool> CheckCameraPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
            // Any status other than Granted, including Denied, triggers a request, which runs on
            // the main thread.
            if (status != PermissionStatus.Granted)
                status = await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    return await Permissions.RequestAsync<Permissions.Camera>();
                });

            return status == PermissionStatus.Granted;
        }


        public abstract Task<bool> CheckNotificationPermission();

        public abstract Task<bool> CheckBluetoothPermission();

        public abstract Task<bool> CheckStorageWritePermission();

        public abstract Task<bool> CheckStorageReadPermission();
        private async Task<bool> CheckLocationPermission()
        {
            // Uses the same check-then-request flow as the camera, for foreground-only location.
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (status != PermissionStatus.Granted)
                status = await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    return await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                });

            return status == PermissionStatus.Granted;
        }


    }
}
