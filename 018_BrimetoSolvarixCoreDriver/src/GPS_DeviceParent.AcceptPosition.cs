/*
 * Decides what happens when a measured GNSS position is accepted as a point. In stakeout and
 * verify modes the position is compared with the stakeout target: horizontal and vertical gaps are
 * computed and graded against limits. The result is sent out as a confirmation request, instead of
 * being logged, when confirmation is switched on or the operation type is Stakeout. Otherwise a
 * solution-quality notice may be raised, the node's age and limit flags are set to true, and the
 * point is logged. One overload takes a supplied node; the other works on the stored oldnode and
 * can also report a finished move-point or split-line edit. Private helpers grade RMS and tilt
 * values, and a public helper maps a solution quality to a coarse class.
 */
using System;
using Brimeto.GDM.DriverManagement.Android;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Ssi.Driver;
using Brimeto.Ssi.Framework.Android.Logs;
using Brimeto.Ssi.Gnss;
using Brimeto.Ssi.Gnss.GgaAutoOutputSupport;
using Brimeto.Ssi.Gnss.Logs;
using Brimeto.Ssi.Gnss.Settings;
using Brimeto.Ssi.Gnss.Settings.Commands;
using Brimeto.Ssi.Internal.Gnss;
using Brimeto.Ssi.Protocol;
using Brimeto.Ssi.TIL.Portable;
using Brimeto.Ssi.TIL.Portable.Manufacturers;
using Brimeto.Ssi.TIL.Portable.Products;
using Brimeto.Ssi.TIL.Portable.Versions;
using Brimeto.Ssi.Utilities;
using Brimeto.Ssi.GarviRo2.FC629;
using Brimeto.Ssi.DriverCommon.Core;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.LBand;
using Brimeto.Ssi.DriverCommon.Core.Logs;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo>
    {
        /// <summary>
        /// Accepts the supplied node instead of the stored one. Depending on useSEN, it is logged
        /// through the SEN variant, which receives the offset, reference-level and SEN arguments
        /// unchanged. Nothing happens while instop is set.
        /// </summary>
        public void AcceptPosition(Brimeto.Solvarix.Core.Model.Nodes.gpsnode gnode, bool useSEN, bool addOFF, bool useREF, double REFlevel, double SENval)
        {
            if (instop)
            {
                return;
            }
            else
                switch (_applicationModel.mainButtonMode)
                {
                    // Both modes share one path; the verify limits apply only when the operation
                    // type is verifypoint.
                    case MainButtonMode.stakeoutGPS:
                    case MainButtonMode.VERIFY:
                        if (_stakeout != null)
                        {
                            double horgap = 0;
                            double vertgap = 0;
                            bool Hok = false;
                            bool Vok = false;
                            // Any operation type without a case here, Stakeout included, leaves
                            // both gaps at 0 and both pass flags false before the override below.
                            switch (_stakeout.OperationType)
                            {
                                case stakeoutoptype.toline:
                                    // For a line, the gaps are the magnitudes of the perpendicular
                                    // offset and the vertical offset from the line's chain offset.
                                    chainoffset coff = _stakeout.CalculateLineChainOffset(gnode.grec.newc);
                                    horgap = Math.Abs(coff.offset);
                                    vertgap = Math.Abs(coff.vertoffset);
                                    Hok = horgap <= _stakeoutModel.stakeout_Hlimit;
                                    Vok = vertgap <= _stakeoutModel.stakeout_Vlimit;
                                    break;
                                case stakeoutoptype.stakepoint:
                                    // Plan distance to the target point. With a horizontal limit
                                    // of 0.02, a distance of 0.02 passes because the test is
                                    // inclusive, and 0.021 fails.
                                    horgap = SolvarixCogo.Distancexy(Parser.Parse(_stakeout.C1), Parser.Parse(gnode.grec.newc));
                                    vertgap = Math.Abs(_stakeout.C1.z - gnode.grec.newc.z);
                                    Hok = horgap <= _stakeoutModel.stakeout_Hlimit;
                                    Vok = vertgap <= _stakeoutModel.stakeout_Vlimit;
                                    break;
                                // Same distances as stakepoint, but graded against the verify
                                // limits instead of the stakeout limits.
                                case stakeoutoptype.verifypoint:
                                    horgap = SolvarixCogo.Distancexy(Parser.Parse(_stakeout.C1), Parser.Parse(gnode.grec.newc));
                                    Hok = horgap <= _stakeoutModel.verify_Hlimit;
                                    vertgap = Math.Abs(_stakeout.C1.z - gnode.grec.newc.z);
                                    Vok = vertgap <= _stakeoutModel.verify_Vlimit;
                                    break;
                                default:
                                    break;
                            }
                            // A target elevation within ±0.0001 counts as zero. For example, C1.z
                            // = 0.00005 qualifies, so the vertical check is dropped whenever
                            // stakeout_ignorezeroelev is set.
                            bool IgnoreVert = false;
                            if (_stakeout.C1.z > -0.0001 && _stakeout.C1.z < 0.0001)
                            {
                                IgnoreVert = _stakeoutModel.stakeout_ignorezeroelev;
                            }

                            // A vertical limit below 0.001, or an ignored zero elevation, forces
                            // the vertical test to pass and reports a gap of 0. The Stakeout type
                            // keeps whatever values were computed above.
                            switch (_stakeout.OperationType)
                            {
                                case stakeoutoptype.verifypoint:
                                    if (_stakeoutModel.verify_Vlimit < 0.001 || IgnoreVert)
                                    { Vok = true; vertgap = 0; }
                                    break;
                                case stakeoutoptype.Stakeout:
                                    break;
                                default:
                                    if (_stakeoutModel.stakeout_Vlimit < 0.001 || IgnoreVert)
                                    { Vok = true; vertgap = 0; }
                                    break;
                            }

                            // Hands the gaps, pass flags, unit suffix and node off for
                            // confirmation and returns, so the point is not logged here. The false
                            // argument sits where the other overload passes its averaged flag.
                            if (_stakeoutModel.stakeout_confirm || _stakeout.OperationType == stakeoutoptype.Stakeout)
                            {
                                _intaface.SendStakeoutAcceptWanted(this, horgap, Hok, vertgap, Vok, _stakeout.Stakeunitssuffix, _stakeout.UseVertical, gnode, _stakeout.OperationType, false);
                                return;
                            }
                            // Leaving the switch without returning falls through to the quality
                            // check and logging below.
                            break;
                        }
                        // Reached only when there is no stakeout target, in which case nothing is
                        // logged.
                        return;
                    default:
                        {
                            // A position whose x and y are both exactly 0 is dropped without any
                            // notification.
                            if (gnode.grec.newc.x.Equals(0) && gnode.grec.newc.y.Equals(0))
                            {
                                return;
                            }
                            break;
                        }
                }

            // The quality check only raises notifications. The three flags are then set to true
            // without any limit test.
            AddQualityToCoordinate(gnode);
            gnode.grec.ageok = true;
            gnode.grec.pointageok = true;
            gnode.grec.withinlimits = true;
            if (useSEN)
            {
                _intaface.logGPSpointSEN(gnode, false, useSEN, addOFF, useREF, REFlevel, SENval);
            }
            else
            {
                _intaface.logGPSpoint(gnode, false);
            }
        }

        /// <summary>
        /// Accepts the stored oldnode. The averaged flag is passed through to the confirmation
        /// request, the modal verification and the logging calls.
        /// </summary>
        public void AcceptPosition(bool averaged)
        {
            if (instop)
            {
                return;
            }
            // An external image-based measurement takes priority over every button mode and is
            // logged without stakeout or zero-position checks.
            ExternalMeasuredImagePoint exmi = _intaface.ExternalMeasuredPoint as ExternalMeasuredImagePoint;
            if (exmi != null)
            {
                // no limits test for this!!
                oldnode.grec.ageok = true;
                oldnode.grec.pointageok = true;
                oldnode.grec.withinlimits = true;
                _intaface.logGPSpoint(exmi.GpsNode, false);
                return;
            }
            else
                switch (_applicationModel.mainButtonMode)
            {
                case MainButtonMode.stakeoutGPS:
                case MainButtonMode.VERIFY:
                    if (_stakeout != null)
                    {
                        double horgap = 0;
                        double vertgap = 0;
                        bool Hok = false;
                        bool Vok = false;
                        // Unlike the other overload, the default branch covers stakepoint,
                        // verifypoint and any other type except toline and Stakeout. For those,
                        // verifypoint selects which set of limits is used.
                        switch (_stakeout.OperationType)
                        {
                            case stakeoutoptype.toline:
                                chainoffset coff = _stakeout.CalculateLineChainOffset(oldnode.grec.newc);
                                horgap = Math.Abs(coff.offset);
                                vertgap = Math.Abs(coff.vertoffset);
                                Hok = horgap <= _stakeoutModel.stakeout_Hlimit;
                                Vok = vertgap <= _stakeoutModel.stakeout_Vlimit;
                                break;
                            case stakeoutoptype.Stakeout:
                                break;
                            default:
                                horgap = SolvarixCogo.Distancexy(Parser.Parse(_stakeout.C1), Parser.Parse(oldnode.grec.newc));
                                vertgap = Math.Abs(_stakeout.C1.z - oldnode.grec.newc.z);
                                if (_stakeout.OperationType == stakeoutoptype.verifypoint)
                                {
                                    Hok = horgap <= _stakeoutModel.verify_Hlimit;
                                    Vok = vertgap <= _stakeoutModel.verify_Vlimit;

                                }
                                else
                                {
                                    Hok = horgap <= _stakeoutModel.stakeout_Hlimit;
                                    Vok = vertgap <= _stakeoutModel.stakeout_Vlimit;
                                }
                                break;
                        }
                        // Same zero-elevation window (±0.0001) and vertical override rules as in
                        // the node-taking overload.
                        bool IgnoreVert = false;
                        if (_stakeout.C1.z > -0.0001 && _stakeout.C1.z < 0.0001)
                        {
                            IgnoreVert = _stakeoutModel.stakeout_ignorezeroelev;
                        }

                        switch (_stakeout.OperationType)
                        {
                            case stakeoutoptype.verifypoint:
                                if (_stakeoutModel.verify_Vlimit < 0.001 || IgnoreVert)
                                { Vok = true; vertgap = 0; }
                                break;
                            case stakeoutoptype.Stakeout:
                                break;
                            default:
                                if (_stakeoutModel.stakeout_Vlimit < 0.001 || IgnoreVert)
                                { Vok = true; vertgap = 0; }
                                break;
                        }
                       
                        // As in the other overload, the confirmation request replaces logging.
                        // This version passes oldnode and the caller's averaged flag.
                        if ((_stakeoutModel.stakeout_confirm) || _stakeout.OperationType == stakeoutoptype.Stakeout)
                        {

                            _intaface.SendStakeoutAcceptWanted(this, horgap, Hok, vertgap, Vok, _stakeout.Stakeunitssuffix, _stakeout.UseVertical, oldnode, _stakeout.OperationType, averaged);
                            return;
                        }
                        break;
                    }
                    // Without a stakeout target, stakeout and verify modes do nothing.
                    return;
                // Level and foresight modes leave verification and logging to the modal button
                // handler and skip the quality check here.
                case MainButtonMode.addlevel:
                case MainButtonMode.foresight:
                    _intaface.MBmodal.VerifyAndLogPoint(oldnode, averaged);
                    return;
                default:
                    // A position at exactly x = 0 and y = 0 is rejected with a translated error
                    // notification, whereas the other overload drops it silently.
                    if (oldnode.grec.newc.x.Equals(0) && oldnode.grec.newc.y.Equals(0))
                    {
                        {
                            _intaface.SendNotification(_translationManager.GetTranslationFromId("PositionOutOfBounds"), ToastType.Error);
                            return;
                        }
                    }
                    break;
            }

            // Notifications from the quality check come before logging, and a bad-quality notice
            // does not stop the point from being logged.
            AddQualityToCoordinate(oldnode);
            oldnode.grec.ageok = true;
            oldnode.grec.pointageok = true;
            oldnode.grec.withinlimits = true;
            // The point is logged in either branch. Only when a move-node or split-line edit is
            // active does execution continue to the completion signals.
            if (!_intaface.EditFunctionWorker.MoveNodeActive && !_intaface.EditFunctionWorker.SplitLineActive)
            {
                _intaface.logGPSpoint(oldnode, averaged);
                return;
            }
            else
                _intaface.logGPSpoint(oldnode, averaged);

            // Completion is signalled only in moveAPoint mode. Move takes precedence over split
            // when both are active, and each signal carries the position recalculated from the
            // store.
            if (_applicationModel.mainButtonMode == MainButtonMode.moveAPoint)
            {
                if (_intaface.EditFunctionWorker.MoveNodeActive)
                    _intaface.SendGeneralSignalPlus(this, GeneralSignalPlus.MOVEPOINT_DONE, _intaface.Store.RecalculateGNSSPosition(oldnode), true);
                else if (_intaface.EditFunctionWorker.SplitLineActive)
                    _intaface.SendGeneralSignalPlus(this, GeneralSignalPlus.SPLIT_LINE_DONE, _intaface.Store.RecalculateGNSSPosition(oldnode));
            }
        }

        /// <summary>
        /// Sends notifications about the node's solution quality and leaves the node itself
        /// unchanged. It returns quietly when the node or the GNSS unit is null.
        /// </summary>
        private void AddQualityToCoordinate(gpsnode gnode)
        {
            if (gnode == null || _intaface.GNSSUnit == null)
            {
                return;
            }
            else
            {
                // No notice is raised unless the unit is running and reports a manufacturer other
                // than none.
                if (_intaface.GNSSUnit.Running && _intaface.GNSSUnit.GPS_manufacturer() != gpsmanufacturer.none)
                {
                    switch (gnode.grec.quality)
                    {
                        // An unknown or no-signal solution raises an error notice but does not
                        // block the caller from logging the point.
                        case GpsQuality.UNKNOWN:
                        case GpsQuality.NoSignal:
                            _intaface.SendNotification(_translationManager.GetTranslationFromId("BadPointMeasurement"), ToastType.Error);
                            break;
                        // These solution types are flagged with an informational notice unless the
                        // coordinate system offers a time-dependent transformer.
                        case GpsQuality.Fix:
                        case GpsQuality.FixedTerrastar:
                        case GpsQuality.FloatTerrastar:
                            if (_intaface.CoordinateSystem.TimeDependentTransformerAvailable)
                            {
                                break;
                            }
                            else
                            {
                                _intaface.SendNotification(_translationManager.GetTranslationFromId("_RTX_TransformNotPossible"), ToastType.Info);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Three-level grade of an RMS value. In CTC tilt mode there are only two levels, compared
        /// against the tilt tolerance, so the result is never rmsOverSpec there. Outside tilt mode, with
        /// green 0.02 and amber 0.05: 0.015 gives goodPos, 0.03 gives ggreen and 0.06 gives
        /// rmsOverSpec. Boundaries are inclusive.
        /// </summary>
        private PosAcceptability TestPositionRMSbounds(double rmsvalue)
        {
            // In CTC tilt mode the RMS value is compared against the tilt tolerance instead of the
            // green and amber limits.
            switch (collectionMode)
            {
                case CollectionMode.CTCtilt:
                    if (rmsvalue <= _gnssDriverModel.gpscoll_tiltTolerance)
                    {
                        return PosAcceptability.goodPos;
                    }
                    else
                        return PosAcceptability.ggreen;
                default:
                    if (rmsvalue <= _gnssDriverModel.gpsmaxrms_green)
                    {
                        return PosAcceptability.goodPos;
                    }
                    if (rmsvalue <= _gnssDriverModel.gpsmaxrms_amber)
                    {
                        return PosAcceptability.ggreen;
                    }
                    return PosAcceptability.rmsOverSpec;
            }
        }

        /// <summary>
        /// Two-level grade that never returns goodPos. In tilt mode the tilt tolerance decides;
        /// otherwise the amber limit does. For example, with amber 0.05, 0.05 gives ggreen and
        /// 0.051 gives rmsOverSpec.
        /// </summary>
        private PosAcceptability TestPositionRMSboundsB(double rmsvalue)
        {
            // The amber limit is used as the only boundary outside tilt mode, so the green limit
            // plays no part here.
            switch (collectionMode)
            {
                case CollectionMode.CTCtilt:
                    if (rmsvalue <= _gnssDriverModel.gpscoll_tiltTolerance)
                    {
                        return PosAcceptability.ggreen;
                    }
                    return PosAcceptability.rmsOverSpec;
                default:
                    if (rmsvalue <= _gnssDriverModel.gpsmaxrms_amber)
                    {
                        return PosAcceptability.ggreen;
                    }
                    return PosAcceptability.rmsOverSpec;
            }

        }

        /// <summary>
        /// Inclusive comparison with the tilt tolerance. With a tolerance of 0.03, a tilt of 0.03
        /// passes and 0.031 fails.
        /// </summary>
        private bool TestTilt(double currtilt)
        {
            if (currtilt <= _gnssDriverModel.gpscoll_tiltTolerance)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When byv is false, passing grades are turned into their _opportunity variants and rmsOverSpec is
        /// kept. Any other incoming grade becomes Unknown. When byv is true, the grade is returned
        /// unchanged.
        /// </summary>
        private PosAcceptability ModifyOpportunity(PosAcceptability thisone, bool byv)
        {
            if (byv)
            {
                return thisone;
            }
            else
            {
                // Only the three listed grades are converted; any other value falls through to
                // POS_UNKNOWN.
                switch (thisone)
                {
                    case PosAcceptability.goodPos:
                        return PosAcceptability.InTolerance_opportunity;
                    case PosAcceptability.ggreen:
                        return PosAcceptability.ggreen_opportunity;
                    case PosAcceptability.rmsOverSpec:
                        return PosAcceptability.rmsOverSpec;
                }

                return PosAcceptability.POS_UNKNOWN;
            }
        }

        /// <summary>
        /// Collapses a solution quality into a coarse class. FloatTerrastar counts as FIXED along
        /// with the RTK fixes. FixedRTCM and FloatRTCM count as GPS, RTKFLOAT counts as INVALID,
        /// and any quality not listed becomes unknown.
        /// </summary>
        public gpsrelativequality getRelativeQuality(GpsQuality solquality)
        {
            switch (solquality)
            {
                case GpsQuality.FixedTerrastar:
                case GpsQuality.RTK:
                case GpsQuality.RTKFIX:
                case GpsQuality.FloatTerrastar:
                    return gpsrelativequality.FIXED;
                case GpsQuality.DGPS:
                    return gpsrelativequality.DGPS;
                case GpsQuality.Fix:
                case GpsQuality.GPSPlus:
                case GpsQuality.FixedRTCM:
                case GpsQuality.FloatRTCM:
                    return gpsrelativequality.GPS;
                case GpsQuality.NoSignal:
                case GpsQuality.RTKFLOAT:
                    return gpsrelativequality.INVALID;
                default:
                    return gpsrelativequality.unknown;
            }
        }

    }
}
