/*
 * Serves as a base class for display clients that receive GPS status from a GPS_DeviceParent and
 * show it in a UI. The constructor that takes a unit registers the client with it through
 * AddDisplayClient, and Decouple or Dispose removes it again through RemoveDisplayClient. Each
 * public Show method, and ActOnConfigChange, queues the matching protected show_ or act_on_config
 * hook on the main thread with Xamarin.Essentials and returns at once. The hooks are empty here,
 * so a subclass overrides the hooks it needs, and MyID and Usage if it needs them, to draw or
 * react to the data.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Xamarin.Essentials;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Driver
{
        /* a display client connects*/
        /*allowing gps status information to be forwarded to the display client*/
        /*The gps unit must call a display method to allow it ot update its UI*/
        public class GPS_DisplayParent : IDisposable
        {
                /// <summary>
                /// Fetched from DependencyManager in both constructors and used only to log
                /// exceptions caught in Dispose and Decouple.
                /// </summary>
                private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
                /// <summary>
                /// Set before Decouple runs, so a second Dispose call skips the decouple step.
                /// </summary>
                public bool disposed = false; /*check for multiple calls to dispose */


                /* references*/
                public GPS_DeviceParent GPSunit;

                /* initialisations*/

                public GPS_DisplayParent()
                {
                        // This constructor leaves GPSunit null, so Decouple does nothing.
                        // Assigning GPSunit later does not register this client with the unit.
                        this._diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
                }

                public GPS_DisplayParent(GPS_DeviceParent gpsunit)
                {
                        this._diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
                        this.GPSunit = gpsunit;
                        // A null unit is accepted: the client is built but registers with nothing.
                        if (GPSunit != null)
                        {
                                GPSunit.AddDisplayClient(this);
                        }
                }

                /* methods*/

                protected virtual void Dispose(bool disposing)
                {
                        // The disposing argument does not change what happens; both paths run the
                        // same body.
                        try
                        {
                                if (!this.disposed)
                                {
                                        // The flag is set before Decouple, so repeated or
                                        // re-entrant calls do not try to remove the client again.
                                        this.disposed = true;
                                        /* call our own decouple*/
                                        this.Decouple();
                                }
                        }
                        catch (Exception ec)
                        {
                                // The exception is logged with an empty message and not rethrown,
                                // so the caller carries on as if disposal succeeded.
                                this._diagnostics.GNSSDiagnostics(ec, "");
                        }
                }


                /// <summary>
                /// This routes through the virtual Dispose(bool), so a subclass that overrides it
                /// changes what this call does.
                /// </summary>
                public void Dispose()
                {
                        Dispose(true);
                        return;
                }

                /// <summary>
                /// GPSunit keeps its value after removal, so a later call passes this client to
                /// RemoveDisplayClient again. Failures are logged, not thrown.
                /// </summary>
                public void Decouple()
                {
                        try
                        {
                                if (this.GPSunit != null)
                                {
                                        this.GPSunit.RemoveDisplayClient(this);
                                }
                        }
                        catch (Exception ec)
                        {
                                this._diagnostics.GNSSDiagnostics(ec, "");
                        }

                        return;
                }

                /// <summary>
                /// The default identity is none; subclasses override it to name themselves.
                /// </summary>
                public virtual GNSS_Display_ID MyID
                {
                        get
                        {
                                return GNSS_Display_ID.none;
                        }
                }

                /// <summary>
                /// The default usage is STATUS_ONLY; subclasses override it to report another
                /// usage.
                /// </summary>
                public virtual GNSS_Display_usage Usage
                {
                        get
                        {
                                return GNSS_Display_usage.STATUS_ONLY;
                        }
                }

                /// <summary>
                /// Each Show method posts its hook to the main thread and returns before the hook
                /// runs. Reference arguments are captured, not copied, so changes the caller makes
                /// to them before the hook runs are seen by the hook.
                /// </summary>
                public void ShowCorrStatus(bool connected, float age)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_CorrStatus(connected, age));
                }

                /// <summary>
                /// grec is captured by reference like the other objects, so the record the hook
                /// reads may have changed since this call.
                /// </summary>
                public void ShowPosDetail(gpsrec grec, string status)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_PosDetail(grec, status));
                }

                public void ShowPosition(coord newposition, bool pointisrecent)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_Position(newposition, pointisrecent));
                }

                /// <summary>
                /// The AlongCross and PitchRoll arrays are passed on as given, with no length or
                /// null check here.
                /// </summary>
                public void ShowPositionTilt(coord newposition, bool pointisrecent, int[] AlongCross, float[] PitchRoll)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_PositionTilt(newposition, pointisrecent, AlongCross, PitchRoll));
                }

                public void ShowDOP(double dopval, gpsdoptype doptype)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_DOP(dopval, doptype));
                }

                public void ShowCombinedRMS(double RMS1D, double RMS2D, double RMS3D)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_CombinedRMS(RMS1D, RMS2D, RMS3D));
                }

                public void ShowRTKage(double RTKage)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_RTKage(RTKage));
                }

                /// <summary>
                /// satlist is the caller's list itself. If the caller changes it after this call,
                /// the hook sees those changes.
                /// </summary>
                public void ShowSats(List<satrec> satlist, sattype stype)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_Sats(satlist, stype));
                }

                public void ShowSatCount(int count, bool pointisrecent)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_SatCount(count, pointisrecent));
                }

                public void ShowFixType(GpsQuality fixqual, int fixtype)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_FixType(fixqual, fixtype));
                }

                public void ShowRTKstats(int ggasent, int ntripin, int ntripout)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_RtkStats(ggasent, ntripin, ntripout));
                }

                public void ShowStaticRoving(bool isroving)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_StaticRoving(isroving));
                }

                /// <summary>
                /// Takes the value as System.Int32 and hands it to show_BatteryCondition, whose int
                /// parameter is the same type.
                /// </summary>
                public void ShowBatteryCondition(System.Int32 percentage)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.show_BatteryCondition(percentage));
                }

                /// <summary>
                /// Configuration changes take the same main-thread queue as the status updates.
                /// </summary>
                public void ActOnConfigChange(GNSS_Display_config conf)
                {
                        MainThread.BeginInvokeOnMainThread(() => this.act_on_config(conf));
                }

                /// <summary>
                /// Default hooks do nothing. Overrides run on the main thread when reached through
                /// the public Show methods.
                /// </summary>
                protected virtual void show_CorrStatus(bool connected, float age) { }

                protected virtual void show_PosDetail(gpsrec grec, string status) { }
                protected virtual void show_Position(coord newposition, bool pointisrecent) { }

                protected virtual void show_PositionTilt(coord newposition, bool pointisrecent, int[] AlongCross, float[] PitchRoll) { }

                protected virtual void show_DOP(double dopval, gpsdoptype doptype) { }

                protected virtual void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D) { }

                protected virtual void show_RTKage(double RTKage) { }

                protected virtual void show_Sats(List<satrec> satlist, sattype stype) { }

                protected virtual void show_SatCount(int count, bool pointisrecent) { }

                protected virtual void show_FixType(GpsQuality fixqual, int fixtype) { }

                protected virtual void show_RtkStats(int ggasent, int ntripin, int ntripout) { }

                protected virtual void show_StaticRoving(bool isroving) { }

                protected virtual void show_BatteryCondition(int percentage) { }

                /// <summary>
                /// No public method here queues show_Sensor, so a subclass has to call it itself,
                /// on whatever thread it is on.
                /// </summary>
                protected virtual void show_Sensor(double SensorValue) { }

                /// <summary>
                /// Reached through ActOnConfigChange. Override it to apply a new display
                /// configuration.
                /// </summary>
                protected virtual void act_on_config(GNSS_Display_config conf) { }
        }
}
