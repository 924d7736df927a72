/*
 * Runs continuous point collection for a GNSS receiver. StartContinuous picks a collection mode
 * and arms a System.Threading.Timer, and on each tick intervaltimer_Tick stores the current
 * position by time, distance or tilt cycle through AcceptPosition, keeping lastContinuousStored as
 * the reference. StopGPS tears the session down with instop raised, so the methods that check
 * instop return early until it ends. Correction status updates are queued to the main thread and
 * pushed to the position observers; the time-dependent transformation is switched on or off from
 * the fix quality. StoreAveragedPosition copies an averaged coordinate and the _worst* quality
 * figures into oldnode.grec.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using DeviceInfo = Brimeto.Solvarix.Core.Model.DeviceInfo;

namespace Brimeto.Solvarix.Core.Driver {
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, 
        IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo> {

        /// <summary>
        /// Only queues the work and returns at once; the instop check happens later, on the main
        /// thread, when the queued call runs.
        /// </summary>
        public void SendCorrChangeEvent(bool connected, float age, uint recBytes, GpsCorrectionMode mode, string imuStatus = "") {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => SendCorrChangeEventOnMainThread(connected, age, recBytes, mode, imuStatus));
        }

        public bool IsInStart { get { return instart; } }

        /// <summary>
        /// Returns false while a stop is running, when the local-datum conversion comes back empty,
        /// or when the copy throws. Otherwise it fills oldnode.grec and returns true. obCount is
        /// written to node first and then copied to oldnode, so both records end up holding it.
        /// </summary>
        bool StoreAveragedPosition(int obCount) {
            bool result;
            if (instop) {
                result = false;
                return result;
            }

            // This check runs before anything is written, so on an empty conversion neither node
            // nor oldnode is changed.
            earthcoord localEarth = _intaface.CoordinateSystem.ConverttoLocalDatum(aveEarth);
            if (localEarth.isEmpty()) {
                result = false;
                return result;
            }

            // C_STK gets the code 10 and every other mode gets 9. The code is set on node and
            // copied into oldnode further down.
            if (collectionMode == CollectionMode.C_STK) {
                node.grec.collectionmode = 10;
                node.grec.obcount = obCount;
            }
            else {
                node.grec.collectionmode = 9;
                node.grec.obcount = obCount;
            }
            oldnode.grec.obcount = node.grec.obcount;
            try {
                // newc takes the averaged grid coordinate, newobs the local-datum geodetic
                // position, and antenna and geoid values come from node.
                oldnode.grec.newc.y = avecoord.y;
                oldnode.grec.newc.x = avecoord.x;
                oldnode.grec.newc.z = avecoord.z;
                oldnode.grec.newobs.lon = localEarth.lon;
                oldnode.grec.newobs.lat = localEarth.lat;
                oldnode.grec.newobs.alt = localEarth.alt;
                oldnode.grec.antht = node.grec.antht;
                oldnode.grec.antvoff = node.grec.antvoff;
                oldnode.grec.geoidsep = node.grec.geoidsep;

                // The _worst* fields, not the latest fix values, become the stored point's
                // satellite count, DOPs and RMS figures.
                oldnode.grec.svsused = _worstSvsUsed;
                oldnode.grec.hdop = _worstHdop;
                oldnode.grec.pdop = _worstPdop;
                oldnode.grec.rms1D = _worstRms1D;
                oldnode.grec.rms2D = _worstRms2D;
                oldnode.grec.rms3D = _worstRms3D;
                // wgs84 holds the unconverted aveEarth, while newobs above holds the local-datum
                // result of the same point.
                oldnode.grec.wgs84.lat = aveEarth.lat;
                oldnode.grec.wgs84.lon = aveEarth.lon;
                oldnode.grec.wgs84.alt = aveEarth.alt;

                oldnode.grec.collectionmode = node.grec.collectionmode;
                oldnode.grec.obsextra_index = node.grec.obsextra_index;
                result = true;
            }
            catch (Exception ex) {
                // The translated "AveragingFailed" text is logged and shown in the message strip
                // for 1000 ms. Fields assigned before the exception stay in oldnode.
                _diagnostics.GNSSDiagnostics(ex, _translationManager.GetTranslationFromId("AveragingFailed"));
                _intaface.SendTopMessageStripEvent(_translationManager.GetTranslationFromId("AveragingFailed"), true, 1000, true);
                result = false;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Stops the receiver session: timers, averaging, continuous collection, observers and
        /// banner are cleared. Drivers override it to also stop corrections and disconnect the
        /// receiver; the shutdown flag is theirs to use.
        /// </summary>
        public virtual void StopGPS(bool sendShutdownGnss) {
            // Raising instop first makes StartContinuous, startIntervalTimer, the event senders
            // and StoreAveragedPosition return early while teardown runs. It is cleared at the end
            // so a later start works again.
            instop = true;
            CoordStoreMostRecent = -1;
            stopsamepointtimer();
            StopAveraging("StopGPS");
            StopContinuous();
            UnloadObservers();
            KillBanner();
            connectedcorr = false;
            // Assigning Running also stops the same-point timer and raises the running event with
            // false.
            Running = false;
            instop = false;
        }

        public bool Averaging { get { return averaging; } }
        public ContinuousMode Continuous { get { return continuousMode; } }
        public bool ConnectedCorr { get { return connectedcorr; } }

        /// <summary>
        /// Unless the mode is byTilt, an acceptable position is stored at once, which also sets the
        /// reference used by the distance test.
        /// </summary>
        public void StartContinuous(ContinuousMode mode) {
            if (instop) {
                return;
            }

            if (mode != ContinuousMode.byTilt) {
                if (ReportPosAcceptability() == PosAcceptability.goodPos) {
                    AcceptPosition(false);
                    lastContinuousStored.copyfrom(oldnode.grec.newc);
                }
            }
            averaging = false;
            continuousMode = mode;
            // The timer is created disabled (due time and period -1), and stopIntervalTimer then
            // resets it and zeroes currentTimerInterval before the new interval is set.
            if (Intervaltimer == null) {
                Intervaltimer = new Timer(intervaltimer_Tick, null, -1, -1);
            }
            stopIntervalTimer();

            switch (mode) {
                case ContinuousMode.byTilt:
                    collectionMode = CollectionMode.Continuous_tilted;
                    startIntervalTimer(1000);
                    tiltMeasureCount = 0;
                    tiltMeasureState = TiltMeasureState.WaitingToMove;
                    SecureTopMessageStripEvent(_translationManager.GetTranslationFromId("_tilt_waiting_to_move"), true, 3000, false);
                    break;
                case ContinuousMode.byTime:
                    collectionMode = CollectionMode.Continuous_point;
                    if (RawModeEnabled == true) {
                        // In raw mode an interval below 2 is doubled: 1 gives 2000 ms, while 5
                        // gives 5000 ms as in normal mode.
                        if (_gnssDriverModel.MeasureModeSettings.gpscoll_cont_interval < 2) {
                            startIntervalTimer(_gnssDriverModel.MeasureModeSettings.gpscoll_cont_interval * 2000);
                        }
                        else {
                            startIntervalTimer(_gnssDriverModel.MeasureModeSettings.gpscoll_cont_interval * 1000);
                        }
                        return;
                    }
                    startIntervalTimer(_gnssDriverModel.MeasureModeSettings.gpscoll_cont_interval * 1000);
                    break;
                case ContinuousMode.byDistance:
                    collectionMode = CollectionMode.Continuous_staking;
                    // The timer only samples the position here; the tick's distance test decides
                    // whether a point is stored. Raw mode samples every 2 s, normal mode every 600
                    // ms.
                    if (RawModeEnabled == true) {
                        startIntervalTimer(2 * 1000);
                    }
                    else {
                        startIntervalTimer(600);
                    }
                    break;
                default:
                    // Any other mode leaves the timer stopped and resets the state to none, as
                    // StopContinuous does.
                    collectionMode = CollectionMode.Stop;
                    averaging = false;
                    continuousMode = ContinuousMode.none;
                    break;
            }
        }

        /// <summary>
        /// Ends continuous collection: the interval timer is stopped (the timer object is kept) and
        /// the mode goes back to NONE, as for an unrecognised mode in StartContinuous.
        /// </summary>
        public void StopContinuous() {
            // Disabling keeps the timer object, so IsGNSSContinuousTimerRunning still returns true
            // after this.
            stopIntervalTimer();
            collectionMode = CollectionMode.Stop;
            continuousMode = ContinuousMode.none;
        }

        /// <summary>
        /// This checks only that the timer object exists, not that it is ticking.
        /// </summary>
        public bool IsGNSSContinuousTimerRunning() {
            return Intervaltimer != null;
        }

        public void ContinuousTimerPause(bool paused) {
            if (Intervaltimer != null) {
                // currentTimerInterval is 0 after stopIntervalTimer, so a stopped timer is not
                // restarted by a resume.
                if (currentTimerInterval != 0) {
                    if (paused) {
                        Intervaltimer.Change(-1, -1);
                    } else {
                        // Resuming uses the stored interval both as due time and as period, so the
                        // first tick comes one full interval after the resume.
                        Intervaltimer.Change(currentTimerInterval, currentTimerInterval);
                    }
                }
            }
        }
        protected void startIntervalTimer(int ms) {
            if (instop) {
                return;
            }
            if (Intervaltimer == null) {
                Intervaltimer = new Timer(intervaltimer_Tick, null, -1, -1);
            }
            // ms is used as both due time and period, so the first tick arrives after one
            // interval, not at once.
            Intervaltimer.Change(ms, ms);
            currentTimerInterval = ms;
        }
        protected void stopIntervalTimer() {
            if (Intervaltimer == null) {
                return;
            }
            // An exception from Change is logged and swallowed, and currentTimerInterval then
            // keeps its old value.
            try {
                Intervaltimer.Change(-1, -1);
                currentTimerInterval = 0;
            } catch (Exception ex) {
                _diagnostics.GNSSDiagnostics(ex);
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread at each timer period. Every mode first requires an
        /// acceptable position (with the false argument), or the tick does nothing.
        /// </summary>
        protected void intervaltimer_Tick(object state) {
            double distInterval;
            double minInterval;
            if (ReportPosAcceptability(false) != PosAcceptability.goodPos) {
                return;
            }
            switch (continuousMode) {
                case ContinuousMode.byTime:
                    AcceptPosition(false);
                    lastContinuousStored.copyfrom(oldnode.grec.newc);
                    break;
                case ContinuousMode.byDistance:
                    distInterval = _gnssDriverModel.MeasureModeSettings.gpscoll_dist_interval;
                    minInterval = 0.0;
                    // A distance interval of 0 or less turns distance storage off, and no point is
                    // stored.
                    if (distInterval > minInterval) {
                        // Compares the horizontal distance from the last stored point with the
                        // interval. With 5 m, a move of 4.8 m stores nothing; 5.1 m stores the
                        // point and makes it the new reference.
                        if (Brimeto.Solvarix.Mathematics.SolvarixCogo.Distancexy(Brimeto.Solvarix.ModelTransistion.Parser.Parse(lastContinuousStored), Brimeto.Solvarix.ModelTransistion.Parser.Parse(oldnode.grec.newc)) >= _gnssDriverModel.MeasureModeSettings.gpscoll_dist_interval) {
                            AcceptPosition(false);
                            lastContinuousStored.copyfrom(oldnode.grec.newc);
                        }
                    }
                    break;
                case ContinuousMode.byTilt:
                    // Tilted cycle: wait until TestTilt(Tilt) turns false, then until it is true again;
                    // two consecutive true ticks are needed before measuring, the first only
                    // warning the user to prepare.
                    switch (tiltMeasureState) {
                        case TiltMeasureState.WaitingToMove:
                            if (!TestTilt(Tilt)) {
                                tiltMeasureState = TiltMeasureState.WaitingToLevel;
                                SecureTopMessageStripEvent(_translationManager.GetTranslationFromId("_tilt_waiting_to_level"), true, 3000, false);
                            }
                            break;
                        case TiltMeasureState.WaitingToLevel:
                            if (TestTilt(Tilt)) {
                                // tiltMeasureCount is not reset here when TestTilt fails; it is
                                // only cleared in Measuring and when the tilt start runs.
                                tiltMeasureCount++;
                                if (tiltMeasureCount == 1) {
                                    SecureTopMessageStripEvent(_translationManager.GetTranslationFromId("_tilt_prepare_to_measure"), true, 3000, false);
                                } else if (tiltMeasureCount > 1) {
                                    tiltBackToWaitingToLevel = 0;
                                    tiltMeasureState = TiltMeasureState.Measuring;
                                }
                            }
                            break;
                        case TiltMeasureState.Measuring:
                            // Clearing the count means the next cycle again needs two level ticks
                            // in WaitingToLevel.
                            tiltMeasureCount = 0;
                            if (TestTilt(Tilt)) {
                                tiltMeasureState = TiltMeasureState.WaitingToMove;
                                AcceptPosition(false);
                                lastContinuousStored.copyfrom(oldnode.grec.newc);
                                // A pending tilted-measurement request switches Mode to C_TILT,
                                // sets gpscoll_count to -1 and sends an unlatch for the GPS
                                // button, once, because the flag is cleared.
                                if (InRequestTiltedMeasurementDecision) {
                                    Mode = CollectionMode.C_TILT;
                                    InRequestTiltedMeasurementDecision = false;
                                    _gnssDriverModel.MeasureModeSettings.gpscoll_count = -1;
                                    _intaface.SendGeneralSignalPlus(this, GeneralSignalPlus.ButtonLatch, new ButtonLatch(M_buttonbarfunc.GPS, false));
                                }
                                SecureTopMessageStripEvent(_translationManager.GetTranslationFromId("_tilt_waiting_to_move"), true, 3000, false);
                            } else {
                                // Each not-level tick in Measuring adds one; the fifth (over 4)
                                // falls back to WaitingToLevel. The counter is only cleared when
                                // Measuring is entered again.
                                tiltBackToWaitingToLevel++;
                                if (tiltBackToWaitingToLevel > 4) {
                                    tiltMeasureState = TiltMeasureState.WaitingToLevel;
                                    SecureTopMessageStripEvent(_translationManager.GetTranslationFromId("_tilt_waiting_to_level"), true, 3000, false);
                                }
                            }
                            break;
                        case TiltMeasureState.None:
                            // The None state handles a pending request in the same way and then
                            // starts the cycle at WaitingToMove without storing a point.
                            if (InRequestTiltedMeasurementDecision) {
                                Mode = CollectionMode.C_TILT;
                                InRequestTiltedMeasurementDecision = false;
                                _gnssDriverModel.MeasureModeSettings.gpscoll_count = -1;
                                _intaface.SendGeneralSignalPlus(this, GeneralSignalPlus.ButtonLatch, new ButtonLatch(M_buttonbarfunc.GPS, false));
                            }
                            tiltMeasureState = TiltMeasureState.WaitingToMove;
                            SecureTopMessageStripEvent(_translationManager.GetTranslationFromId("_tilt_waiting_to_move"), true, 3000, false);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        public void SendGPSprogress(string textstring, int progress) {
            if (instop) {
                return;
            }
            // The event is raised synchronously on the caller's thread, with progress in the
            // numeric slot.
            MultiPurposeEventArgs e = new MultiPurposeEventArgs(false, progress, textstring);
            if (GPSprogressEvent != null) {
                GPSprogressEvent(this, e);
            }
        }

        protected void SendGPSstatus(string textstring, int id, double val) {
            if (instop) {
                return;
            }
            // id takes the numeric slot that carries progress in SendGPSprogress, and val travels
            // in a_double.
            MultiPurposeEventArgs multiPurposeEventArgs = new MultiPurposeEventArgs(false, id, textstring);
            multiPurposeEventArgs.a_double = val;
            if (GPSprogressEvent != null) {
                GPSprogressEvent(this, multiPurposeEventArgs);
            }
        }

        public void OneSecondRaw(int nodeindex) {
            if (supportsRaw) {
                StartRaw(nodeindex);
                // Due time 1200 ms with period -1 fires once; rawoneshottimer_Timeout then ends
                // the raw session. Without raw support nothing is started.
                Rawoneshottimer.Change(1200, -1);
            }
        }
        public void rawoneshottimer_kill() {
            try {
                Rawoneshottimer.Change(-1, -1);
            } catch (Exception ex) {
                _diagnostics.GNSSDiagnostics(ex);
            }
        }
        protected void rawoneshottimer_Timeout(object state) {
            // The timer is disabled again before EndRawNormal, so no second timeout can follow.
            Rawoneshottimer.Change(-1, -1);
            EndRawNormal();
        }

        public bool Running {
            get {
                return _running;
            }
            // Every assignment, even of an unchanged value, raises SendGPSrunningEvent; false also
            // stops the same-point timer.
            set {
                _running = value;
                if (!_running) {
                    stopsamepointtimer();
                }
                _intaface.SendGPSrunningEvent(_running);
            }
        }

        private void SendCorrChangeEventOnMainThread(bool connected, float age, uint recBytes, GpsCorrectionMode mode, string imuStatus = "") {
            if (instop) {
                return;
            }

            // The data is only marked good when the driver is running and corrections are
            // connected.
            bool gnssGood = Running == true && connected;

            if (connected) {
                GpsQuality quality = node.grec.quality;
                // When connected, an RTK integer, RTK float or DGPS fix enables the time-dependent
                // transformation and any other quality disables it. It is always disabled when
                // disconnected. Each value is tested first, so it is written only when it changes.
                if (quality == GpsQuality.e_RTK_INTEGER || quality == GpsQuality.f_RTK_FLOAT || quality == GpsQuality.RTCM_DGPS) {
                    if (_intaface.CoordinateSystem.IsTimeDependentTransformation == false) {
                        _intaface.CoordinateSystem.IsTimeDependentTransformation = true;
                    }
                } else {
                    if (_intaface.CoordinateSystem.IsTimeDependentTransformation) {
                        _intaface.CoordinateSystem.IsTimeDependentTransformation = false;
                    }
                }
            } else {
                if (_intaface.CoordinateSystem.IsTimeDependentTransformation) {
                    _intaface.CoordinateSystem.IsTimeDependentTransformation = false;
                }
            }
            // The mode is written into node.grec before GNSSPositionData is built from it, so
            // observers see the current mode.
            node.grec.CorrectionMode = mode;
            GNSSPositionData gnssPositionData = new GNSSPositionData(node.grec, gnssGood, age, recBytes);
            // An empty imuStatus leaves IMUStatus at whatever GNSSPositionData sets by default.
            if (string.IsNullOrEmpty(imuStatus) == false) {
                gnssPositionData.IMUStatus = imuStatus;
            }

            // Observers are called in order. A stop that starts partway through ends the loop, and
            // an exception thrown by an observer is only traced and skips the rest.
            try {
                foreach (IObserver<GNSSPositionData> observer in _positionObservers) {
                    if (instop) {
                        break;
                    }
                    observer.OnNext(gnssPositionData);
                }
            } catch (Exception ex) {
                Trace.WriteLine(ex.Message);
            }
        }

        public DeviceInfo deviceInfo {
            get => _deviceInfo;
            set {
                _deviceInfo = value;
            }
        }
    }
}
