using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Ssi.DriverManagement.Interfaces.Gnss;


#if __ANDROID__
using Android.Views;
using Brimeto.EMPOWER.Common.Android.Utils;
using Brimeto.EMPOWER.Manager.Interfaces;
using Brimeto.SDPL.Utils.Coordinates;
using Brimeto.Ssi.Core.Portable;
using Brimeto.Ssi.Core.Portable.Types;
using Brimeto.Ssi.Core.Portable.Types.Dpl;
using Brimeto.Ssi.Core.Portable.Types.Events;
using Brimeto.Ssi.DriverManagement.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces;
using Brimeto.EMPOWER.Common.Portable;
using Brimeto.EMPOWER.Common.Portable.Errors;
using Brimeto.EMPOWER.Manager.Droid.Utils;
using Brimeto.Solvarix.Tools;
using Brimeto.Ssi.Core.Portable.Types.Enums;
using Brimeto.EMPOWER.Manager.Licencing;
using Brimeto.EMPOWER.Common.Droid;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;
using Brimeto.Ssi.DriverCommon.Core.Android;
using Brimeto.Ssi.DriverCommon.Core.Android.Utils;
#endif

/*
    This module has the common features for supporting a GPS device.
*/

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit,
        IObservable<Brimeto.Solvarix.Core.Model.Provider.GNSSPositionData>,
        IObservable<Brimeto.Solvarix.Core.Model.Provider.GNSSSatelliteData>,
        IObservable<Brimeto.Solvarix.Core.Model.DeviceInfo>
    {
        // *==========================  Classifying the quality of a GPS reading ===============
        public PosAcceptability ReportPosAcceptability(Brimeto.Solvarix.Storage.Core.Types.GpsQuality solquality,
                            double rms_2d, double? tilt, bool AllowOverride)
        {
            if (pointisrecent == false)
                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.tooOld;

            // Raw mode only overrides the quality checks when the caller allows it
            bool rawoverride = AllowOverride && RawModeEnabled;

            bool tiltacceptable = true;

            // When the collection mode is Tilt Survey, the position only qualifies while the tilt is < 13 degrees.
            // (13 degrees =  2,5 cms with 11" pole.)

            // When SurePoint is being used, the minimum thresholds to achieve SPS/RTK status
            // are often much lower than our "OK" levels. As as result Solvarix will show
            // black until surepoint is busy shifting modes from SPS->DGPS->RTK state.

            if ((collectionMode == Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt) && tilt.HasValue)
            {
                if (tilt.Value >= 13)
                    tiltacceptable = false;
            }
            else
            {
                if (_gnssDriverModel.gpscoll_SurePoint && tilt.HasValue)
                    tiltacceptable = TestTilt(tilt.Value);
            }

            // This is the rest of the original algorithm
            Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality relativenessquality = getRelativeQuality(solquality);


            // GR500 provides a confidence limit for us and this gets used only in RTK and DGPS mode
            // Otherwise confidence limit is an assumed value based on the GPS status
            if (gives2Drms)
            {
                switch (_gnssDriverModel.gpscursor_fixmode) {
                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_Scroll:    // Be as permissive as you can
                        if (relativenessquality == Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_2D)
                        {
                            if (rawoverride == false)
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                            else
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }

                        if (relativenessquality == Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_3D)
                        {
                            if (rawoverride == false)
                                return ModifyOpportunity(TestPositionRMSboundsB(rms_2d), tiltacceptable);
                            else
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }
                        if (rawoverride == false)
                            return ModifyOpportunity(TestPositionRMSbounds(rms_2d), tiltacceptable);
                        else
                            return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_2D:

                        if (!ConnectedCorr)
                            return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.notCorrected; // not used because user selected no corrections or has fixmode assuming diferrential

                        switch (relativenessquality)
                        {
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_2D:
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_3D:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            default:    // Assume only RTK or surepoint will qualify
                                if (rawoverride == false)
                                    return ModifyOpportunity(TestPositionRMSbounds(rms_2d), tiltacceptable);
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }

                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_3D:
                        if (!ConnectedCorr)
                            return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.notCorrected;

                        switch (relativenessquality)
                        {
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_2D:
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_3D:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.GPS:
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.DGPS:
                                if (rawoverride == false)
                                    return ModifyOpportunity(TestPositionRMSboundsB(rms_2d), tiltacceptable);
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            default:
                                if (rawoverride == false)
                                    return ModifyOpportunity(TestPositionRMSbounds(rms_2d), tiltacceptable);
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }


                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_RTKonly:
                        if (!ConnectedCorr)
                            return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.notCorrected;

                        if (relativenessquality == Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.FIXED)
                        {
                            if (rawoverride == false)
                                return ModifyOpportunity(TestPositionRMSbounds(rms_2d), tiltacceptable);
                            else
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }
                        else
                        {
                            if (rawoverride == false)
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                            else
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }

                    // User wants to use DGPS
                    default:
                        if (RawModeEnabled == false)
                            return ModifyOpportunity(TestPositionRMSbounds(rms_2d), tiltacceptable);
                        else
                            return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                }
            }

            //This is alternative algorithm for receivers where the point quality is likely to vary
            // quite a lot depending on the terrain. Chasing down RMS2d is no use.
            else
            {
                switch (_gnssDriverModel.gpscursor_fixmode)
                {
                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_Scroll:    // Be as permissive as you can
                        switch (relativenessquality)
                        {
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_2D:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_3D:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.WEAK_3D;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                            default:
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }

                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_2D:
                        switch (relativenessquality)
                        {
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_2D:
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_3D:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.GPS:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.WEAK_3D;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                            default:
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }

                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_3D:
                        switch (relativenessquality)
                        {
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.GPS:
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.DGPS:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.WEAK_3D;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.FIXED:
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            default:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }


                    case (int)Brimeto.Solvarix.Core.Model.TypesAndEnums.fixmode.FIXMODE_RTKonly:
                        switch (relativenessquality)
                        {
                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.DGPS:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.WEAK_3D;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            case Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.FIXED:
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;

                            default:
                                if (rawoverride == false)
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                                else
                                    return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }

                    // User wants to use DGPS
                    default:
                        if (relativenessquality == Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsrelativequality.Bad_2D)
                        {
                            if (rawoverride == false)
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.unacceptable;
                            else
                                return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                        }
                        return Brimeto.Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos;
                }
            }
        }

        public PosAcceptability ReportPosAcceptability(bool useTilt)
        {
            // Exposed for use by drivers who don't implement their own
            if (useTilt)
                return ReportPosAcceptability(oldnode.grec.quality, oldnode.grec.rms2D, Tilt, true);

            else
                return ReportPosAcceptability(oldnode.grec.quality, oldnode.grec.rms2D, null, true);
        }

        /// <summary>
        /// Judges the current fix, taking the tilt into account when tilt is in use; drivers with
        /// their own judgement override it.
        /// </summary>
        public virtual PosAcceptability ReportPosAcceptability()
        {
            return ReportPosAcceptability(UseTilt);
        }

        //Read from the configuration and use it when collecting data
        public int CreateCorrectionXList()
        {
            string corrprefix;
            string line = "";
            int count;

            CorrXlist.Clear();
            for (count = 0; count < 8; ++count)
            {
                corrprefix = RTconfigprefix + count.ToString();
                if (Brimeto.Solvarix.Tools.config.FindEntry(corrprefix + "_name", ref line))
                {
                    CorrXlist.Add(count, line);
                }
            }
            return (CorrXlist.Count);
        }
        public List<String> CorrectionServices()
        {
            int i;
            List<String> result = new List<String>(CorrXlist.Count);

            for (i = 0; i < CorrXlist.Count; ++i)
                result.Add(CorrXlist.GetConfigName(i)); ;

            return result;
        }




        //-------------
        // Averaging
        //--------------
        public void StartAveraging(CollectionMode mode)
        {
            if (instop == true)
                return;
            continuousMode = ContinuousMode.none;

            if (mode == Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt)
            {
                if (StartTiltedMeasurement() == false)
                    return;
                else
                {
                    collectionMode = Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt;
                    _gnssDriverModel.MeasureModeSettings.gpscoll_count = -1;
                }
            }
            else
            {
                collectionMode = Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Averaging_XY;
                _gnssDriverModel.MeasureModeSettings.gpscoll_count = 0;
            }
            storedDateTime = DateTime.MinValue;
            averaging = true;
            averagingStateChanged(true);

            //This call goes to UI and shows/hides progress control.
            if (collectionMode == Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt)
                _intaface.SendGNSSProgressEvent(_gnssDriverModel.MeasureModeSettings.gpscoll_comp_epochs.ToString(), true, 0, true);
            else
                _intaface.SendGNSSProgressEvent(_gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs.ToString(), true, 0, true);

            if (RawModeEnabled)
                StartRaw(-999);
        }


        public void UpdateAveraging()
        {
            int remaining;
            int pct;

            if (instop == true)
                return;

            remaining = 0;
            pct = 0;

            if (_gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs == -1)
            {
                remaining = _gnssDriverModel.MeasureModeSettings.gpscoll_count;
            }
            else if (collectionMode == Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt)
            {
                remaining = _gnssDriverModel.MeasureModeSettings.gpscoll_comp_epochs - _gnssDriverModel.MeasureModeSettings.gpscoll_count;
                pct = _gnssDriverModel.MeasureModeSettings.gpscoll_count * 10 / _gnssDriverModel.MeasureModeSettings.gpscoll_comp_epochs;
            }
            else
            {
                remaining = _gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs - _gnssDriverModel.MeasureModeSettings.gpscoll_count;
                pct = _gnssDriverModel.MeasureModeSettings.gpscoll_count * 10 / _gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs;
            }
            _intaface.SendGNSSProgressEvent(remaining.ToString(), true, pct, true);
        }

        public void StopAveraging(string caller)
        {
            bool wastiltsurvey = averaging;
            if (collectionMode == Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt)   //in case previous survey did't end gracefully if it hasn't then StopTiltedMeasurement won't add any harm
                StopTiltedMeasurement();

            averaging = false;
            _gnssDriverModel.MeasureModeSettings.gpscoll_count = -1;
            averagingStateChanged(false);
            _intaface.SendGNSSProgressEvent(string.Empty, false, 0, true);

            if (wastiltsurvey){
                rawoneshottimer_kill();
                EndRawUnwanted("StopAveraging [" + caller + "]");
            }
        }

        public void StopAveragingUseData()
        {
            int tempcount;

            averaging = false;

            tempcount = _gnssDriverModel.MeasureModeSettings.gpscoll_count;
            _gnssDriverModel.MeasureModeSettings.gpscoll_count = -1;
            averagingStateChanged(false);
            _intaface.SendGNSSProgressEvent(string.Empty, false, 0, true);

            if (tempcount > 0)
            {
                if (StoreAveragedPosition(tempcount))
                {
                    AcceptPosition(true);
                }
                else
                {
                    rawoneshottimer_kill();
                    EndRawUnwanted("StopAveragingUseData (bad averaged values)");
                    ShowMessageBox("Error", "Error creating node position");
                }
            }
            else
            {
                rawoneshottimer_kill();
                EndRawUnwanted("StopAveragingUseData (memcount < 1)");
                ShowMessageBox("Error", "Too few epochs collected");
            }

            if (collectionMode == Brimeto.Solvarix.Storage.Core.Types.CollectionMode.Tilt)
                StopTiltedMeasurement();
        }
    }
}
