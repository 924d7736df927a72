/*
 * Builds, wires and tears down a GNSS receiver driver object. The constructor pulls its services
 * from the dependency container and hooks two events on the solvarix interface. It derives the
 * collection mode from the measure-mode setting, fills the working node's record from antenna and
 * coordinate-system settings, copies that record into the old node, and creates two timers that
 * stay idle until changed. The same-point timer blanks the satellite, position, DOP and RMS
 * displays when it fires in the right state. Dispose unhooks the interface events, and only an
 * explicit Dispose also completes the observers and stops and releases the timers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using static Brimeto.Solvarix.Core.Model.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo>
    {

        /// <summary>
        /// Subscribers live in _gnssBubbleHandler and are updated atomically by the accessors below
        /// rather than through a compiler-generated field.
        /// </summary>
        public virtual event GNSSBubbleEventHandler GNSSBubbleEvent
        {
            add
            {
                // Lock-free add: if another thread swaps _gnssBubbleHandler between the read and the
                // CompareExchange, the exchange returns that newer value and the loop retries the
                // combine against it, so no concurrent subscription is lost.
                GNSSBubbleEventHandler current = _gnssBubbleHandler;
                GNSSBubbleEventHandler previous;
                do
                {
                    previous = current;
                    GNSSBubbleEventHandler combined = (GNSSBubbleEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _gnssBubbleHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                // Same retry loop as add. Delegate.Remove yields null once the last handler is
                // gone, so _gnssBubbleHandler is null when there are no subscribers.
                GNSSBubbleEventHandler current = _gnssBubbleHandler;
                GNSSBubbleEventHandler previous;
                do
                {
                    previous = current;
                    GNSSBubbleEventHandler reduced = (GNSSBubbleEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _gnssBubbleHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// This property and the next three only read and write their backing fields, with no
        /// validation or change notification.
        /// </summary>
        public bool GettingRadioFrequencies
        {
            get
            {
                return _gettingRadioFrequencies;
            }
            set
            {
                _gettingRadioFrequencies = value;
            }
        }

        public bool WasReceiverStartedToGetChannels
        {
            get
            {
                return _wasReceiverStartedToGetChannels;
            }
            set
            {
                _wasReceiverStartedToGetChannels = value;
            }
        } 
        public ICommunicatorProvider WiFiCommunicatorProvider
        {
            get
            {
                return _communicatorProvider;
            }
            set
            {
                _communicatorProvider = value;
            }
        }

        public SolvarixTestConfig SolvarixGNSSTestFunctionConfig
        {
            get
            {
                return _testConfig;
            }
            set
            {
                _testConfig = value;
            }
        }

        #region fields

        /// <summary>
        /// Each current/previous pair starts from the same default values: the correction pair uses
        /// the name "unset" with GpsCorrectionMode.None, and the bearer pair uses two default-built
        /// instances.
        /// </summary>
        private GPS_CorrCombined_params CorrParams = new GPS_CorrCombined_params("unset", Storage.Core.Types.GpsCorrectionMode.None);
        protected GPS_CorrCombined_params CorrParams_Old = new GPS_CorrCombined_params("unset", Storage.Core.Types.GpsCorrectionMode.None);

        public GPRS_BEARER_params BEARER_params = new GPRS_BEARER_params();
        protected GPRS_BEARER_params BEARER_params_Old = new GPRS_BEARER_params();

        protected BrimetoPrecisionSDKparams brimetoParams = new BrimetoPrecisionSDKparams();
        protected List<GPS_DisplayParent> DisplayClients = new List<GPS_DisplayParent>();
        protected List<satrec> Satellites = new List<satrec>();
        /// <summary>
        /// node is the working record; _oldNode is readonly, so its reference never changes and
        /// only its contents are overwritten, as with CopyFrom in the constructor.
        /// </summary>
        public gpsnode node = new gpsnode();
        private readonly gpsnode _oldNode = new gpsnode();

        public TrotterGnssAntenna UsedExternalGNSSAntenna { get => _antenna; set => _antenna = value; }

        public int BaseIndex = -1;
        /// <summary>
        /// 99.9f is a float literal, so the stored double is about 99.9000015 rather than exactly
        /// 99.9.
        /// </summary>
        protected double rtkage = 99.9f;
        protected Brimeto.Solvarix.Storage.Core.Types.CollectionMode collectionMode = Brimeto.Solvarix.Storage.Core.Types.CollectionMode.MC_None;
        protected bool badcomms = true;
        /// <summary>
        /// instop starts true, so startsamepointtimer does nothing until this flag is cleared.
        /// </summary>
        protected bool instop = true;
        protected bool corstopped = true;
        protected bool wasSensorBeforeInfoConnected = true;
        protected DateTime storedDateTime = DateTime.MinValue;
        private bool gpsInfoMessagesEnabled = true;

        protected bool doUpdateSatCount = true;

        protected CompensatorReading bubbleReading = new CompensatorReading();

        protected object lockobject = new object();
        #endregion

        private int xpos = -1;
        private int ypos = -1;
        private coord[] dumppos = new coord[3];
        private int dumpposcnt = -1;
        protected int rawnodeindex = -1;
        protected int obsextra_index = -1;
        private XList correctionsTwoWayXlist = new XList();
        protected DeviceInfo _deviceInfo = new DeviceInfo();

        /// <summary>
        /// Callers get the same fixed instance and can change its contents but not replace it.
        /// </summary>
        public gpsnode oldnode { get => _oldNode; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GPS_DeviceParent"></see> class.
        /// </summary>
        public GPS_DeviceParent(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
        {
            // Every service is resolved here, so the container must already have these
            // registrations before a driver is built.
            this._diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _geomagneticField = DependencyManager.Get<IGeomagneticField>();
            _gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            _unitsModel = DependencyManager.Get<IUnitManager>();
            this._licensing = DependencyManager.Get<Brimeto.Solvarix.Interfaces.IBrimetoLicensingV2>();
            _navigationManager = DependencyManager.Get<Core.Utils.Interfaces.INavigationManager>();
            _translationManager = DependencyManager.Get<Core.Utils.Interfaces.ITranslationManager>();

            _locationManager = new SolvarixLocationManager();

            _intaface = iface;

            //initialize the object
            _stakeout = _intaface.Stakeout;
            _gnssDriverModel.Allocated = true;
            _stakeoutModel = stakeout;
            _applicationModel = application;

            _deviceInfoObservers = new List<IObserver<DeviceInfo>>();
            _positionObservers = new List<IObserver<GNSSPositionData>>();
            _satelliteObservers = new List<IObserver<GNSSSatelliteData>>();

            _intaface.AndroidMockLocationConnected = false;

            // Both handlers are detached in Dispose, which runs on the explicit path and on the
            // finalizer path.
            _intaface.RoverAntHtChangedEvent += _intaface_RoverAntHtChangedEvent;

            _intaface.ESCodeEnding_Event += intface_ESCodeEnding_Event;

            _gnssDriverModel.SetCurrentRTConfigPrefix(RTconfigprefix);

            CreateCorrectionXList();

            // The setting maps one-to-one onto a collection mode, for example ModeGpsCollectBase
            // gives MC_Base; any value not listed gives MC_None.
            Mode = _gnssDriverModel.MeasureModeSettings.gpscoll_mode switch
            {
                ModeGpsCollectRover => Brimeto.Solvarix.Storage.Core.Types.CollectionMode.MC_Rover,
                ModeGpsCollectBase => Storage.Core.Types.CollectionMode.MC_Base,
                ModeGpsCollectStatic => Storage.Core.Types.CollectionMode.MC_Static,
                ModeGpsCollectPanel => Storage.Core.Types.CollectionMode.MC_Panel,
                ModeGpsCollectContinuous => Storage.Core.Types.CollectionMode.MC_Continuous,
                _ => Storage.Core.Types.CollectionMode.MC_None
            };

            // The index points at the last entry of the extra-property list: a list of 3 entries
            // gives 2, and an empty or null list gives -1.
            if (_intaface.Store.ObservationExtraPropertyModelList == null)
            {
                node.grec.obsextra_index = -1;
            }
            else
            {
                node.grec.obsextra_index = _intaface.Store.ObservationExtraPropertyModelList.Count - 1;
            }
            node.grec.antht = _gnssDriverModel.TotalRoverAntennaHeight;
            node.grec.antvoff = _gnssDriverModel.AntennaHeightOffsetMetres;
            node.grec.baseht = _gnssDriverModel.gpsbaseantht;

            obsextra_index = node.grec.obsextra_index;

            // With no coordinate system, preset, datum and projection keep their default values.
            if (_intaface.CoordinateSystem != null)
            {
                node.grec.preset = _intaface.CoordinateSystem.Name;
                node.grec.datum = _intaface.CoordinateSystem.Datum;
                node.grec.projection = _intaface.CoordinateSystem.ProjectionType;
            }

            // The copy comes after every node field above is set, so the old and current records
            // start out equal.
            oldnode.grec.CopyFrom(node.grec);

            // An infinite due time and period create the timers disarmed; they fire only after
            // Change arms them.
            Samepointtimer = new Timer(samepoint_Timeout, null, Timeout.Infinite, Timeout.Infinite);
            Rawoneshottimer = new Timer(rawoneshottimer_Timeout, null, Timeout.Infinite, Timeout.Infinite);

            deviceInfo.DeviceClass = DeviceClass.Provider;

            // This replaces the test config through the property setter with the one held by the
            // application manager singleton.
            SolvarixGNSSTestFunctionConfig = Model.Model.Instance.ApplicationManager.TestConfig;
        }

        /// <summary>
        /// The rover antenna height was changed: the new height is passed on to the receiver.
        /// </summary>
        private void _intaface_RoverAntHtChangedEvent(object sender, GNSSAntennaChangeEventArgs e)
        {
            SetAntenntaHeightToReceiver();
        }

        /// <summary>
        /// When the interface reports the end of an ES code, averaging and continuous collection
        /// stop and the GPS button is released, except in continuous survey mode or base or static
        /// collection.
        /// </summary>
        private void intface_ESCodeEnding_Event(object sender, EventArgs e)
        {
            if (continuousMode == ContinuousMode.ContinuousSurvey)
                return;
            if (collectionMode == Storage.Core.Types.CollectionMode.MC_Base)
                return;
            if (collectionMode == Storage.Core.Types.CollectionMode.MC_Static)
                return;

            StopAveraging("intface_ESCodeEnding_Event");
            StopContinuous();
            _intaface.Send_LatchButton_Event(M_buttonbarfunc.GPS, false);
        }

        /// <summary>
        /// Marks the point as recent and arms a one-shot timer due after gps7_pointage
        /// milliseconds; the period of -1 stops it from repeating.
        /// </summary>
        protected void startsamepointtimer()
        {
            if (instop)
                return;

            pointisrecent = true;
            Samepointtimer!.Change(_gnssDriverModel.gps7_pointage, -1);
        }
        /// <summary>
        /// Change(-1, -1) disarms the timer; an exception from Change is logged and not rethrown.
        /// </summary>
        protected void stopsamepointtimer()
        {

            try
            {
                Samepointtimer!.Change(-1, -1);
            }
            catch (Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }

        }
        /// <summary>
        /// The callback runs on a thread-pool thread, and it acts only while both instop and
        /// RunningProcess are true; in any other state it just disarms the timer.
        /// </summary>
        protected void samepoint_Timeout(object? state)
        {
            if ((!instop) || (!RunningProcess))
            {
                this.stopsamepointtimer();
                return;
            }
            try
            {
                // Clearing the flag makes the posdetails display below receive false for the
                // point's recency.
                this.pointisrecent = false;

                // A default coordinate, an empty satellite list and a zero count are pushed so
                // that the displays show no fix.
                coord pos = new coord();
                List<satrec> SatellitesInUse = new List<satrec>();
                this.UpdateSatCount(0);
                foreach (GPS_DisplayParent dc in DisplayClients)
                {
                    if (dc == null) continue;

                    // Satellite lists and position detail go to clients whose Usage lacks those
                    // flags, while the zero DOP and RMS values go to clients whose Usage has them.
                    if ((dc.Usage & GNSS_Display_usage.SatCount) == 0)
                    {
                        dc.ShowSats(SatellitesInUse, sattype.INUSE_SV);
                        dc.ShowSats(SatellitesInUse, sattype.ALMOST_USED_FOR_POS);
                        dc.ShowSats(SatellitesInUse, sattype.EMPTY);
                    }

                    if ((dc.Usage & GNSS_Display_usage.PosDetail) == 0)
                    {
                        dc.ShowPosDetail(node.grec, "");
                    }

                    // Only the position-details display receives the blank position.
                    if (dc.MyID == GNSS_Display_ID.posdetails)
                        dc.ShowPosition(pos, this.pointisrecent);
                    if ((dc.Usage & GNSS_Display_usage.DOP) == GNSS_Display_usage.DOP)
                    {
                        dc.ShowDOP(0, gpsdoptype.hdop);
                        dc.ShowDOP(0, gpsdoptype.vdop);
                    }
                    if ((dc.Usage & GNSS_Display_usage.CombinedRMS) == GNSS_Display_usage.CombinedRMS)
                    {
                        dc.ShowCombinedRMS(0.0, 0.0, 0.0);
                    }
                }
            }
            catch(Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }
        }

        protected void StartDiag()
        {
            return;
        }

        /// <summary>
        /// Each loop calls OnCompleted on the first observer until its list is empty, so a loop
        /// ends only when completion removes that observer from the list. An exception ends that
        /// loop and is logged, and the next list is still processed.
        /// </summary>
        protected void UnloadObservers()
        {
            try
            {
                while (_positionObservers.Count > 0)
                {
                    this._positionObservers[0].OnCompleted();
                }
            }
            catch (Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }

            try
            {
                while (_satelliteObservers.Count > 0)
                {
                    this._satelliteObservers[0].OnCompleted();
                }
            }
            catch (Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }

            try
            {
                while (_deviceInfoObservers.Count > 0)
                {
                    this._deviceInfoObservers[0].OnCompleted();
                }
            }
            catch (Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }
        }

        // Override the destructor to call Dispose(false)
        ~GPS_DeviceParent()
        {
            Dispose(false);
        }

        // Implement IDisposable.
        public void Dispose()
        {
            // Suppressing finalization after cleanup keeps the finalizer from running Dispose a
            // second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set before any cleanup, so any later call returns at once even if a
            // cleanup step below throws.
            if (disposed)
                return; // alread disposed
            this.disposed = true;

            try
            {
                _intaface.RoverAntHtChangedEvent -= _intaface_RoverAntHtChangedEvent;
                _intaface.ESCodeEnding_Event -= intface_ESCodeEnding_Event;
            }
            catch (Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }

            // Observers and timers are released only on an explicit Dispose, and the same-point
            // timer is disarmed before both timers are disposed.
            if (disposing)
            {
                UnloadObservers();
                stopsamepointtimer();
                Samepointtimer!.Dispose();
                Rawoneshottimer!.Dispose();
            }
        }

        // Permits the client (e.g. a GNSS Display) to unsubscribe all bluetooth events 
        public virtual void ResetBTEvents()
        {
        }
    }
}
