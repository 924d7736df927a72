/*
 * Manages the display clients attached to a GNSS device and provides the device's shared default
 * behaviour. Displays are kept in DisplayClients, where adding and removing the skyplot display
 * also switches SkyPlotActive, and configuration changes are pushed to every client in list order.
 * Each new fix from sendgpsevent goes first to NewGPSEvent subscribers and then to
 * _locationManager as a geographic location. Correction-service choices from events or direct
 * calls are saved through SaveRealTimeConfig into a config slot, and that slot is recorded in
 * gps_lastconfig. Device details are folded into the store's observation extra properties, and the
 * resulting index is copied into node.grec.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Common GPS driver code is placed here.
    /// </summary>
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<Model.DeviceInfo>
    {
        public async Task RefreshCatalystLicense()
        {
            var taskUpdateCatalystLicenseResult = true;
            // The initial true is always overwritten by the awaited result, so the message box
            // shows only when the update task reports false.
            taskUpdateCatalystLicenseResult = await TaskUpdateCatalystLicense();
            if (taskUpdateCatalystLicenseResult == false)
                ShowMessageBox("SPS", "License Update","Unable to retrieve updated license information." );

        }


        public void AddDisplayClient(GPS_DisplayParent newclient)
        {
            try
            {
                // Contains keeps the list free of duplicates, so adding the same client twice
                // leaves a single entry.
                if (!DisplayClients.Contains(newclient))
                {
                    DisplayClients.Add(newclient);
                }
            }
            catch (Exception e)
            {
                _diagnostics.GNSSDiagnostics(e, "");
            }
            // This sits outside the try, so SkyPlotActive is set for a skyplot client even when it
            // was already listed or when the add threw.
            if (newclient.MyID == GNSS_Display_ID.skyplot)
                SkyPlotActive = true;
        }

        public void RemoveDisplayClient(GPS_DisplayParent killclient)
        {
            // 2.5.0.68 : track skyplot
            switch (killclient.MyID)
            {
                // The flag is cleared before removal is attempted, so it is false even if Remove
                // throws.
                case GNSS_Display_ID.skyplot:
                    SkyPlotActive = false;
                    break;
                default:
                    break;
            }
            try
            {
                DisplayClients.Remove(killclient);
            }
            catch (Exception e)
            {
                _diagnostics.GNSSDiagnostics(e, "");
            }
        }

        public void RemoveDisplayClient(GNSS_Display_ID which)
        {
            try
            {
                // Finds the position of the first client with the given ID: for clients [table,
                // skyplot], a skyplot request stops with killindex 1 and removes that entry. Only
                // the first match is removed, and unlike the overload that takes a client, this
                // one leaves SkyPlotActive unchanged.
                int killindex = 0;
                bool found = false;
                foreach (GPS_DisplayParent element in DisplayClients)
                {
                    if (element.MyID == which)
                    {
                        found = true;
                        break;
                    }
                    killindex++;
                }
                if (found)
                    DisplayClients.RemoveAt(killindex);
            }
            catch (Exception e)
            {
                _diagnostics.GNSSDiagnostics(e, "");
            }
        }

        public void ConfigDisplayClient(GNSS_Display_config conf)
        {
            foreach (GPS_DisplayParent element in DisplayClients)
            {
                // Each client is wrapped separately, so one client throwing is logged and the rest
                // still receive the config.
                try
                {
                    element.ActOnConfigChange(conf);
                }
                catch (Exception e)
                {
                    _diagnostics.GNSSDiagnostics(e, "");
                }
            }
        }

        public bool HasDisplayID(GNSS_Display_ID ID)
        {
            foreach (GPS_DisplayParent element in DisplayClients)
            {
                try
                {
                    if (element.MyID == ID)
                        return true;
                }
                catch (Exception e)
                {
                    _diagnostics.GNSSDiagnostics(e, "");
                }
            }
            // Reached on an empty list or when no client carries the ID.
            return false;
        }

        public int GetClientIndex(GNSS_Display_ID ID)
        {
            // Returns the zero-based position of the first match, for example 1 for a skyplot
            // second in the list, or -1 when none matches; retval still advances after a logged
            // exception so positions stay aligned.
            int retval = 0;
            foreach (GPS_DisplayParent element in DisplayClients)
            {
                try
                {
                    if (element.MyID == ID)
                        return retval;
                }
                catch (Exception e)
                {
                    _diagnostics.GNSSDiagnostics(e, "");
                }
                retval++;
            }
            return -1;
        }

        public virtual void sendgpsevent()
        {
            gpsrec groo = node.grec;   // pull to a local var so we can fix up post-byvalue assignemnt
            groo.pointageok = true;

            // The args carry the node itself, so handlers read the current fix from it.
            NewGPSEventArgs args = new NewGPSEventArgs(node);

            // Copy to a temporary variable to be thread-safe.
            EventHandler<NewGPSEventArgs> handler = NewGPSEvent;

            if (handler != null)
            {
                // The event is raised through the NewGPSEvent field, not the local handler copy, so a
                // subscriber removed between the null check and this call can still leave it null
                // here.
                NewGPSEvent(this, args);
            }

            // The location is published after the event handlers run, so handlers see the previous
            // Geographic value on _locationManager rather than this fix.
            coord ll = new coord(node.grec.newobs.lat, node.grec.newobs.lon, node.grec.newobs.alt);
            // Quality is derived from the node and the driver model together, and the new location
            // replaces the previous Geographic value.
            _locationManager.Geographic = new SolvarixLocation(ll, LocationType.geographic, SolvarixLocation.QualityFromGNSS(node, _gnssDriverModel));
        }

        // 2.8.5.2 : 3d sat vis : only called from driver types that support 3d sat vis
        public virtual bool StartCellDiscovery()
        {
            // The base reports success without doing anything; drivers with 3D satellite
            // visibility override these.
            return true;
        }

        public virtual bool StopCellDiscovery()
        {
            return true;
        }

        // 1.2.0.14
        // Postless functionality 
        // return true if the submission went through, or false if there was a network error
        public virtual bool SendSubscriptionUnlockCode(string code, out DateTime result)
        {
            // The base sets result to DateTime.MinValue and reports failure; drivers supporting
            // unlock codes override it.
            result = DateTime.MinValue;
            return false;
        }


        // 1.1.0.9 : reflect change of projection in node data, and store new data into the oldnode for mantainence of average data
        public void ChangeProjectionNodeData(string newpreset, string newdatum, ProjectionType newID)
        {
            // Preset and datum are written before the copy so oldnode receives them, while
            // projection is written after it, so oldnode keeps the previous projection.
            node.grec.preset = newpreset;
            node.grec.datum = newdatum;
            oldnode.grec.CopyFrom(node.grec);
            node.grec.projection = newID;
        }

        // 2.6.0.1 : moved common code above into virtual
        virtual protected bool model_accept_filter(ref byte newbyte) { return true; }

        // was ubx only
        virtual protected void averagingStateChanged(bool startAveraging) { }

        // 2.6.0.35 : common default code : GSM and RADIOCHANNEL gnss correction methods override this
        protected virtual int StartBaseStation()
        {
            // Builds a summary such as "E=… N=… L=… Mode=RTCM Ref. Pole Height=1.80" for a pole
            // height of 1.8; the F2 format follows the current culture.
            coord enl = BaseENL;
            string ellstr = "E=" + enl.xformatted() + " N=" + enl.yformatted() + " L=" + enl.zformatted();

            string info;
            switch (BaseStream)
            {
                case streamtype.LEICAMOUNTPOINT:
                    info=ellstr+" Mode=LEICA";
                    break;
                case streamtype.SSID5TCP:
                case streamtype.SSID5USB:
                case streamtype.SSID5SERIAL:
                        info=ellstr+" Mode=CMR";
                        break;
                case streamtype.RTCAv3TCP:
                case streamtype.UBXSERIAL:
                case streamtype.RTCAv3SERIAL:
                case streamtype.SSID10TCP:
                case streamtype.SSID10SERIAL:
                        info=ellstr+" Mode=RTCM";
                        break;
                // Any stream type not listed above, including none selected, is reported as
                // Mode=None.
                default:
                        info=ellstr+" Mode=None";
                        break;
            }
            info = info + " Ref. Pole Height=" + BaseAntHt.ToString("F2");

            // The base only shows the settings and returns 0; derived correction methods perform
            // the actual start.
            ShowMessageBox("Start Base", info);
            // assume for derived classes to override
            return 0;
        }

        protected bool DoUpdateSatCount
        {
            get {return doUpdateSatCount;}
            set { doUpdateSatCount = value; }
        }

        protected virtual bool StartTiltedMeasurement()
        {
            // Both tilted-measurement defaults report false, meaning unsupported, until a driver
            // overrides them.
            return false;
        }

        protected virtual bool StopTiltedMeasurement()
        {
            return false;
        }

        // 2.7.1.28 : open the show rtk config screen
        protected virtual void DoShowRTKConfig(GPS_CorrCombined_params parameters, string configname, string savename)
        {}

        protected void CorrectionServicePicked(GPS_CorrCombined_params parameters, int configIndex, string configName, string saveName, DateTime? subscription = null )
        {
            // A null parameter set saves nothing and leaves gps_lastconfig unchanged.
            if (parameters == null)
                return;
            // A renamed save must not overwrite the slot it was loaded from, so config "A" in slot
            // 3 saved as "B" goes to the first free slot instead; a negative index is treated the
            // same way.
            if (configName != saveName || configIndex < 0)
            {
                configIndex = GetFirstFreeConfigNumber();
            }
            // A negative value here means no free slot was found, so nothing is saved.
            if (configIndex < 0)
                return;

            // The chosen slot is recorded before saving, so it is set even if SaveRealTimeConfig
            // then fails.
            _gnssDriverModel.gps_lastconfig = configIndex;

            SaveRealTimeConfig(configIndex, parameters, saveName);
        }

        protected void GSMParameterPicked_Event(object sender, GNSSWantGSMParameterEventArgs e)
        {
            if (e.parameters != null)
            {
                if (e.configname != e.savename)
                {
                    GNSSWantGSMParameterEventArgs closerevent = e;
                    closerevent.configindex = -1;
                }
                // A negative index asks for the first free slot; when none is free, the handler
                // returns without saving or touching gps_lastconfig.
                if (e.configindex < 0)
                {
                    int newindex = GetFirstFreeConfigNumber();
                    if (newindex < 0)
                        return;
                    _gnssDriverModel.gps_lastconfig = newindex;
                    SaveRealTimeConfig(newindex, e.parameters, e.savename);
                }
                else
                {
                    // A non-negative index overwrites that existing slot with the new parameters.
                    _gnssDriverModel.gps_lastconfig = e.configindex;
                    SaveRealTimeConfig(e.configindex, e.parameters, e.savename);
                }
            }
        }

        // 2.8.5.1
        protected void RADIOchannelstreamPicked_Event(object sender, GNSSWantRADIOchannelstreamEventArgs e)
        {
            // Same slot selection as the GSM handler, applied to radio-channel stream parameters.
            if (e.parameters != null)
            {
                if (e.configname != e.savename)
                {
                    GNSSWantRADIOchannelstreamEventArgs closerevent = e;
                    closerevent.configindex = -1;
                }
                if (e.configindex < 0)
                {
                    int newindex = GetFirstFreeConfigNumber();
                    if (newindex < 0)
                        return;
                    _gnssDriverModel.gps_lastconfig = newindex;
                    SaveRealTimeConfig(newindex, e.parameters, e.savename);
                }
                else
                {
                    _gnssDriverModel.gps_lastconfig = e.configindex;
                    SaveRealTimeConfig(e.configindex, e.parameters, e.savename);
                }
            }
        }

        protected void UpdateExtraData(Model.DeviceInfo info)
        {
            // 2.0.0.41 : extra property domain -> gps_ ->PJP ? ideally only happens once : which raises the question of if it is always the same set of information,,,
            try
            {
                // add gnss device information to the accompanying information
                // this is distrubingly slow for a list..
                if (_intaface == null || _intaface.Store == null || _intaface.Store.ObservationExtraPropertyModel == null)
                {
                    return;
                }

                // The reference text depends on the antenna: the four listed types measure from
                // the quick release and all others from the antenna mount.
                string antenna = "Bottom of antenna mount";

                if (info.GNSS.AntennaType == (int)ModelAntenna.CR5 || info.GNSS.AntennaType == (int)ModelAntenna.GNSSAntT2500LG2cm || info.GNSS.AntennaType == (int)ModelAntenna.GNSSAntT2500L || info.GNSS.AntennaType == (int)ModelAntenna.GNSSAntT2500L2Dot32)
                {
                    antenna = "Bottom of quick release";
                }

                // Works on a clone so the comparison below can detect whether anything changed
                // compared with the stored model.
                ObservationExtraPropertyModel epm = ObjectClone.Clone(_intaface.Store.ObservationExtraPropertyModel);

                // The record is pipe-delimited: manufacturer, device name, serial, firmware,
                // antenna name, reference text, mount height, then a fixed 0.00000.
                epm.DeviceNameGnss = info.Manufacturer + "|" + info.DeviceName + "|" + info.Serial + "|" + info.Firmware + "|";
                epm.DeviceNameGnss += info.GNSS.AntennaName + "|" + antenna + "|";

                epm.DeviceAntennaIdGnss = (short)info.GNSS.AntennaType;
                epm.DriverIdGnss = (short)GPS_model();

                // InvariantCulture keeps a dot as the decimal separator, for example 0.06500,
                // whatever the device's locale.
                epm.DeviceNameGnss += info.GNSS.BottomOfAntennaMount.ToString("F5", CultureInfo.InvariantCulture) + "|0.00000";

                // A new extra entry is added only when the details differ, so repeated calls with
                // the same device add nothing.
                if (!ObservationExtraPropertyModel.Equals(epm, _intaface.Store.ObservationExtraPropertyModel))
                {
                    _intaface.Store.AddExtra(epm);
                }
                if (_intaface.Store.ObservationExtraPropertyModelList != null)
                {
                    // The index points at the last list entry, or is -1 without a list, and it is
                    // copied into the node so later observations refer to it.
                    obsextra_index = _intaface.Store.ObservationExtraPropertyModelList.Count - 1;
                }
                else
                    obsextra_index = -1;
                // 2.0.0.184 : in the node
                node.grec.obsextra_index = obsextra_index;
            }
            catch (Exception e)
            {
                // We've seen this as a new Java object cannot be created because the referenced code has been deleted
                _diagnostics.CommonDiagnostics(e, "");
            }
        }

        protected coord CalcCoord(earthcoord wgs84)
        {
            // The node is passed by ref, so the coordinate system may update it; without a
            // coordinate system a default coord is returned.
            if (_intaface.CoordinateSystem != null)
                return _intaface.CoordinateSystem.CalcCoord(ref node, wgs84, false, true);
            return new coord();
        }

    }
}
