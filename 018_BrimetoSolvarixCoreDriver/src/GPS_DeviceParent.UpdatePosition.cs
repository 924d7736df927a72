/*
 * Carries each new GNSS fix from the receiver driver to the user interface. UpdatePosition queues
 * the fix onto the main thread, where UpdatePositionOnMain converts it to a grid coordinate,
 * publishes the current record to position observers and display clients, snapshots it into
 * oldnode and rates its acceptability. Acceptable fixes go through UpdatePositionTilt, which while
 * averaging keeps a running mean and the worst quality figures until the epoch target is reached;
 * other fixes only refresh the displays, with a throttled low-accuracy notice.
 * UpdateWholeDisplayList and UpdateNonTiltDisplayList pick a plain or tilt view per display,
 * bucketing tilt against the configured tolerance. The remaining methods likewise marshal device
 * info, DOP and combined RMS values onto the main thread and fan them out to observers or to
 * displays whose usage flags ask for them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Timers;

using Xamarin.Essentials;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.TypesAndEnums;

using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Utils.Interfaces;

using Brimeto.Solvarix.Mathematics;
using DeviceInfo = Brimeto.Solvarix.Core.Model.DeviceInfo;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo>
    {
        /// <summary>
        /// Snapshots the current record node.grec into oldnode.grec field by field, so oldnode
        /// keeps the epoch just published while node is overwritten by later fixes. Nested
        /// coordinates, observations, tilt and WGS84 data go through their copy methods; basecoord
        /// gets both copyfrom and the per-field assignments below. The stability check in
        /// UpdatePositionOnMain reads tilt from oldnode right after this runs.
        /// </summary>
        protected virtual void SetPosData(coord c)
        {
            this.oldnode.grec.basecoord.copyfrom(this.node.grec.basecoord);
            this.oldnode.grec.covar.xx = node.grec.covar.xx;
            this.oldnode.grec.covar.yy = node.grec.covar.yy;
            this.oldnode.grec.covar.zz = node.grec.covar.zz;
            this.oldnode.grec.covar.xy = node.grec.covar.xy;
            this.oldnode.grec.covar.xz = node.grec.covar.xz;
            this.oldnode.grec.covar.yz = node.grec.covar.yz;
            this.oldnode.grec.antconfig = node.grec.antconfig;
            this.oldnode.grec.antht = node.grec.antht;
            this.oldnode.grec.antvoff = node.grec.antvoff;
            this.oldnode.grec.baseht = node.grec.baseht;
            this.oldnode.grec.obcount = node.grec.obcount;
            this.oldnode.grec.basecoord.type = node.grec.basecoord.type;
            this.oldnode.grec.basecoord.x = node.grec.basecoord.x;
            this.oldnode.grec.basecoord.y = node.grec.basecoord.y;
            this.oldnode.grec.basecoord.z = node.grec.basecoord.z;
            this.oldnode.grec.baseid = node.grec.baseid;
            this.oldnode.grec.basenodeindex = node.grec.basenodeindex;
            this.oldnode.grec.CorrectionMode = node.grec.CorrectionMode;
            this.oldnode.grec.datum = node.grec.datum;
            this.oldnode.grec.diffage = node.grec.diffage;
            this.oldnode.grec.fixtype = node.grec.fixtype;
            this.oldnode.grec.geoidsep = node.grec.geoidsep;
            this.oldnode.grec.gdop = node.grec.gdop;
            this.oldnode.grec.obsextra_index = node.grec.obsextra_index;
            this.oldnode.grec.previousNode = node.grec.previousNode;
            this.oldnode.grec.nextNode = node.grec.nextNode;
            this.oldnode.grec.hdop = node.grec.hdop;
            this.oldnode.grec.vdop = node.grec.vdop;
            this.oldnode.grec.hrms = node.grec.hrms;
            this.oldnode.grec.newc.type = node.grec.newc.type;
            this.oldnode.grec.newc.x = node.grec.newc.x;
            this.oldnode.grec.newc.y = node.grec.newc.y;
            this.oldnode.grec.newc.z = node.grec.newc.z;
            this.oldnode.grec.newobs.copyfrom(node.grec.newobs);
            this.oldnode.grec.pdop = node.grec.pdop;
            this.oldnode.grec.preset = node.grec.preset;
            this.oldnode.grec.projection = node.grec.projection;
            this.oldnode.grec.quality = node.grec.quality;
            this.oldnode.grec.rdop = node.grec.rdop;
            this.oldnode.grec.resid.type = node.grec.resid.type;
            this.oldnode.grec.resid.x = node.grec.resid.x;
            this.oldnode.grec.resid.y = node.grec.resid.y;
            this.oldnode.grec.resid.z = node.grec.resid.z;
            this.oldnode.grec.ant_LRoffset = node.grec.ant_LRoffset;
            this.oldnode.grec.rms1D = node.grec.rms1D;
            this.oldnode.grec.rms2D = node.grec.rms2D;
            this.oldnode.grec.rms3D = node.grec.rms3D;
            this.oldnode.grec.rmstype = node.grec.rmstype;
            this.oldnode.grec.sdalt = node.grec.sdalt;
            this.oldnode.grec.sdlat = node.grec.sdlat;
            this.oldnode.grec.sdlon = node.grec.sdlon;
            this.oldnode.grec.sdtot = node.grec.sdtot;
            this.oldnode.grec.sessionindex = node.grec.sessionindex;
            this.oldnode.grec.svsglosused = node.grec.svsglosused;
            this.oldnode.grec.svsused = node.grec.svsused;
            this.oldnode.grec.tilt.CopyFrom(node.grec.tilt);
            this.oldnode.grec.tiltSensor.CopyFrom(node.grec.tiltSensor);
            this.oldnode.grec.track.magvar = node.grec.track.magvar;
            this.oldnode.grec.track.trackbearing = node.grec.track.trackbearing;
            this.oldnode.grec.track.trackspeed = node.grec.track.trackspeed;
            this.oldnode.grec.track.utctime = node.grec.track.utctime;
            this.oldnode.grec.ageok = node.grec.ageok;
            this.oldnode.grec.withinlimits = node.grec.withinlimits;
            this.oldnode.grec.collectionmode = node.grec.collectionmode;
            this.oldnode.grec.validcoord = node.grec.validcoord;
            this.oldnode.grec.UTCtime = node.grec.UTCtime;
            this.oldnode.grec.ENLvalid = node.grec.ENLvalid;
            this.oldnode.grec.pointageok = node.grec.pointageok;
            this.oldnode.grec.rms = node.grec.rms;


            this.oldnode.grec.wgs84.copyfrom(node.grec.wgs84);
            oldnode.TimeStamp = node.TimeStamp;
        }
        /// <summary>
        /// May be called from any thread; the work is queued with BeginInvokeOnMainThread and this
        /// returns before it runs, so the caller sees neither its outcome nor any exception it
        /// raises.
        /// </summary>
        protected void UpdatePosition(earthcoord e, string status, bool useTilt, float[] alongCrossPitchRoll, String imuStatus = "")
        {

            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(new System.Action(delegate
            {
                UpdatePositionOnMain(e, status, useTilt, alongCrossPitchRoll, imuStatus);
            }));
        }

        private void UpdatePositionOnMain(earthcoord e, string status, bool useTilt, float[] alongCrossPitchRoll, String imuStatus = "")
        {
            // Checked inside the queued callback, so a stop that arrives after queueing still
            // drops the fix.
            if (instop) return;
            // c stays coord.Zero when the earthcoord is empty; if conversion throws, the epoch is
            // dropped silently, before the same-point timer is restarted.
            coord c = coord.Zero;
            try
            {
                if (!e.isEmpty())
                {
                    c = CalcCoord(e);
                }
            }
            catch (Exception)
            {
                return;
            }

            startsamepointtimer();
            try
            {
                // A record whose newc is all zero counts as no fix: returning here leaves the
                // method, so sendgpsevent, the acceptability check and every display refresh below
                // are skipped for this epoch.
                if (node.grec.newc.x == 0 && node.grec.newc.y == 0 && node.grec.newc.z == 0) return;

                // dumppos is used as a three-slot ring and dumpposcnt names the last slot written,
                // so successive fixes go to slots 1, 2, 0, 1, 2, ...; any count other than 0 or 1
                // falls to the default and restarts at slot 0.
                switch (dumpposcnt)
                {
                    case 0:
                        dumppos[1].copyfrom(c);
                        dumpposcnt = 1;
                        break;
                    case 1: dumppos[2].copyfrom(c); dumpposcnt = 2; break;
                    default: dumppos[0].copyfrom(c); dumpposcnt = 0; break;
                }

                node.grec.obsextra_index = obsextra_index;
                // e.lat and e.lon are in radians and are turned into degrees for the field model;
                // the date passed is the current UTC time in Unix milliseconds, not the time of
                // the fix.
                double magvar = _geomagneticField.GetDeclination(new EarthCoordinateModel { Latitude = (float)SolvarixUnits.RadiansToDegrees(e.lat), Longitude = (float)SolvarixUnits.RadiansToDegrees(e.lon), Altitude = (float)e.alt }, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                // Built from node.grec before SetPosData copies it into oldnode, so observers and
                // displays get this epoch's record.
                GNSSPositionData positionData = new GNSSPositionData(node.grec, status, true, magvar);
                if (!string.IsNullOrEmpty(imuStatus))
                {
                    positionData.IMUStatus = imuStatus;
                }
                SetPosData(c);

                // instop is rechecked for each observer, so a stop raised during the loop keeps
                // the remaining observers from being called.
                foreach (IObserver<GNSSPositionData> po in _positionObservers)
                {
                    if (instop) break;
                    po.OnNext(positionData);
                }

                // Every non-null display without the DUS_DONT_SHOW bit gets the full record,
                // whatever its other usage bits are.
                foreach (var display in DisplayClients)
                {
                    if (display != null)
                    {
                        if (((display.Usage) & (GNSS_Display_usage.DUS_DONT_SHOW)) == 0)
                        {
                            display.ShowPosDetail(node.grec, status);
                        }
                    }
                }

                SetAcceptState(true);
            }
            catch (Exception ex)
            {
                // A failure while publishing is logged and not rethrown; SetAcceptState(true) is
                // then skipped, but sendgpsevent and the acceptability handling below still run.
                _diagnostics.GNSSDiagnostics(ex, "");
            }
            sendgpsevent();
            // In SurePoint mode stability is the larger absolute tilt axis, otherwise with the
            // SurePoint setting on it is the vector length; for TiltX 3 and TiltY -4 that gives 4
            // and 5. With neither, it stays null.
            double? stability = null;
            if (collectionMode == CollectionMode.SurePoint)
            {
                stability = Math.Max(Math.Abs(oldnode.grec.tiltSensor.TiltX), Math.Abs(oldnode.grec.tiltSensor.TiltY));
            }
            else if (_gnssDriverModel.gpscoll_SurePoint)
            {
                stability = Math.Sqrt(oldnode.grec.tiltSensor.TiltX * oldnode.grec.tiltSensor.TiltX + oldnode.grec.tiltSensor.TiltY * oldnode.grec.tiltSensor.TiltY);
            }

            PosAcceptability posAcceptability = ReportPosAcceptability(node.grec.quality, node.grec.rms2D, stability, true);

            // Only a goodPos fix can be added to the average; UpdatePositionTilt also does the
            // display refresh, hence the early return.
            if (posAcceptability == PosAcceptability.goodPos)
            {
                UpdatePositionTilt(useTilt, alongCrossPitchRoll, c, posAcceptability, e);
                return;
            }

            
            // A rejected fix while averaging: in SurePoint mode only the non-tilt displays are
            // refreshed and no notice is sent.
            if (averaging)
            {
                if (collectionMode == CollectionMode.SurePoint)
                {
                    UpdateNonTiltDisplayList(useTilt, alongCrossPitchRoll, c);
                    return;
                }
                DateTime now = DateTime.Now;
                TimeSpan timepassed = now - storedDateTime;
                // storedDateTime moves only when the notice is sent, so with one fix per second
                // the notice goes out about every fourth fix, since exactly 3000 ms does not pass
                // the test.
                if (timepassed.TotalMilliseconds > 3000)
                {
                    storedDateTime = now;//reset the counter since we are sending now
                    _intaface.SendNotification(_translationManager.GetTranslationFromId("GNSS_AccurayLow") + Environment.NewLine + _translationManager.GetTranslationFromId("GNSS_PleaseWait"));
                }//else throw the message away....
            }

            // Rejected fixes, when not averaging or when averaging outside SurePoint, refresh the
            // displays with the raw coordinate and add nothing to the average.
            UpdateWholeDisplayList(useTilt, alongCrossPitchRoll, c);
        }


        /// <summary>
        /// Sends the raw coordinate to each shown display, leaving out the antenna tilt graphic
        /// only while useTilt is true, so that graphic keeps its last tilt view.
        /// </summary>
        void UpdateNonTiltDisplayList(bool useTilt, float[] alongCrossPitchRoll, coord c)
        {
            foreach (var display in DisplayClients)
            {
                if (display != null)
                {
                    if ((((display.MyID == GNSS_Display_ID.GNSS_ANTENNA_TILT_GRAPHIC)) && (useTilt)) == false)
                    {
                        if (((display.Usage) & (GNSS_Display_usage.DUS_DONT_SHOW)) == 0)
                        {
                            display.ShowPosition(c, pointisrecent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes every display that has the Position or DUS_DO_TILT bit, choosing between the
        /// running average, a tilt view and the plain coordinate. alongCrossPitchRoll must hold at
        /// least four values, since elements 2 and 3 are read for each such display.
        /// </summary>
        void UpdateWholeDisplayList(bool useTilt, float[] alongCrossPitchRoll, coord c)
        {
            foreach (var display in DisplayClients)
            {
                if (display != null)
                {
                    if (((display.Usage) & (GNSS_Display_usage.Position | GNSS_Display_usage.DUS_DO_TILT)) == 0) continue;

                    int[] alongCrossPitchRoll_C = new int[2];
                    float[] tilt = new float[] { alongCrossPitchRoll[2], alongCrossPitchRoll[3] };
                    // Along and cross tilt are bucketed against gpscoll_tiltTolerance: up to the
                    // tolerance gives 0, up to twice it gives ±1, beyond that ±2, signed like the
                    // input. With tolerance 1.0, inputs 0.5, -1.5 and 3.0 give 0, -1 and 2.
                    if ((display.MyID == GNSS_Display_ID.GNSS_ANTENNA_TILT_GRAPHIC) && useTilt == true)
                    {
                        double tiltTol = _gnssDriverModel.gpscoll_tiltTolerance;
                        int sign = alongCrossPitchRoll[0] < 0 ? -1 : 1;
                        if (Math.Abs(alongCrossPitchRoll[0]) <= tiltTol)
                            alongCrossPitchRoll_C[0] = 0; //Straight vertical
                        else if (Math.Abs(alongCrossPitchRoll[0]) <= tiltTol * 2)
                            alongCrossPitchRoll_C[0] = sign;
                        else alongCrossPitchRoll_C[0] = sign * 2;

                        sign = alongCrossPitchRoll[1] < 0 ? -1 : 1;
                        if (Math.Abs(alongCrossPitchRoll[1]) <= tiltTol)
                            alongCrossPitchRoll_C[1] = 0; //Straight vertical
                        else if (Math.Abs(alongCrossPitchRoll[1]) <= tiltTol * 2)
                            alongCrossPitchRoll_C[1] = sign;
                        else alongCrossPitchRoll_C[1] = sign * 2;
                    }
                    // Once at least one epoch is averaged, the tilt graphic shows the running
                    // average avecoord instead of the current fix; other displays always get the
                    // current fix.
                    if (_gnssDriverModel.MeasureModeSettings.gpscoll_count > 0
                        && display.MyID == GNSS_Display_ID.GNSS_ANTENNA_TILT_GRAPHIC
                        && averaging)
                    {
                        if (useTilt == true)
                        {
                            display.ShowPositionTilt(avecoord, pointisrecent, alongCrossPitchRoll_C, tilt);
                        }
                        else
                        {
                            display.ShowPosition(avecoord, pointisrecent);
                        }
                    }
                    else if ((display.MyID == GNSS_Display_ID.GNSS_ANTENNA_TILT_GRAPHIC) && useTilt == true)
                    {
                        display.ShowPositionTilt(c, pointisrecent, alongCrossPitchRoll_C, tilt);
                    }
                    else
                    {
                        display.ShowPosition(c, pointisrecent);
                    }
                }
            }
        }

        /// <summary>
        /// Handles an accepted fix: without averaging it only refreshes the displays; with
        /// averaging it folds the fix into the running mean, keeps the worst quality figures and
        /// checks whether the epoch target is met.
        /// </summary>
        protected void UpdatePositionTilt(bool useTilt, float[] alongCrossPitchRoll, coord c, PosAcceptability posAcceptability, earthcoord e)
        {
            bool averaged = averaging;
            if (!averaged)
            {
                UpdateWholeDisplayList(useTilt, alongCrossPitchRoll, c);
                return;
            }
            _diagnostics.GNSSDiagnostics("UpdatePosition Averaging: ", posAcceptability.ToString());
            int avesize = _gnssDriverModel.MeasureModeSettings.gpscoll_count;
            // The first epoch seeds the averages and the worst-case figures from this fix,
            // discarding whatever earlier averaging left behind.
            if (avesize == 0)
            {
                avecoord.copyfrom(c);
                aveEarth.copyfrom(e);
                _worstSvsUsed = node.grec.svsused;
                _worstHdop = node.grec.hdop;
                _worstPdop = node.grec.pdop;
                _worstRms1D = node.grec.rms1D;
                _worstRms2D = node.grec.rms2D;
                _worstRms3D = node.grec.rms3D;
            }
            else
            {
                // Incremental mean over gpscoll_count previous epochs: new = (sample + old × n) /
                // (n + 1). With n = 2, a mean x of 10 and a new x of 13 give (13 + 20) / 3 = 11.
                avecoord.x = ((c.x + (avecoord.x * _gnssDriverModel.MeasureModeSettings.gpscoll_count)) / (_gnssDriverModel.MeasureModeSettings.gpscoll_count + 1));
                avecoord.y = ((c.y + (avecoord.y * _gnssDriverModel.MeasureModeSettings.gpscoll_count)) / (_gnssDriverModel.MeasureModeSettings.gpscoll_count + 1));
                avecoord.z = ((c.z + (avecoord.z * _gnssDriverModel.MeasureModeSettings.gpscoll_count)) / (_gnssDriverModel.MeasureModeSettings.gpscoll_count + 1));
                aveEarth.lat = ((e.lat + (aveEarth.lat * _gnssDriverModel.MeasureModeSettings.gpscoll_count)) / (_gnssDriverModel.MeasureModeSettings.gpscoll_count + 1));
                aveEarth.lon = ((e.lon + (aveEarth.lon * _gnssDriverModel.MeasureModeSettings.gpscoll_count)) / (_gnssDriverModel.MeasureModeSettings.gpscoll_count + 1));
                aveEarth.alt = ((e.alt + (aveEarth.alt * _gnssDriverModel.MeasureModeSettings.gpscoll_count)) / (_gnssDriverModel.MeasureModeSettings.gpscoll_count + 1));
                // Worst-case figures: the fewest satellites used and the largest DOP and RMS
                // values seen over the averaged epochs.
                _worstSvsUsed = Math.Min(_worstSvsUsed, node.grec.svsused);
                _worstHdop = Math.Max(_worstHdop, node.grec.hdop);
                _worstPdop = Math.Max(_worstPdop, node.grec.pdop);
                _worstRms1D = Math.Max(_worstRms1D, node.grec.rms1D);
                _worstRms2D = Math.Max(_worstRms2D, node.grec.rms2D);
                _worstRms3D = Math.Max(_worstRms3D, node.grec.rms3D);

            }
            // The count is incremented before the target check, so with a target of 5 the fifth
            // accepted fix stops averaging. The test is equality, so it only fires on the epoch
            // where the count matches the target exactly; SurePoint mode uses gpscoll_comp_epochs,
            // other modes gpscoll_ave_epochs.
            _gnssDriverModel.MeasureModeSettings.gpscoll_count++;
            if (collectionMode == CollectionMode.SurePoint
                && _gnssDriverModel.MeasureModeSettings.gpscoll_count == _gnssDriverModel.MeasureModeSettings.gpscoll_comp_epochs)
            {
                StopAveragingUseData();
            }
            else if (collectionMode != CollectionMode.SurePoint
                && _gnssDriverModel.MeasureModeSettings.gpscoll_count == _gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs)
            {
                StopAveragingUseData();
            }
            else UpdateAveraging();

            // The displays are refreshed after StopAveragingUseData or UpdateAveraging, with the
            // count already incremented.
            UpdateWholeDisplayList(useTilt, alongCrossPitchRoll, c);
        }

        /// <summary>
        /// Publishes deviceInfo to every device-info observer on the main thread; one try wraps the
        /// whole loop, so the first observer that throws stops the rest, and only the message is
        /// traced.
        /// </summary>
        public void SendDeviceInfoToInfoDialog()
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(new System.Action(delegate
            {
                try
                {
                    foreach (IObserver<DeviceInfo> item in _deviceInfoObservers)
                    {
                        item.OnNext(deviceInfo);
                    }
                }
                catch (Exception exc) { Trace.WriteLine(exc.Message); }
            }));
        }
        /// <summary>
        /// Queues the RTK correction age for UpdateRTKageValueAction on the main thread and returns
        /// at once.
        /// </summary>
        protected void UpdateRTKageValue(double RTKage)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(new System.Action(delegate
            {
                UpdateRTKageValueAction(RTKage);
            }));
        }
        protected void UpdateRTKageValueAction(double RTKage)
        {
        }

        /// <summary>
        /// Queues a DOP value of the given type for UpdateDOPValueAction on the main thread and
        /// returns at once.
        /// </summary>
        protected void UpdateDOPValue(double dopval, gpsdoptype doptype)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(new System.Action(delegate
            {
                UpdateDOPValueAction(dopval, doptype);
            }));
        }
        protected void UpdateDOPValueAction(double dopval, gpsdoptype doptype)
        {
            try
            {
                foreach (var display in DisplayClients)
                {
                    if (display != null)
                    {
                        // A display takes DOP values only if its Usage has every bit of DOP set;
                        // an exception from one display is logged and ends the loop for the rest.
                        if (((display.Usage) & (GNSS_Display_usage.DOP)) == (GNSS_Display_usage.DOP))
                        {
                            display.ShowDOP(dopval, doptype);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex, "");
            }
        }
        /// <summary>
        /// On the main thread, sends the 1D, 2D and 3D RMS values to each display whose Usage has
        /// every bit of CombinedRMS. There is no try here, so an exception from a display is not
        /// caught by this method.
        /// </summary>
        protected void UpdateCombinedRMSValue(double RMS1D, double RMS2D, double RMS3D)
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(new System.Action(delegate
            {
                foreach (var display in DisplayClients)
                {
                    if (display != null)
                    {
                        if (((display.Usage) & (GNSS_Display_usage.CombinedRMS)) == (GNSS_Display_usage.CombinedRMS))
                        {
                            display.ShowCombinedRMS(RMS1D, RMS2D, RMS3D);
                        }
                    }
                }
            }));
        }
    }
}
