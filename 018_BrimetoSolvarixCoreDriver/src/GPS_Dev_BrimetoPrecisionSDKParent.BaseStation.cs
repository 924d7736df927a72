/*
 * Manages the GNSS receiver's base station and the tilt-compensated positioning stream within the
 * device driver. StartBaseStation with coordinate models checks its inputs, derives a coordinate
 * from the earth position and stores the base fields. It then calls the parameterless overload,
 * which starts the radio sequence for the configured radio and stops the GPS.
 * GetBaseStationInformations later builds a translated text report from those stored fields.
 * Tilted measurement moves the OnNewPositioningObservation subscription from the normal
 * positioning stream to tiltedMeasurement and back. Each observation is copied into
 * PostionDevice_SSINewPositioningObservationEventArgs on the main thread and then written into
 * node.grec by HandleGTMTLessEventReceived.
 */
using System;

using System.IO;
using Xamarin.Essentials;
using Brimeto.Licensing.Portable;
using System.Linq;
using Brimeto.Ssi.Interfaces.Gnss.Diagnostics;
using Brimeto.Ssi.Interfaces.Gnss.StopAndGo;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.ReferenceStation;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Driver
{
	public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        #region Diagnostics

        /// <summary>
        /// Writes Base Diagnostics to log
        /// </summary>
        public override string GetBaseStationInformations()
        {
            #region Variables
            // Filled by the lookup inside the if condition below, so it is only read after that
            // call.
            string ns2bpointname;
            string strdistunit;
            double optionalantht = 0;
            #endregion
            // The report grows line by line through string concatenation, and every value line
            // ends in "\n".
            string diag = String.Empty;
            diag += LanguageManager.GetTrText("_BaseConfigured") + ": \n";
                
                    // Looks up a point name for the stored BaseIndex; when it returns null or
                    // empty, only the translated label is appended.
                    if (!string.IsNullOrEmpty(ns2bpointname = _intaface.Store.GetPointDataFromNodeIndexOrResectionFixed(BaseIndex, true, false)))
                    {
                        diag += LanguageManager.GetTrText("_gfxPoint") + ": " + ns2bpointname + "\n";
                    }
                    else { diag += LanguageManager.GetTrText("_gfxPoint") + ": ";  }
                    // Built once with a leading space and then appended after every length value
                    // below, so all of them share one unit label.
                    strdistunit = " " + SolvarixString.getunitsShort(_unitsModel.distanceunit);
     
                    // Reads BaseENL, so the values come from the last successful StartBaseStation
                    // with models and are printed with three decimals.
                    diag += "- " + LanguageManager.GetTrText("_Easting")  + ": " + BaseENL.E.ToString("F3") + strdistunit + "\n";
                    diag += "- " + LanguageManager.GetTrText("_Northing")  + ": " + BaseENL.N.ToString("F3") + strdistunit + "\n";
                    diag += "- " + LanguageManager.GetTrText("_gl_Height") + ": " + BaseENL.L.ToString("F3") + strdistunit + "\n";
           

                        // Adds the configured base antenna height and the antenna offset, for
                        // example 1.800 + 0.050 giving "1.850" plus the unit.
                        optionalantht = (_gnssDriverModel.gpsbaseantht + _gnssDriverModel.AntennaHeightOffsetMetres);
                        diag += "- " + LanguageManager.GetTrText("GNSSPicker_Antenna") + ": " + optionalantht.ToString("F3") + strdistunit + "\n";
                        diag += "\n";

                        diag += LanguageManager.GetTrText("_S9_Radio") + " " + LanguageManager.GetTrText("_Parameters") + ": \n";

                        diag += "- " + LanguageManager.GetTrText("_S9_Radio") + ": " + _gnssDriverModel.BaseRadioParams.radioType + "\n";
                        // Channel and frequency lines appear only for the internal radio, and the
                        // frequency line only when BaseFrequency is above zero.
                        if (_gnssDriverModel.BaseRadioParams.UseInternal)
                        {

                            diag += "- " + LanguageManager.GetTrText("_S9_Channel") + ": " + _gnssDriverModel.BaseRadioParams.channel + "\n";
                            if(BaseFrequency>0)
                            diag += "- " + LanguageManager.GetTrText("_S9_Frequency") + ": " + BaseFrequency.ToString("F3") + " Mhz\n";

                        }
                        diag += "- " + LanguageManager.GetTrText("Stream") + ": " + BaseStream + "\n";
                 
             return diag;
        }
        #endregion

        #region Start/Stop Normal Operations
        /// <summary>
        /// Return codes: 1 for a null model or a negative index, 2 for a negative antenna height or
        /// no stream, 3 when ComparePositions reports true. Otherwise the result of the
        /// parameterless overload is returned, and 0 means no error there.
        /// </summary>
        public override int StartBaseStation(Storage.Core.Model.EarthCoordinateModel baseEarthCoordinateModel, Storage.Core.Model.CoordinateModel baseCoordinateModel, int baseIndex)
        {

            if (baseEarthCoordinateModel == null) return 1;
            if (baseCoordinateModel == null) return 1;
            if (baseIndex < 0) return 1;

            if (_gnssDriverModel.gpsbaseantht < 0) { return 2; }

            // A base needs a stream type to send on, so none stops the start before any state is
            // changed.
            if (_gnssDriverModel.BaseRadioParams.stream == Brimeto.Solvarix.Core.Model.TypesAndEnums.streamtype.none)
                return 2;

            // Derives a coordinate from the earth coordinate with the active coordinate system; it
            // is used below both for the comparison and as a source of height.
            var wgs84 = _intaface.CoordinateSystem.DeriveCoordFromWGS84(Parser.Parse(baseEarthCoordinateModel));


            if (ComparePositions(Parser.Parse(wgs84), baseCoordinateModel))
                return 3;

            // A height under 0.001 (zero or negative included) is replaced by the derived z, and
            // this changes the caller's model; for example, Z = 0 takes wgs84.z.
            if (baseCoordinateModel.Z < 0.001) { baseCoordinateModel.Z = wgs84.z; }
            // The base fields are stored only after every check has passed, so a rejected start
            // leaves the previous base values in place for the report.
            BaseENL.copyfrom(Parser.Parse(baseCoordinateModel));

            BaseWGS84.copyfrom(Parser.Parse(baseEarthCoordinateModel));
            BaseWGS84valid = true;
            BaseIndex = baseIndex;
            BaseAntHt = _gnssDriverModel.gpsbaseantht;
            BaseStream = _gnssDriverModel.BaseRadioParams.stream;

            // Positions are logged with 20 decimals so that the exact stored values can be
            // compared in the log.
            diagnostics.GNSSDiagnostics("StartBaseStation(BaseStartEventArgs e)");
            diagnostics.GNSSDiagnostics("BaseWGS84.lat=" + BaseWGS84.lat.ToString("F20"));
            diagnostics.GNSSDiagnostics("BaseWGS84.lon=" + BaseWGS84.lon.ToString("F20"));
            diagnostics.GNSSDiagnostics("BaseWGS84.alt=" + BaseWGS84.alt.ToString("F20"));
            diagnostics.GNSSDiagnostics("BaseIndex=" + BaseIndex.ToString());
            diagnostics.GNSSDiagnostics("BaseAntHt=" + BaseAntHt.ToString("F3"));
            diagnostics.GNSSDiagnostics("BaseStream=" + BaseStream.ToString());
            diagnostics.GNSSDiagnostics("BaseWGS84valid=" + BaseWGS84valid.ToString());

            return StartBaseStation();
        }

        protected override int StartBaseStation()
        {
            // Stays 0 when the radio parameters are invalid or the radio type matches neither
            // case, so no radio is started and no error is reported.
            int gpserror = 0;

            //Figure out type of Radio
            if (_gnssDriverModel.BaseRadioParams.RadioParametersValid())
            {
                // Both radio types use 460800 baud and no parity; they differ only in the first
                // flag and in the fourth argument (0 versus 1).
                switch (_gnssDriverModel.BaseRadioParams.radioType)
                {
                    case Brimeto.Solvarix.Core.Model.TypesAndEnums.radiotype.internal_radio: gpserror = SequenceBaseStartupRadio(true, baudratemodes.br_460800, paritymodes.parity_none, 0, _gnssDriverModel.BaseRadioParams.channel); break;
                    case Brimeto.Solvarix.Core.Model.TypesAndEnums.radiotype.pacificcrestUSA: gpserror = SequenceBaseStartupRadio(false, baudratemodes.br_460800, paritymodes.parity_none, 1, _gnssDriverModel.BaseRadioParams.channel); break;
                }
                
            }


            //Don't show the list of devices if we have started the base..We know what device we're using as the base
            getInfo = true;
            // getInfo is true only for the duration of this call and is reset at once, so later
            // StopGPS calls see it false. The result of StopGPS does not change the returned code.
            StopGPS(false);
            getInfo = false;
            return gpserror;
        }
        #endregion

        #region Start/Stop Normal Operations
        /// <summary>
        /// StartTiltedMeasurement: Inputs: none; Outputs: bool: false = not able to start
        /// </summary>
        protected override bool StartTiltedMeasurement()
        {
            // Without a magnetometer nothing is subscribed and the normal stream stays attached.
            if (!supportsMagnetometer) { return false; }
            // Restarting clears the old subscriptions first, so OnNewPositioningObservation is
            // never attached to tiltedMeasurement twice and each fix is not reported twice.
            if (tiltedMeasurementRunning) { StopTiltedMeasurement(); }
            try
            {
                // Set before subscribing, so the catch can reset it along with the subscriptions
                // when any step fails.
                tiltedMeasurementRunning = true;
                // The normal stream is detached before the tilt stream is attached, so fixes come
                // from only one source at a time. If a step fails, the catch detaches the tilt
                // stream and re-attaches the normal one so positions keep flowing.
                positioning.NewPositioningObservations -= OnNewPositioningObservation;
                tiltedMeasurement.StreamingStateChanged += OnStreamingStateChanged;               
                tiltedMeasurement.NewPositioningObservations += OnNewPositioningObservation;
                // Started last, so its observations already find the handler attached.
                tiltedMeasurement.StartPositioning();
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "");
                // An exception whose message contains that code also shows a calibration notice in
                // the top message strip, in addition to the log entry.
                if (e.Message.Contains("3010")) { SecureTopMessageStripEvent("Sensor needs calibration", true, 3000, true); }
                tiltedMeasurementRunning = false;
                // The detach is guarded because the catch may run before tiltedMeasurement has any
                // subscriptions to undo.
                if (tiltedMeasurement != null)
                {
                    tiltedMeasurement.StreamingStateChanged -= OnStreamingStateChanged;
                    tiltedMeasurement.NewPositioningObservations -= OnNewPositioningObservation;
                }
                // Re-attaching here restores the normal stream, which was detached in the try
                // block, and false tells the caller that tilt is not running.
                positioning.NewPositioningObservations += OnNewPositioningObservation;
                return false;
            }

            return true; 
        }

        /// <summary>
        /// StopTiltedMeasurement: Inputs: none; Outputs: bool: 'false' means it was not running
        /// </summary>
        protected override bool StopTiltedMeasurement()
        {
            if (!supportsMagnetometer) { return false; }

            if (tiltedMeasurementRunning == false) { return false; }
            // Cleared before the try, so a failed stop still leaves the state at "not running" and
            // a later StartTiltedMeasurement does not call this again.
            tiltedMeasurementRunning = false;

            bool stopped = true;
            try
            {
                tiltedMeasurement.StreamingStateChanged -= OnStreamingStateChanged;
                tiltedMeasurement.NewPositioningObservations -= OnNewPositioningObservation;
                // The normal stream is re-attached before StopPositioning, so positions keep
                // flowing even when stopping throws and false is returned.
                positioning.NewPositioningObservations += OnNewPositioningObservation;
                tiltedMeasurement.StopPositioning();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                stopped = false;
            }
            return stopped;
        }

        /// <summary>
        /// The solution type as text and as the quality number it is stored under (the GpsQuality
        /// value, as a string), the way a streamed position carries it.
        /// </summary>
        private static Tuple<string, string> text_int_convert(SolutionType solutionType)
        {
            // Item1 is the enum name and Item2 the integer of the mapped GpsQuality as a string;
            // for example, Float gives "Float" and the number of GpsQuality.Float.
            GpsQuality quality;
            switch (solutionType)
            {
                case SolutionType.StandAlone:
                    quality = GpsQuality.GPS;
                    break;
                case SolutionType.Dgps:
                    quality = GpsQuality.DGPS;
                    break;
                case SolutionType.Float:
                    quality = GpsQuality.Float;
                    break;
                case SolutionType.Fixed:
                    quality = GpsQuality.Fixed;
                    break;
                case SolutionType.SingleFreqFixed:
                    quality = GpsQuality.SingleFreq_Fixed;
                    break;
                case SolutionType.Ppp:
                    quality = GpsQuality.PrecisePositioningService;
                    break;
                case SolutionType.RtxConverged:
                    quality = GpsQuality.RTXconverged;
                    break;
                case SolutionType.RtxFixed:
                    quality = GpsQuality.RTXfixed;
                    break;
                case SolutionType.RtxConvergedAndFixed:
                    quality = GpsQuality.Rtx_ConvergedAndFixed;
                    break;
                // RtxGmSl is reported as Hybrid_Float, and any value not listed falls to INVALID.
                case SolutionType.RtxGmSl:
                    quality = GpsQuality.Hybrid_Float;
                    break;
                default:
                    quality = GpsQuality.INVALID;
                    break;
            }
            return Tuple.Create(solutionType.ToString(), ((int)quality).ToString());
        }

        /// <summary>
        /// Takes a streamed position into the current node and reports it, as the observation path
        /// of the tilted measurement does without tilt: the WGS84 position brought down by the
        /// antenna height, the quality, satellites, DOPs, precisions and correction age.
        /// </summary>
        private void HandleGTMTLessEventReceived(object sender, string timestamp, double latitude, double longitude, double height,
            StreamingPosOrNMEA posType, string solutionText, string solutionQuality, ushort numSVs, double ellipsoidValue,
            double differentialAge, double precisionLatitude, double precisionLongitude, double precisionHeight,
            double pdopValue, double hdopValue, double vdopValue)
        {
            try
            {
                int quality;
                // Parses the number produced by text_int_convert back into GpsQuality, and a
                // non-numeric string gives INVALID.
                node.grec.quality = int.TryParse(solutionQuality, out quality) ? (GpsQuality)quality : GpsQuality.INVALID;
                node.grec.svsused = numSVs;
                rtkage = differentialAge;

                // Each DOP is stored both on the driver and on the node record, then passed on for
                // display.
                hdop = (node.grec.hdop = hdopValue);
                vdop = (node.grec.vdop = vdopValue);
                pdop = (node.grec.pdop = pdopValue);
                UpdateDOPValue(node.grec.hdop, gpsdoptype.hdop);
                UpdateDOPValue(node.grec.vdop, gpsdoptype.vdop);
                UpdateDOPValue(node.grec.pdop, gpsdoptype.pdop);

                // Combines the two horizontal precisions; for example 0.03 and 0.04 give 0.05, and
                // with a height precision of 0.12 rms3D is sqrt(0.0144 + 0.0025) = 0.13.
                double horizontal = Math.Sqrt(precisionLatitude * precisionLatitude + precisionLongitude * precisionLongitude);
                node.grec.rms1D = precisionHeight;
                node.grec.rms2D = horizontal;
                node.grec.rms3D = Math.Sqrt(precisionHeight * precisionHeight + horizontal * horizontal);

                node.grec.wgs84.lon = longitude;
                node.grec.wgs84.lat = latitude;
                node.grec.wgs84.alt = height;
                node.grec.geoidsep = 0.0;
                node.grec.antht = _gnssDriverModel.TotalRoverAntennaHeight;
                node.grec.antvoff = _gnssDriverModel.AntennaHeightOffsetMetres;
                // The reported height is at the antenna, so the total rover antenna height is
                // taken off; for example, 100.000 − 1.800 = 98.200.
                node.grec.wgs84.alt = node.grec.wgs84.alt - node.grec.antht;
                // Only an exact zero in latitude, longitude and height together marks the
                // coordinate invalid.
                node.grec.validcoord = !(latitude.Equals(0.0) && longitude.Equals(0.0) && height.Equals(0.0));
                node.grec.withinlimits = true;
                node.grec.baseid = referenceID;
                node.grec.CorrectionMode = CorrectionParams.mode;

                // The position and fix type are pushed only when there is a coordinate, a valid
                // quality and at least one satellite.
                if (!node.grec.wgs84.isEmpty() && node.grec.quality != GpsQuality.INVALID && node.grec.svsused > 0)
                {
                    UpdatePosition(node.grec.wgs84, solutionText, false, new float[] { 0f, 0f, 0f, 0f });
                    UpdateFixType(node.grec.quality, node.grec.fixtype);
                }

                // The satellite count or correction mode is refreshed only while the driver is
                // running and no other process is running.
                if (!RunningProcess && Running)
                {
                    UpdateSatCountOrCorrectionMode(node.grec.CorrectionMode, node.grec.quality, node.grec.svsused);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so one bad fix does not stop the event
                // stream.
                diagnostics.GNSSDiagnostics(ex, "HandleGTMTLessEventReceived failed");
            }
        }

        /// <summary>
        /// The handler queues its work on the main thread and returns at once, so the node record
        /// and the shared event fields are written only from that thread.
        /// </summary>
        private void OnNewPositioningObservation(object sender, PositioningObservationEventArgs e) => MainThread.BeginInvokeOnMainThread(() =>
        {
            foreach (var positioningObservation in e.PositioningObservations)
            {
                // Reset for every fix, so a type from an earlier fix does not carry over.
                PostionDevice_SSINewPositioningObservationEventArgs.ev_posType = StreamingPosOrNMEA.Normal;

                // A fix with a missing value is skipped and the batch goes on with the next one; a
                // fix without a differential age (no corrections) takes the no-corrections age 99.9.
                if (positioningObservation.Wgs84Position.Latitude == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_latitude = (double)positioningObservation.Wgs84Position.Latitude;

                if (positioningObservation.Wgs84Position.Longitude == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_longitude = (double)positioningObservation.Wgs84Position.Longitude;

                if (positioningObservation.Wgs84Position.HeightAboveWgs84 == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_height = (double)positioningObservation.Wgs84Position.HeightAboveWgs84;

                // text_int_convert runs once for the text and once for the number, and both
                // results come from the same mapping.
                PostionDevice_SSINewPositioningObservationEventArgs.gpstypetext = text_int_convert(positioningObservation.SolutionType).Item1;
                PostionDevice_SSINewPositioningObservationEventArgs.gpstypeshorttext = text_int_convert(positioningObservation.SolutionType).Item2;

                if (positioningObservation.Wgs84Position.InverseFlattening == null) { continue; }
                // Like the other required values, a missing InverseFlattening skips this fix
                // before the handler is called.
                PostionDevice_SSINewPositioningObservationEventArgs.ev_ellhgt = (double)positioningObservation.Wgs84Position.InverseFlattening;

                if (positioningObservation.NumberOfSatellites == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.numSVs = (ushort)positioningObservation.NumberOfSatellites;

                PostionDevice_SSINewPositioningObservationEventArgs.ev_differentialAge = positioningObservation.DifferentialAge ?? 99.9;

                if (positioningObservation.HorisontalStandardDeviation == null) { continue; }
                // One horizontal deviation fills both the latitude and longitude precision, so the
                // handler's horizontal value becomes sd × √2; for example, 0.02 gives about
                // 0.0283.
                PostionDevice_SSINewPositioningObservationEventArgs.ev_precislat = PostionDevice_SSINewPositioningObservationEventArgs.ev_precislon = (double)positioningObservation.HorisontalStandardDeviation;

                if (positioningObservation.VerticalStandardDeviation == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_precishgt = (double)positioningObservation.VerticalStandardDeviation;

                if (positioningObservation.PDOP == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_PDOP = (double)positioningObservation.PDOP;

                if (positioningObservation.HDOP == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_HDOP = (double)positioningObservation.HDOP;

                if (positioningObservation.VDOP == null) { continue; }
                PostionDevice_SSINewPositioningObservationEventArgs.ev_VDOP = (double)positioningObservation.VDOP;

                // The timestamp is the local clock at handling time in HH:mm:ss.ff, not a time
                // from the observation.
                PostionDevice_SSINewPositioningObservationEventArgs.strTimestamp = string.Format("{0:HH:mm:ss.ff}", DateTime.Now);



                // A Novatel position type ends the whole batch, not just this fix.
                if (PostionDevice_SSINewPositioningObservationEventArgs.ev_posType == StreamingPosOrNMEA.Novatel)
                {
                    return;
                }

                // Passes this as the sender and hands on the values gathered above in the
                // handler's parameter order.
                HandleGTMTLessEventReceived(this, PostionDevice_SSINewPositioningObservationEventArgs.strTimestamp, PostionDevice_SSINewPositioningObservationEventArgs.ev_latitude,
                                            PostionDevice_SSINewPositioningObservationEventArgs.ev_longitude, PostionDevice_SSINewPositioningObservationEventArgs.ev_height,
                                            PostionDevice_SSINewPositioningObservationEventArgs.ev_posType, PostionDevice_SSINewPositioningObservationEventArgs.gpstypetext, PostionDevice_SSINewPositioningObservationEventArgs.gpstypeshorttext, PostionDevice_SSINewPositioningObservationEventArgs.numSVs,
                                            PostionDevice_SSINewPositioningObservationEventArgs.ev_ellhgt, PostionDevice_SSINewPositioningObservationEventArgs.ev_differentialAge,
                                            PostionDevice_SSINewPositioningObservationEventArgs.ev_precislat, PostionDevice_SSINewPositioningObservationEventArgs.ev_precislon, PostionDevice_SSINewPositioningObservationEventArgs.ev_precishgt,
                                            PostionDevice_SSINewPositioningObservationEventArgs.ev_PDOP, PostionDevice_SSINewPositioningObservationEventArgs.ev_HDOP, PostionDevice_SSINewPositioningObservationEventArgs.ev_VDOP);
            }

        });
        #endregion
    }
}
