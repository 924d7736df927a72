using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using Brimeto.Ssi;
using Brimeto.Solvarix;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Ssi.Core;
using Brimeto.Solvarix.Storage;
using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Model;
using static Brimeto.Solvarix.Core.Model.Constants;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Ssi.DriverCommon.Core.Utils;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
#if __ANDROID__
using IAndroidIO = Brimeto.Solvarix.        Core.IO.Android.IAndroidIO ;
using AndroidIO  = Brimeto.Solvarix.        Core.IO.Android.AndroidIO  ;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Android;
#elif    __IOS__
using AndroidIO  = Solvarix.Core  .IO.iOS  .iOSIO     ;
using IAndroidIO = Solvarix.Core  .IO.iOS  .IiOSIO    ;
#endif

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<Model.DeviceInfo>
    {
        protected void UpdateCombinedRMSValueAction(double RMS1D, double RMS2D, double RMS3D)
        {
            try
            {
                foreach (var d in DisplayClients)
                {
                    if (d?.Usage.HasFlag(GNSS_Display_usage.CombinedRMS) ?? false)
                        d.ShowCombinedRMS(RMS1D, RMS2D, RMS3D);
                }
            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }
        }

        protected void UpdateFixType(GpsQuality fixqual, int fixtype)
        {
            MainThread.BeginInvokeOnMainThread(() => UpdateFixTypeAction(fixqual, fixtype));

        }

        protected void UpdateFixTypeAction(GpsQuality fixqual, int fixtype)
        {
        }
        protected void UpdateSats(List<satrec> sats, sattype stype, bool ignoreSVSwithSNR0, float pdop)
        {
            MainThread.BeginInvokeOnMainThread( () => UpdateSatsAction(sats,stype,ignoreSVSwithSNR0,pdop));
        }
        protected void UpdateSatsAction(List<satrec> sats, sattype stype, bool ignoreSVSwithSNR0, float pdop)
        {
            try
            {
                Satellites.Clear();
                GNSSSatelliteData gNSSSatelliteData;
                switch (stype)
                {
                    case sattype.gps:
                    case sattype.glonass:
                    case sattype.galileo:
                    case sattype.beidou:
                        {
                            Satellites.AddRange(sats.Where(s => s.type == stype && (!ignoreSVSwithSNR0 || s.sigtonoise>0)).ToList());
                            break;
                        }
                    case sattype.unknown:
                        {
                            // for now, consider in all unknown case all satellites have been received
                            Satellites.AddRange(sats.Where(s =>  !ignoreSVSwithSNR0 || s.type==sattype.sbas || s.sigtonoise>0).ToList());
                            break;
                        }
                }
                 gNSSSatelliteData = new GNSSSatelliteData(Satellites, pdop);
                foreach (var obs in _satelliteObservers)
                    obs.OnNext(gNSSSatelliteData);
            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }
        }

        protected void UpdateSatCountOrCorrectionMode(GpsCorrectionMode mode, GpsQuality quality, int satCount)
        {

            MainThread.BeginInvokeOnMainThread(() => UpdateCorrectionModeAction(mode, quality, satCount));
        }

        protected void UpdateCorrectionModeAction(GpsCorrectionMode mode, GpsQuality quality, int satCount)
        {
            bool showttf = false;
            bool nrtkconnected;
            bool checkPosition = ConnectedCorr;
            bool nocorrection = quality == GpsQuality.INVALID || quality == GpsQuality.GPS || quality == GpsQuality.ESTIMATED || quality == GpsQuality.SIMULATION;
            bool rtkfix = quality == GpsQuality.RTKFIX || quality == GpsQuality.FLOAT_RTK || quality == GpsQuality.FLOAT_RTK_FIX || quality == GpsQuality.RTX_FIX;
            switch (mode)
            {
                case GpsCorrectionMode.RTCM_RTK:
                case GpsCorrectionMode.ON_POST_PROCESS:
                    nrtkconnected = !nocorrection;
                    showttf = rtkfix;
                    break;
                case GpsCorrectionMode.RTCM_RTK_SBAS:
                    nrtkconnected = !nocorrection;
                    showttf = rtkfix || quality == GpsQuality.SBAS_FIX;
                    break;
                case GpsCorrectionMode.SBAS:
                    nrtkconnected = !nocorrection;
                    showttf = quality == GpsQuality.DGPS || quality == GpsQuality.SBAS_FIX;
                    break;
                case GpsCorrectionMode.NRTK:
                    nrtkconnected = quality == GpsQuality.SBAS_FIX;
                    showttf = !nocorrection && quality != GpsQuality.SBAS_FIX;
                    checkPosition = nrtkconnected;
                    break;
                default:
                    nrtkconnected = !nocorrection;
                    break;
            }
            try
            {
                if (this.DoUpdateSatCount)
                    foreach (var disply in this.DisplayClients)
                    {
                        if  (disply != null &&
                             disply.Usage.HasFlag(GNSS_Display_usage.SatCount))
                            disply.ShowSatCount(satCount, this.pointisrecent); 
                    }

                if (CorrectionParams.mode != mode && mode == GpsCorrectionMode.NRTK)
                    showttf = true;
                    //not off mode if we get this and not configured for that.

                this._intaface.SendUpdateGNSSButtonNotCorrectNTRIPMode(
                    this   , 
                     showttf, 
                    !( nrtkconnected && checkPosition) , 
                    satCount               
                    );


            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }
        }

        protected void UpdateSatCount(int count)
        {
            MainThread.BeginInvokeOnMainThread(() => UpdateSatCountAction(count));
        }

        protected void UpdateSatCountAction(int count)
        {
            if (!this.DoUpdateSatCount)
                return;

            try
            {
                foreach (var disply in this.DisplayClients)
                {
                    if (disply != null &&
                        disply.Usage.HasFlag(GNSS_Display_usage.SatCount))
                        disply.ShowSatCount(count, this.pointisrecent);
                }

                _intaface.SendUpdateSatelliteCount(this, count);
            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }
        }

        protected void UpdateRTKstats(int ggasent, int ntripin, int ntripout)
        {
            MainThread.BeginInvokeOnMainThread(() => UpdateRTKstatsAction(ggasent, ntripin, ntripout));
        }

        protected void UpdateRTKstatsAction(int ggasent, int ntripin, int ntripout)
        {
            try
            {
                foreach (var d in DisplayClients)
                {
                    if (d?.Usage.HasFlag(GNSS_Display_usage.RTKsundry) ?? false)
                        d.ShowRTKstats(ggasent, ntripin, ntripout);
                }
            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }

        }

        protected void UpdateStaticRoving(bool isroving)
        {
            MainThread.BeginInvokeOnMainThread(() => UpdateStaticRovingAction(isroving));
        }

        protected void UpdateStaticRovingAction(bool isroving)
        {
            try
            {
                foreach (var d in DisplayClients)
                {
                    if (d?.Usage.HasFlag(GNSS_Display_usage.StatRov) ?? false)
                        d.ShowStaticRoving(isroving);
                }
            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }
        }

        protected void UpdateBatteryCondition(int percentage)
        {
            MainThread.BeginInvokeOnMainThread(() => UpdateBatteryConditionAction(percentage));
        }

        protected void UpdateBatteryConditionAction(int percentage)
        {
            try
            {
                foreach (var d in DisplayClients)
                {
                    if (d?.Usage.HasFlag(GNSS_Display_usage.Battery) ?? false)
                        d.ShowBatteryCondition(percentage);
                }
            }
            catch (Exception ex) { _diagnostics.GNSSDiagnostics(ex); }
        }

        public void UpdateBubbles(double incCross, double incLength, int state, double expireHoursLeft)
        {
            MainThread.BeginInvokeOnMainThread(() => UpdateBubblesAction(incCross, incLength,state,expireHoursLeft));

        }
        /// <summary>
        /// Takes a bubble reading (cross and along inclination, status, hours left on the tilt
        /// calibration) and passes it to the bubble display.
        /// </summary>
        protected void UpdateBubblesAction(double incCross, double incLength, int state, double expireHoursLeft)
        {
            lock (lockobject)
            {
                bubbleReading.InclinationCross = incCross;
                bubbleReading.InclinationLength = incLength;
                bubbleReading.InclinationStatus = state;
                bubbleReading.ExpireLimit = expireHoursLeft;
            }
            SendBubbleUpdateAction();
        }

        protected void SendBubbleUpdate()
        {
            MainThread.BeginInvokeOnMainThread(SendBubbleUpdateAction);
        }
        protected void SendBubbleUpdateAction()
        {
            if (_gnssBubbleHandler != null)
            {
                _gnssBubbleHandler(this, new BubbleEventArgs(
                    BubbleValues.InclinationCross,
                    BubbleValues.InclinationLength,
                    BubbleValues.InclinationStatus,
                    BubbleValues.ExpireLimit));
            }
        }

        protected void ResetNodeStores(bool cleardops)
        {
            node.grec.clearfornextreading(cleardops);

            oldnode.grec.clearfornextreading(cleardops);
        }

        protected void ResetQualityValues(bool cleardops)
        {
            bool clearonly = cleardops;
            ResetNodeStores(clearonly);
            if(cleardops)
            {
                UpdateDOPValue(0, gpsdoptype.pdop);
                UpdateDOPValue(0, gpsdoptype.hdop);
            }
            UpdateCombinedRMSValue(0,0,0);

        }

        protected bool SetAcceptState(bool AcceptOK)
        {
            return false;
        }

        protected int GetConfigNumberFromName(string confname)
        {
            for (int i = 0; i < 8; i++)
            {
                string ret = "";
                if (config.FindEntry(configprefix + i.ToString() + "_name", ref ret))
                {
                    if (confname == ret)
                        return i;
                }
            }
            return -1;
        }
        protected int GetFirstFreeConfigNumber()
        {
            for (int i = 0; i < 8; i++)
            {
                string ret = "";
                if (!config.FindEntry(configprefix + i.ToString() + "_name", ref ret))
                {
                    return i;
                }
            }
            ShowMessageBox("", "No free configuration slots (8 max.)");
            return -1;
        }  
    }
}
