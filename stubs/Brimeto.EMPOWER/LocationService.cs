// Stand-in for the Brimeto EMPOWER Android location service bridge (Brimeto.EMPOWER), namespace
// Brimeto.EMPOWER.Common.Droid. A plain stand-in: the service delivers no locations and its events never fire by
// themselves. The location events carry the Android.Locations argument types and the connection and binder have
// their Android IServiceConnection and Binder bases (from the Mono.Android stand-in).
using System;

namespace Brimeto.EMPOWER.Common.Droid
{
    /// <summary>The location service the EMPOWER module runs on the device.</summary>
    public class LocationService
    {
        public event EventHandler<global::Android.Locations.LocationChangedEventArgs> LocationChanged;
        public event EventHandler<global::Android.Locations.ProviderDisabledEventArgs> ProviderDisabled;
        public event EventHandler<global::Android.Locations.ProviderEnabledEventArgs> ProviderEnabled;
        public event EventHandler<global::Android.Locations.StatusChangedEventArgs> StatusChanged;
        public event EventHandler<global::Brimeto.Solvarix.Core.Driver.Droid.GNSSStatusEventArgs> GNSSStatusChanged;

        /// <summary>Stops the location updates; the stand-in service never sends any.</summary>
        public void StopLocationUpdates()
        {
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
        public LocationServiceBinder Binder { get; private set; }

        public void OnServiceConnected(global::Android.Content.ComponentName name, global::Android.OS.IBinder service)
        {
            Binder = service as LocationServiceBinder;
        }

        public void OnServiceDisconnected(global::Android.Content.ComponentName name)
        {
            Binder = null;
        }
    }
}
