/*
 * Receives the Android bind callbacks for CompassService. On connect it keeps the binder, raises
 * ServiceConnected, marks the binder bound and starts compass updates. On disconnect it only
 * clears the bound flag.
 */
using System;
using Android.Content;
using Android.OS;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
    public class CompassServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected = delegate {};

        protected CompassServiceBinder binder;
        public CompassServiceBinder Binder
        {
            get { return binder; }
            set { binder = value; }
        }

        public CompassServiceConnection(CompassServiceBinder binder)
        {
            this.diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            // A null binder is accepted. The field is then filled by OnServiceConnected or the
            // Binder setter.
            if (binder != null)
            {
                this.binder = binder;
            }
        }

        public void OnServiceConnected(global::Android.Content.ComponentName name, global::Android.OS.IBinder service)
        {
            // The as-cast yields null for any other binder type, and the callback then does
            // nothing.
            CompassServiceBinder binder = service as CompassServiceBinder;

            if (binder != null)
            {
                this.binder = binder;

                // Subscribers run before IsBound is set and before updates start, so they still
                // see IsBound as false.
                this.ServiceConnected(this, new ServiceConnectedEventArgs() { Binder = service });

                binder.IsBound = true;

                binder.Service.StartCompassUpdates();
            }
        }

        public void OnServiceDisconnected(global::Android.Content.ComponentName name)
        {
            // The binder reference is kept here, and the sensor listeners stay registered.
            binder.IsBound = false;
        }
    }

    /// <summary>
    /// Carries the raw IBinder, which subscribers cast to CompassServiceBinder to reach the
    /// service.
    /// </summary>
    public class ServiceConnectedEventArgs : EventArgs
    {
        private IBinder binder;
        public IBinder Binder
        {
            get { return this.binder; }
            set { this.binder = value; }
        }
    }
}
