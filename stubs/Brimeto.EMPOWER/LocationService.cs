// Stand-in for the Brimeto EMPOWER Android location service bridge (Brimeto.EMPOWER), namespace
// Brimeto.EMPOWER.Common.Droid. A plain stand-in: the service delivers no locations and its events never fire by
// themselves. Members whose signatures carry Android types are left out (the location events with their
// Android.Locations argument types, the Android IServiceConnection and Binder bases of the connection and binder).
using System;

namespace Brimeto.EMPOWER.Common.Droid
{
    /// <summary>The location service the EMPOWER module runs on the device.</summary>
    public class LocationService
    {
        /// <summary>Stops the location updates; the stand-in service never sends any.</summary>
        public void StopLocationUpdates()
        {
        }
    }

    /// <summary>What a bound location service hands back to the client.</summary>
    public class LocationServiceBinder
    {
        public LocationServiceBinder(LocationService service)
        {
            Service = service;
        }

        public LocationService Service { get; private set; }
    }

    /// <summary>The client side of the binding to the location service; Binder stays null until the service is bound.</summary>
    public class LocationServiceConnection
    {
        public LocationServiceBinder Binder { get; private set; }

        public void OnServiceConnected(LocationServiceBinder binder)
        {
            Binder = binder;
        }

        public void OnServiceDisconnected()
        {
            Binder = null;
        }
    }
}
