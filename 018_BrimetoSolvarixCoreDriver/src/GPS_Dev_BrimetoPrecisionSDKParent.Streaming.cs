/*
 * Connects the receiver SDK's positioning, satellite, survey, correction and datum-grid services
 * to this device parent's shared state. The start and stop helpers set up positioning, with motion
 * state and a 1 Hz rate where the receiver supports them, and restart satellite streaming,
 * clearing IsBusy in finally blocks. SDK events arrive on SDK threads, so each On... handler only
 * passes its arguments to the app's main thread with MainThread.BeginInvokeOnMainThread. There a
 * matching handler updates shared fields such as satsmem, referenceID, referenceName and
 * receivedBytes. RTCM grid residual messages are copied into a DatumRTCMResGrid and handed to the
 * online transformation, and its file name is stored once it reports itself initialised.
 */
namespace Brimeto.Solvarix.Core.Driver;

using System;
using System.Linq;
using System.Threading;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Xamarin.Essentials;

public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
{
    /// <summary>
    /// Falls back to PhaseCenter when the device info or its GNSS part is missing; only the four
    /// antenna type codes in the switch give ARPtoAP, and any other code, e.g. 100, gives
    /// PhaseCenter.
    /// </summary>
    public MeasurementMethod GetAntennaMeasurementMethod()
    {
        if (deviceInfo == null)
        {
            return MeasurementMethod.PhaseCenter;
        }

        if (deviceInfo.GNSS == null)
        {
            return MeasurementMethod.PhaseCenter;
        }

        return deviceInfo.GNSS.AntennaType switch
        {
            146 or 549 or 610 or 670 => MeasurementMethod.ARPtoAP,
            _ => MeasurementMethod.PhaseCenter
        };
    }

    /// <summary>
    /// True only when GPS_model() reports the internal R10 model value.
    /// </summary>
    private bool IsR10()
    {
        if (GPS_model() == Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_Model_DataTypes_AllTypes_Brimeto_R10_Internal)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An enable value of 0 stops positioning and any other value starts it; a null positioning
    /// service returns false before anything is logged as stopped or started.
    /// </summary>
    private bool SetStreamingPositioning(int enable, workingmode workMode)
    {
        diagnostics.GNSSDiagnostics("Setting StartStreamingPositioning start");
        if (positioning == null)
        {
            return false;
        }

        bool started = false;
        // The stop path returns true even when StopPositioning throws, because the exception is
        // only logged.
        if (enable == 0)
        {
            diagnostics.GNSSDiagnostics("Setting StartStreamingPositioning stop");
            try
            {
                positioning.StopPositioning();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "Setting StartStreamingPositioning stop exception");
            }

            diagnostics.GNSSDiagnostics("Setting StartStreamingPositioning done");
            return true;
        }

        // Settings are collected only for the parameters the receiver reports as supported. Each
        // sits in its own try, so a failure in one still lets the other and the start go ahead,
        // possibly with an empty settings collection.
        var positioningSettings = new PositioningSettings();
        try
        {
            if (positioning.IsSupported(PositioningParameterType.MotionState))
            {
                var positioningParameterMotionState =
                    (IPositioningParameterMotionState)positioning.CreatePositioningParameter(PositioningParameterType.MotionState);
                // Only workingmode.Static maps to MotionState.Static; every other working mode is
                // sent as Kinematic.
                switch (workMode)
                {
                    case workingmode.Static:
                        positioningParameterMotionState.State = MotionState.Static;
                        break;
                    default:
                        positioningParameterMotionState.State = MotionState.Kinematic;
                        break;
                }

                positioningSettings.Add(positioningParameterMotionState);
                diagnostics.GNSSDiagnostics("Setting StartStreamingPositioning positioningParameterMotionState");
            }
        }
        catch (Exception ex2)
        {
            diagnostics.GNSSDiagnostics(ex2, "");
        }

        try
        {
            if (positioning.IsSupported(PositioningParameterType.PositionRate))
            {
                var positioningParameterRate =
                    (IPositioningParameterRate)positioning.CreatePositioningParameter(PositioningParameterType.PositionRate);
                // The rate is fixed at 1 Hz whatever the working mode.
                positioningParameterRate.Rate = PositionRate.Hz1;
                positioningSettings.Add(positioningParameterRate);
                diagnostics.GNSSDiagnostics("Setting StartStreamingPositioning PositionRate");
            }
        }
        catch (Exception ex3)
        {
            diagnostics.GNSSDiagnostics(ex3, "");
        }

        try
        {
            positioning.StartPositioning(positioningSettings);
            diagnostics.GNSSDiagnostics("Start positioning streaming OK");
            started = true;
        }
        catch (Exception ex4)
        {
            if (enable == 0)
            {
                diagnostics.GNSSDiagnostics(ex4, "Stop positioning failed");
            }
            else
            {
                diagnostics.GNSSDiagnostics(ex4, "Start positioning failed");
            }

            started = false;
        }
        finally
        {
            // Runs for start attempts only, whether StartPositioning succeeded or threw; the
            // enable == 0 path has already returned above.
            IsBusy = false;
        }

        diagnostics.GNSSDiagnostics("Setting StartStreamingPositioning done");
        return started;
    }

    /// <summary>
    /// Starting first stops any stream that is not Stopped, waits half a second, then begins an
    /// asynchronous start whose completion lands in OnSatelliteStreamingStarted. Stopping calls
    /// StopSatelliteStreaming directly. A null satellites service returns without touching IsBusy.
    /// </summary>
    private void SetSatelliteStreaming(bool start)
    {
        if (satellites == null)
        {
            return;
        }

        try
        {
            if (start)
            {
                diagnostics.GNSSDiagnostics("Start satellite streaming: CurrentStreamingState=" +
                                   satellites.CurrentStreamingState.ToString());
                // The inner try keeps a failing stop from preventing the restart that follows.
                try
                {
                    if (satellites.CurrentStreamingState != StreamingState.Stopped)
                    {
                        satellites.StopSatelliteStreaming();
                    }
                }
                catch (Exception ex)
                {
                    diagnostics.GNSSDiagnostics(ex, "Stop satellite streaming failed");
                }

                // Blocks the calling thread for 500 ms between the stop and the new start request.
                Thread.Sleep(500);
                satellites.BeginStartSatelliteStreaming(OnSatelliteStreamingStarted);
                // Skips the stop call below; the finally still clears IsBusy, before the
                // asynchronous start has completed.
                return;
            }

            diagnostics.GNSSDiagnostics("Stop satellite streaming");
            satellites.StopSatelliteStreaming();
        }
        catch (Exception ex2)
        {
            diagnostics.GNSSDiagnostics(ex2, "Start|Stop satellite streaming failed");
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// EndStartSatelliteStreaming completes the asynchronous start and raises any start error here.
    /// The "OK" line is logged before that call, so it appears even when the failure message
    /// follows.
    /// </summary>
    private void OnSatelliteStreamingStarted(IAsyncResult result)
    {
        try
        {
            diagnostics.GNSSDiagnostics("Start satellite streaming OK");
            satellites.EndStartSatelliteStreaming(result);
        }
        catch (Exception ex)
        {
            diagnostics.GNSSDiagnostics(ex, "Start satellite streaming failed");
        }
    }

    /// <summary>
    /// Raised on an SDK thread; the work is moved to the main thread, where satsmem and the skyplot
    /// are updated.
    /// </summary>
    private void OnSatelliteUpdate(object sender, SatelliteUpdateEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(delegate { OnNewSatelliteObservations(sender, e); });
    }

    /// <summary>
    /// Rebuilds satsmem on every update: it adds one satrec for each satellite whose Constellation
    /// is non-zero, with elevation and azimuth converted from radians to degrees. It also counts
    /// satellites per system for one diagnostic line.
    /// </summary>
    private void OnNewSatelliteObservations(object sender, SatelliteUpdateEventArgs e)
    {
        try
        {
            int gpsCount = 0;
            int glonassCount = 0;
            int galileoCount = 0;
            int otherCount = 0;
            int sbasCount = 0;
            int qzssCount = 0;
            int beidouCount = 0;
            ISatelliteContainer satelliteContainer = e.SatelliteContainer;
            if (satelliteContainer == null)
            {
                // A null container returns before the clear, so the previous satellite list stays
                // in satsmem.
                return;
            }

            satsmem.Clear();
            foreach (ISatellite item in from r in satelliteContainer.Satellites where r.Constellation != 0 select r)
            {
                satrec satrec = new satrec();
                satrec.satno = item.Number;
                satrec.elevation = SolvarixUnits.RadiansToDegrees(item.Elevation);
                satrec.azimuth = SolvarixUnits.RadiansToDegrees(item.Azimuth);
                satrec.sigtonoise = item.SNR1;
                // SNR1 values below 0.1 count as absent, and SNR2 is used instead; e.g. SNR1 0 and
                // SNR2 38 store 38.
                if (satrec.sigtonoise < 0.1)
                {
                    satrec.sigtonoise = item.SNR2;
                }

                satrec.used = item.Used;
                // Satellite types not listed keep the default satrec.type and are still added, but
                // are counted in no total; Omnistar is counted under ETC.
                switch (item.SatelliteType)
                {
                    case SatelliteType.Gps:
                        satrec.type = sattype.gps;
                        gpsCount++;
                        break;
                    case SatelliteType.Glonass:
                        satrec.type = sattype.glonass;
                        glonassCount++;
                        break;
                    case SatelliteType.Galileo:
                        satrec.type = sattype.galileo;
                        galileoCount++;
                        break;
                    case SatelliteType.Beidou:
                        satrec.type = sattype.beidou;
                        beidouCount++;
                        break;
                    case SatelliteType.Omnistar:
                        satrec.type = sattype.omnistar;
                        otherCount++;
                        break;
                    case SatelliteType.Sbas:
                        satrec.type = sattype.SBAS_WAAS;
                        sbasCount++;
                        break;
                    case SatelliteType.Qzss:
                        satrec.type = sattype.qzss;
                        qzssCount++;
                        break;
                }

                satsmem.Add(satrec);
            }

            diagnostics.GNSSDiagnostics(" GPS: " + gpsCount + " GLN: " + glonassCount + " GAL: " + galileoCount + " BEI: " +
                               beidouCount + " QZS: " + qzssCount + " SBAS: " + sbasCount + " ETC: " + otherCount);
            // The skyplot is refreshed only while it is active and no process is running; satsmem
            // is updated either way.
            if (skyplotactive && !RunningProcess)
            {
                UpdateSats(satsmem, sattype.NonSat, IgnoreSVSwithSNR0, (float)pdop);
            }
        }
        catch (Exception ex)
        {
            diagnostics.GNSSDiagnostics(ex, "OnNewSatelliteObservations");
        }
    }

    private void OnSurveyStateChanged(object sender, SurveyStateChangedEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(delegate { HandleSurveyStateChanged(sender, e); });
    }

    /// <summary>
    /// Only Stopped clears the reference station fields; Unknown returns early, and other states
    /// leave them unchanged.
    /// </summary>
    private void HandleSurveyStateChanged(object sender, SurveyStateChangedEventArgs e)
    {
        SurveyState surveyState = e.SurveyState;
        if (surveyState == SurveyState.Unknown)
        {
            return;
        }

        if (e.SurveyState == SurveyState.Stopped)
        {
            referenceID = -1;
            referenceName = "";
        }
    }

    private void OnCorrectionDataReceived(object sender, CorrectionDataReceivedEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(delegate { HandleCorrectionDataReceived(sender, e); });
    }

    /// <summary>
    /// Adds to a running byte total that this handler never resets; null arguments are ignored.
    /// </summary>
    private void HandleCorrectionDataReceived(object sender, CorrectionDataReceivedEventArgs e)
    {
        if (e != null)
        {
            receivedBytes += e.ReceivedBytes;
        }
    }

    private void OnReferenceStationUpdate(object sender, ReferenceStationUpdateEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(delegate { HandleReferenceStationUpdate(sender, e); });
    }

    /// <summary>
    /// Overwrites the reference station with the latest one reported; HandleSurveyStateChanged
    /// clears it again on Stopped.
    /// </summary>
    private void HandleReferenceStationUpdate(object sender, ReferenceStationUpdateEventArgs e)
    {
        referenceID = e.ReferenceStation.ID;
        referenceName = e.ReferenceStation.Name;
    }

    private void OnDatumRtcmGridResiduals(object sender, DatumRtcmGridResidualsEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(delegate { HandleDatumRtcmGridResiduals(sender, e); });
    }

    /// <summary>
    /// Ignored when no online transformation exists. Otherwise the message is copied field by
    /// field, with numbers narrowed to uint or byte and shift indicators set true for any non-zero
    /// value.
    /// </summary>
    private void HandleDatumRtcmGridResiduals(object sender, DatumRtcmGridResidualsEventArgs e)
    {
        if (_intaface.RtcmOnlineTransformation == null)
        {
            return;
        }

        IDatumRtcmGridResiduals datumRTCMGridResiduals = e.DatumRTCMGridResiduals;
        DatumRTCMResGrid aux = new DatumRTCMResGrid();
        aux.MessageNumber = (uint)datumRTCMGridResiduals.MessageNumber;
        aux.ModifiedJulianDate = (uint)datumRTCMGridResiduals.ModifiedJulianDate;
        aux.SystemIDNumber = (byte)datumRTCMGridResiduals.SystemIDNumber;
        aux.HorzGridQualityIndicator = (byte)datumRTCMGridResiduals.HorizontalGridQualityIndicator;
        aux.HorizontalShiftIndicator = datumRTCMGridResiduals.HorizontalShiftIndicator != 0;
        aux.HorzInterpolationMethod = (byte)datumRTCMGridResiduals.HorizontalInterpolationMethod;
        aux.VertGridQualityIndicator = (byte)datumRTCMGridResiduals.VerticalGridQualityIndicator;
        aux.VerticalShiftIndicator = datumRTCMGridResiduals.VerticalShiftIndicator != 0;
        aux.VertInterpolationMethod = (byte)datumRTCMGridResiduals.VerticalInterpolationMethod;
        aux.GridAreaLatOrigin = datumRTCMGridResiduals.GridAreaLatOrigin;
        aux.GridAreaLatSpacing = datumRTCMGridResiduals.GridAreaLatSpacing;
        aux.GridAreaLonOrigin = datumRTCMGridResiduals.GridAreaLongOrigin;
        aux.GridAreaLonSpacing = datumRTCMGridResiduals.GridAreaLongSpacing;
        // Each offset array is sized from Count and then filled by index, so the SDK's order is
        // kept; the same pattern repeats for longitude and height.
        aux.LatOffsets = new double[datumRTCMGridResiduals.LatOffsets.Count()];
        for (int i = 0; i < datumRTCMGridResiduals.LatOffsets.Count(); i++)
        {
            aux.LatOffsets[i] = datumRTCMGridResiduals.LatOffsets.ElementAt(i);
        }

        aux.LonOffsets = new double[datumRTCMGridResiduals.LongOffsets.Count()];
        for (int i = 0; i < datumRTCMGridResiduals.LongOffsets.Count(); i++)
        {
            aux.LonOffsets[i] = datumRTCMGridResiduals.LongOffsets.ElementAt(i);
        }

        aux.HgtOffsets = new double[datumRTCMGridResiduals.AltOffsets.Count()];
        for (int i = 0; i < datumRTCMGridResiduals.AltOffsets.Count(); i++)
        {
            aux.HgtOffsets[i] = datumRTCMGridResiduals.AltOffsets.ElementAt(i);
        }

        aux.MeanLatOffset = datumRTCMGridResiduals.MeanLatOffset;
        aux.MeanLonOffset = datumRTCMGridResiduals.MeanLongOffset;
        aux.MeanHgtOffset = datumRTCMGridResiduals.MeanAltOffset;
        // Logs the quality indicators, interpolation methods and mean offsets so the received grid
        // can be checked in diagnostics.
        diagnostics.GNSSDiagnostics("RTCMOnlineTrafo Grid: ID: " + aux.SystemIDNumber + " Horzizonal: " +
                           aux.HorzGridQualityIndicator + " HorzIntMethode: " + aux.HorzInterpolationMethod +
                           " Vertical:   " + aux.VerticalShiftIndicator + " VertIntMethode: " +
                           aux.VertInterpolationMethod + " mHgt: " + aux.MeanHgtOffset + " mLat: " +
                           aux.MeanLatOffset + " mLon: " + aux.MeanLonOffset);
        // aux is passed by ref. A false result means the residuals were not taken, and the stored
        // file name stays as it was.
        if (!_intaface.RtcmOnlineTransformation.SetResiduals(ref aux))
        {
            return;
        }

        // A transformation that took the residuals but is not yet initialised also leaves the
        // stored file name unchanged.
        if (!_intaface.RtcmOnlineTransformation.Initialised)
        {
            return;
        }

        // Stores the transformation's current file name on the shared store.
        _intaface.Store.FileNameRTCMOnlineTransformation = _intaface.RtcmOnlineTransformation.FileName;
    }

    /// <summary>
    /// Like the other handlers, forwards the event to OnDatumRtcmParametersReceived on the main
    /// thread.
    /// </summary>
    private void OnDatumRtcmParameters(object sender, DatumRtcmParametersEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(delegate { OnDatumRtcmParametersReceived(sender, e); });
    }
}
