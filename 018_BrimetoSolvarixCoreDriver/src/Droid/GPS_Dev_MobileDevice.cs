/*
 * Feeds positions and satellite status from the Android location service into the shared GNSS
 * driver state inherited from GPS_DeviceParent. StartGPS starts and binds the service. When the
 * binding connects, the connection callback raises LocationServiceConnected, whose handler
 * (registered in the constructor) subscribes to the service's location, provider and GNSS-status
 * events, and the driver is then marked running. Each location or status callback is re-posted to
 * the main thread. There, location fixes are written into node.grec and pushed out through the
 * base class's update methods, and status reports rebuild the satellite list and the used count
 * that the next fix reports. StopGPS stops updates, stops and unbinds the service, and resets the
 * correction and UI state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Locations;
using Brimeto.EMPOWER.Common.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
    public class GPS_Dev_MobileDevice : GPS_DeviceParent
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly Core.Utils.Interfaces.ITranslationManager translationManager;
        private Location location;
        /// <summary>
        /// Cleared and refilled on each satellite status report and handed to the skyplot.
        /// </summary>
        private List<satrec> sats;
        /// <summary>
        /// Count of satellites flagged as used in fix by the latest status report; it is copied
        /// into svsused by the next location fix rather than when it is counted.
        /// </summary>
        private int usedsats;
        /// <summary>
        /// Created anew by each StartGPS and set to null by a StopGPS that gets through the unbind;
        /// LocationServiceGPS reads the binder through it.
        /// </summary>
        private LocationServiceConnection _locationServiceConnectionLocation;
        private EventHandler<ServiceConnectedEventArgs> _locationServiceConnected;
        private System.Threading.Timer updatetimer;
        private readonly Intent StartLocationServiceIntent;

        public event EventHandler<ServiceConnectedEventArgs> LocationServiceConnected
        {
            // Lock-free add: reads the current delegate and combines it with the new handler, and
            // CompareExchange installs the result only if no other thread replaced the field
            // meanwhile; otherwise it retries with the newer value, so concurrent subscriptions
            // are not lost.
            add { EventHandler<ServiceConnectedEventArgs> handler = _locationServiceConnected; EventHandler<ServiceConnectedEventArgs> newHandler; do { newHandler = handler; EventHandler<ServiceConnectedEventArgs> combined = (EventHandler<ServiceConnectedEventArgs>)Delegate.Combine(newHandler, value); handler = System.Threading.Interlocked.CompareExchange(ref _locationServiceConnected, combined, newHandler); } while (handler != newHandler); }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the list unchanged.
            remove { EventHandler<ServiceConnectedEventArgs> handler = _locationServiceConnected; EventHandler<ServiceConnectedEventArgs> newHandler; do { newHandler = handler; EventHandler<ServiceConnectedEventArgs> reduced = (EventHandler<ServiceConnectedEventArgs>)Delegate.Remove(newHandler, value); handler = System.Threading.Interlocked.CompareExchange(ref _locationServiceConnected, reduced, newHandler); } while (handler != newHandler); }
        }

        LocationService LocationServiceGPS
        {
            get
            {
                // The binder is set only once the connection reports connected, so use before that
                // throws here; after StopGPS clears the connection, the field itself is null.
                if (_locationServiceConnectionLocation.Binder == null) throw new Exception("Service not bound yet");
                return _locationServiceConnectionLocation.Binder.Service;
            }
        }

        /// <summary>
        /// The device's own location receiver, reached through the location service; the service
        /// is started and bound when the receiver is started.
        /// </summary>
        public GPS_Dev_MobileDevice(Core.Model.Interfaces.ISolvarix iface, StakeoutModel stakeout, ApplicationManager application) : base(iface, stakeout, application)
        {
            diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
            translationManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<Core.Utils.Interfaces.ITranslationManager>();
            sats = new List<satrec>();
            StartLocationServiceIntent = new Intent(Android.App.Application.Context, typeof(LocationService));
            // Because of this subscription, every completed bind runs
            // LocationServiceConnectedLocation, which hooks the service's events.
            LocationServiceConnected += LocationServiceConnectedLocation;
        }

        ~GPS_Dev_MobileDevice()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Only the first call stops the update timer; later calls, including one from the
        /// finalizer, go straight to the base. Change(Infinite, Infinite) stops further firing
        /// before the timer is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                base.Dispose(disposing);
                return;
            }
            if (updatetimer != null)
            {
                updatetimer.Change(Timeout.Infinite, Timeout.Infinite);
                updatetimer.Dispose();
                updatetimer = null;
            }
            disposed = true;

            base.Dispose(disposing);
        }

        public override string configprefix
        {
            get
            {
                return ("AndroidLocation");
            }
        }

        public override gpsmanufacturer GPS_manufacturer()
        {
            return gpsmanufacturer.android;
        }

        public override GpsModel GPS_model()
        {
            return GpsModel.Emulator;
        }

        public override bool supportsRADIO
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Starts and binds the location service; the driver runs once the service has connected.
        /// </summary>
        public override bool StartGPS()
        {
            // Clearing instop lets location callbacks update the fix again.
            instop = false;
            // An Android service that is both started and bound keeps running until it is stopped
            // and its bindings are removed, which is why StopGPS does both.
            Android.App.Application.Context.StartService(StartLocationServiceIntent);
            _locationServiceConnectionLocation = new LocationServiceConnection();
            // The lambda copies the connection's binder into fresh event args and forwards them to
            // LocationServiceConnectedMain.
            _locationServiceConnectionLocation.ServiceConnected += (sender, e) => LocationServiceConnectedMain(sender, new ServiceConnectedEventArgs() { Binder = ((LocationServiceConnection)sender).Binder });
            // Returns whether the bind request was accepted; Running is set later, only when the
            // connection callback arrives, so true does not yet mean the driver is running.
            return Android.App.Application.Context.BindService(StartLocationServiceIntent, _locationServiceConnectionLocation, Bind.AutoCreate);
        }

        public override void StopGPS(bool sendShutdownGnss)
        {
            // Recording-related state (stored coordinate index, same-point timer, accept state,
            // averaging and continuous mode) is wound down before the service is released.
            CoordStoreMostRecent = -1;
            instop = true;
            stopsamepointtimer();
            SetAcceptState(false);
            StopAveraging("StopGPS");
            StopContinuous();

            try
            {
                // If the service was never bound, LocationServiceGPS throws before StopService and
                // UnbindService run; the catch logs the error and the rest of the shutdown still
                // happens.
                LocationServiceGPS.StopLocationUpdates();
                Android.App.Application.Context.StopService(StartLocationServiceIntent);
                Android.App.Application.Context.UnbindService(_locationServiceConnectionLocation);
                _locationServiceConnectionLocation = null;
            }
            catch (Exception error)
            {
                diagnostics.GNSSDiagnostics(error.Source, error.Message);
            }

            UnloadObservers();
            KillBanner();
            connectedcorr = false;
            // instop suppresses location handling only while the shutdown is in progress and is
            // cleared before the UI is told the receiver is off.
            instop = false;
            // Reports no correction link with an age of 99.9, the same age each location fix uses.
            SendCorrChangeEvent(connectedcorr, 99.9f, 0, GpsCorrectionMode.Unknown, "");
            _intaface.AndroidMockLocationConnected = false;

            _intaface.SendGNSSButtonOff();
            _intaface.RedrawMap(RedrawMapMode.VectorsOnly);
            Running = false;
            diagnostics.GNSSDiagnostics("*****StopGPS Done " + Running.ToString() + "******");
        }

        public void OnGpsStatusChanged(GpsEvent e)
        {
        }


        public void HandleLocationChanged(object sender, LocationChangedEventArgs e)
        {
            // Service callbacks are re-posted to the main thread with Xamarin.Essentials, so the
            // location handler and the status handler run one after the other rather than
            // concurrently.
            MainThread.BeginInvokeOnMainThread(() => HandleLocationChangedapp(e));
        }

        private void HandleLocationChangedapp(LocationChangedEventArgs e)
        {
            // Passed unchanged to UpdatePosition on every fix.
            float[] hzsds = { 0.0f, 0.0f, -999.999f, -999.999f };
            Location mylocation = e.Location;
            // Fixes that arrive while StopGPS is running, or that carry no location, are dropped
            // and clear the mock-location flag.
            if (instop || mylocation == null)
            {
                _intaface.AndroidMockLocationConnected = false;
                return;
            }
            location = mylocation;

            // Each fix resets base id, received byte count and correction link, and fixes the
            // correction age at 99.9.
            node.grec.baseid = 0;
            // Stored in radians, e.g. a latitude of 51.5 degrees becomes about 0.8988 rad.
            node.grec.wgs84.lat = SolvarixUnits.DegreesToRadians(location.Latitude);
            node.grec.UTCtime = location.Time;
            this.receivedBytes = 0;
            rtkage = 99.9;
            node.grec.wgs84.lon = SolvarixUnits.DegreesToRadians(location.Longitude);
            connectedcorr = false;
            _intaface.AndroidMockLocationConnected = location.IsFromMockProvider;
            // Quality is always reported as DGPS, whatever the provider delivered.
            node.grec.quality = GpsQuality.DGPS;

            node.grec.geoidsep = 0;

            node.grec.antht = _gnssDriverModel.TotalRoverAntennaHeight;
            node.grec.antvoff = _gnssDriverModel.AntennaHeightOffsetMetres;

            // Stored altitude is the reported altitude less the total rover antenna height, e.g.
            // 105.3 m with a 1.8 m height gives 103.5 m; with no altitude it is set to 0, not kept
            // from the previous fix.
            if (location.HasAltitude)
            {
                node.grec.wgs84.alt = location.Altitude;
                node.grec.wgs84.alt = node.grec.wgs84.alt - node.grec.antht;
            }
            else
            {
                node.grec.wgs84.alt = 0;
            }

            // Without accuracy, rms2D keeps whatever the previous fix left in node.grec, and the
            // DOP values below are derived from that.
            if (location.HasAccuracy)
            {
                node.grec.rms2D = location.Accuracy;
                node.grec.rms1D = 0;
                node.grec.rms3D = 0;
            }
            node.grec.validcoord = true;
            node.grec.withinlimits = true;
            node.grec.ageok = true;
            // DOPs are scaled from rms2D, not measured: an 8 m accuracy gives pdop 2.0, hdop 1.6
            // and vdop 1.6. The pdop field is also read by the satellite status handler.
            node.grec.pdop = pdop = node.grec.rms2D / 4;
            node.grec.hdop = hdop = node.grec.rms2D / 5;
            node.grec.vdop = vdop = node.grec.rms2D / 5;
            node.grec.svsused = usedsats;
            node.grec.CorrectionMode = GpsCorrectionMode.Unknown;

            SendCorrChangeEvent(connectedcorr, (float)rtkage, this.receivedBytes, GpsCorrectionMode.Unknown, "");
            UpdateDOPValue(node.grec.vdop, gpsdoptype.vdop);
            UpdateDOPValue(node.grec.hdop, gpsdoptype.hdop);
            UpdateDOPValue(node.grec.pdop, gpsdoptype.pdop);
            UpdateRTKageValue(rtkage);
            UpdatePosition(node.grec.wgs84, "", false, hzsds, "");
            UpdateCombinedRMSValue(node.grec.rms1D, node.grec.rms2D, node.grec.rms3D);
            UpdateFixType(node.grec.quality, node.grec.fixtype);
            // Position, DOP, RMS and fix type are published even while a process runs or the
            // driver is not marked running; only the satellite count is held back in those cases.
            if (RunningProcess)
            {
                return;
            }
            if (Running == false)
            {
                return;
            }
            UpdateSatCount(node.grec.svsused);
        }

        private void pGnssStatusListener_status_changed(object sender, GNSSStatusEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() => pGnssStatusListener_status_changedapp(e));
        }

        private void pGnssStatusListener_status_changedapp(GNSSStatusEventArgs e)
        {
            int ns, i, gp, gl, ga, bd, qz, sb, ot;

            // The list and used count are rebuilt from scratch on each report, so satellites
            // missing from this report disappear.
            sats.Clear();
            usedsats = 0;

            ns = 0;
            gp = 0;
            gl = 0;
            ga = 0;
            bd = 0;
            qz = 0;
            sb = 0;
            ot = 0;

            // The newer GnssStatus path reads per-index values; only the six listed constellations
            // are added, and satellites of any other type are skipped.
            if (e.IsNewAPI)
            {
                GnssStatus gnssstatus = e.GnssStatus;
                for (ns = gnssstatus.SatelliteCount, i = 0; i < ns; i++)
                {
                    satrec sat = new satrec();
                    sat.azimuth = gnssstatus.GetAzimuthDegrees(i);
                    sat.elevation = gnssstatus.GetElevationDegrees(i);
                    sat.used = gnssstatus.UsedInFix(i);
                    if (sat.used) usedsats++;
                    sat.sigtonoise = gnssstatus.GetCn0DbHz(i);
                    sat.satno = gnssstatus.GetSvid(i);
                    GnssConstellationType type = gnssstatus.GetConstellationType(i);

                    switch (type)
                    {
                        case GnssConstellationType.Galileo:
                            sat.type = sattype.galileo;
                            ga++;
                            sats.Add(sat);
                            break;
                        case GnssConstellationType.Beidou:
                            sat.type = sattype.beidou;
                            bd++;
                            sats.Add(sat);
                            break;
                        case GnssConstellationType.Qzss:
                            sat.type = sattype.qzss;
                            qz++;
                            sats.Add(sat);
                            break;
                        case GnssConstellationType.Sbas:
                            sat.type = sattype.sbas;
                            sb++;
                            sats.Add(sat);
                            break;
                        case GnssConstellationType.Glonass:
                            sat.type = sattype.glonass;
                            gl++;
                            sats.Add(sat);
                            break;
                        case GnssConstellationType.Gps:
                            sat.type = sattype.gps;
                            gp++;
                            sats.Add(sat);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Legacy path: every satellite is added and classified only by PRN range, e.g. PRN
                // 70 becomes GLONASS and PRN 40 becomes SBAS; a PRN outside all the ranges keeps
                // the type a new satrec starts with.
                Java.Util.IIterator sat_list_iterator = e.GpsStatus.Satellites.Iterator();
                while (sat_list_iterator.HasNext)
                {
                    satrec sat = new satrec();
                    GpsSatellite gpssat = (GpsSatellite)sat_list_iterator.Next();
                    sat.used = gpssat.UsedInFix();
                    sat.sigtonoise = gpssat.Snr;
                    sat.elevation = gpssat.Elevation;
                    sat.azimuth = gpssat.Azimuth;
                    sat.satno = gpssat.Prn;
                    if (sat.used) usedsats++;
                    if (sat.satno >= 65 && sat.satno <= 96)
                    {
                        sat.type = sattype.glonass;
                        gl++;
                    }
                    else if (sat.satno >= 33 && sat.satno <= 54)
                    {
                        sat.type = sattype.sbas;
                        sb++;
                    }
                    else if (sat.satno >= 193 && sat.satno <= 200)
                    {
                        sat.type = sattype.qzss;
                        qz++;
                    }
                    else if (sat.satno >= 201 && sat.satno <= 235)
                    {
                        sat.type = sattype.beidou;
                        bd++;
                    }
                    else if (sat.satno <= 32)
                    {
                        sat.type = sattype.gps;
                        gp++;
                    }
                    sats.Add(sat);
                }
            }
            // Logs the per-constellation counts for each report.
            diagnostics.GNSSDiagnostics(string.Format(" GPS: {0} GLN: {1} GAL: {2} BEI: {3} QZS: {4} SBAS: {5} ETC: {6}", gp, gl, ga, bd, qz, sb, ot));
            // The skyplot is refreshed only when it is active and no process is running, using
            // pdop from the most recent location fix.
            if (!skyplotactive || RunningProcess)
                return;
            UpdateSats(sats, sattype.ALL, true, (float)pdop);
        }

        /// <summary>
        /// The provider and status handlers below only log; they change no driver state.
        /// </summary>
        private void OnLocationProviderDisabled(object sender, ProviderDisabledEventArgs e)
        {
            diagnostics.GNSSDiagnostics("GPS_Dev_MobileDevice: Location provider disabled event raised");
        }

        private void OnLocationProviderEnabled(object sender, ProviderEnabledEventArgs e)
        {
            diagnostics.GNSSDiagnostics("GPS_Dev_MobileDevice: Location provider enabled event raised");
        }

        private void OnLocationStatusChanged(object sender, StatusChangedEventArgs e)
        {
            diagnostics.GNSSDiagnostics("GPS_Dev_MobileDevice: Location status changed, event raised");
        }

        void LocationServiceConnectedLocation(object sender, ServiceConnectedEventArgs e)
        {
            diagnostics.GNSSDiagnostics("GPS_Dev_MobileDevice: ServiceConnected); Event Raised");
            // Subscribes through LocationServiceGPS, so it relies on the binder already being set;
            // it runs from LocationServiceConnectedMain after a bind connects.
            LocationServiceGPS.LocationChanged += HandleLocationChanged;
            LocationServiceGPS.ProviderDisabled += OnLocationProviderDisabled;
            LocationServiceGPS.StatusChanged += OnLocationStatusChanged;
            LocationServiceGPS.GNSSStatusChanged += pGnssStatusListener_status_changed;
            LocationServiceGPS.ProviderEnabled += OnLocationProviderEnabled;
        }

        private void LocationServiceConnectedMain(object sender, ServiceConnectedEventArgs e)
        {
            diagnostics.GNSSDiagnostics("GPS_Dev_MobileDevice: Service Connected");
            // Raising the event first hooks the service's events before Running is set and the UI
            // is told the receiver connected.
            _locationServiceConnected(this, e);
            Running = true;
            if (Running)
            {
                UpdateSatCount(0);
            }
            // The skyplot is shown only when the interface reports that the sensor is starting.
            if (_intaface.GNSSSensorStarting)
            {
                diagnostics.GNSSDiagnostics("SendShowSkyplot: " + Running + " " + DateTime.Now);
                _intaface.SendShowSkyplot(Running);
            }

            // The banner text is looked up by translation id.
            UpdateBanner(translationManager.GetTranslationFromId("_NTRIP_ConnOK"), translationManager.GetTranslationFromId("_alr"), 100);
            SendGPSprogress("Connected to Anndroid location receiver..", 2);
        }
    }
}
