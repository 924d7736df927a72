// Stand-in for the Brimeto EMPOWER Android location service bridge (Brimeto.EMPOWER), namespace
// Brimeto.EMPOWER.Common.Droid: a bound Android service that, once bound, listens to the phone's GPS provider and
// GNSS status (the Android.Locations stand-in, fed by the host) and raises each fix, provider change and satellite
// status as its events until StopLocationUpdates. The connection raises ServiceConnected when the binder arrives.
using System;
using Android.Locations;

namespace Brimeto.EMPOWER.Common.Droid
{
    /// <summary>The location service the EMPOWER module runs on the device.</summary>
    [global::Android.App.Service]
    public class LocationService : global::Android.App.Service, ILocationListener
    {
        LocationManager manager;
        StatusCallback statusCallback;

        public event EventHandler<LocationChangedEventArgs> LocationChanged;
        public event EventHandler<ProviderDisabledEventArgs> ProviderDisabled;
        public event EventHandler<ProviderEnabledEventArgs> ProviderEnabled;
        public event EventHandler<StatusChangedEventArgs> StatusChanged;
        public event EventHandler<global::Brimeto.Solvarix.Core.Driver.Droid.GNSSStatusEventArgs> GNSSStatusChanged;

        public override global::Android.OS.IBinder OnBind(global::Android.Content.Intent intent)
        {
            StopLocationUpdates();
            manager = (LocationManager)GetSystemService(global::Android.Content.Context.LocationService);
            manager.RequestLocationUpdates(LocationManager.GpsProvider, 1000, 0, this);
            manager.RegisterGnssStatusCallback(statusCallback = new StatusCallback(this));
            return new LocationServiceBinder(this);
        }

        /// <summary>Stops the location and satellite status updates.</summary>
        public void StopLocationUpdates()
        {
            manager?.RemoveUpdates(this);
            manager?.UnregisterGnssStatusCallback(statusCallback);
        }

        public override void OnDestroy() => StopLocationUpdates();

        public void OnLocationChanged(Location location) => LocationChanged?.Invoke(this, new LocationChangedEventArgs(location));
        public void OnProviderDisabled(string provider) => ProviderDisabled?.Invoke(this, new ProviderDisabledEventArgs(provider));
        public void OnProviderEnabled(string provider) => ProviderEnabled?.Invoke(this, new ProviderEnabledEventArgs(provider));
        public void OnStatusChanged(string provider, Availability status, global::Android.OS.Bundle extras) => StatusChanged?.Invoke(this, new StatusChangedEventArgs(provider, status, extras));

        sealed class StatusCallback : GnssStatus.Callback
        {
            readonly LocationService service;
            public StatusCallback(LocationService service) { this.service = service; }
            public override void OnSatelliteStatusChanged(GnssStatus status) => service.GNSSStatusChanged?.Invoke(service, new global::Brimeto.Solvarix.Core.Driver.Droid.GNSSStatusEventArgs(status));
        }
    }

    /// <summary>What a bound location service hands back to the client.</summary>
    public class LocationServiceBinder : global::Android.OS.Binder
    {
        public LocationServiceBinder(LocationService service)
        {
            Service = service;
        }

        public LocationService Service { get; private set; }
    }

    /// <summary>The client side of the binding to the location service; Binder stays null until the service is bound.</summary>
    public class LocationServiceConnection : global::Java.Lang.Object, global::Android.Content.IServiceConnection
    {
        /// <summary>Raised when the service is bound and Binder is set.</summary>
        public event EventHandler ServiceConnected;

        public LocationServiceBinder Binder { get; private set; }

        public void OnServiceConnected(global::Android.Content.ComponentName name, global::Android.OS.IBinder service)
        {
            Binder = service as LocationServiceBinder;
            ServiceConnected?.Invoke(this, EventArgs.Empty);
        }

        public void OnServiceDisconnected(global::Android.Content.ComponentName name)
        {
            Binder = null;
        }
    }
}
