/*
 * Compares live positions with a stakeout target and raises StakeoutEvent with the differences a
 * screen needs to guide the user to a point, along a line or against a terrain model. Prepare
 * saves and overrides application modes. StartWithIndex and OnVerifyNodeChoice fix the target in
 * _newPosoition, then StartPointMode sets OperationType and couples the GNSS handler;
 * StopAndCleanup undoes both. Each valid GNSS fix runs through GPSChanged, GNSSchanged2 and
 * updatePositionOnAllStakeoutElements into UpdateSOAction, which dispatches on OperationType to
 * the point, line or DTM update. Those updates share the stage, the circle pair and the
 * destination radius, and the line updates read the rotation set by SetRotate; the remaining
 * public methods build corridor and parallel-line geometry and measure a position against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;

using SolvarixUnits = Brimeto.Solvarix.Mathematics.SolvarixUnits;
namespace Brimeto.Solvarix.Core.Base
{
    public partial class Stakeout : IStakeout
    {
        private readonly IDiagnostics.IDiagnostics _diagnosticsManager;
        
        private readonly ICoordinateSystemManager _csystem;

        private readonly ICompassUnit _compassUnit;
        private readonly ITranslationManager _translationManager;
        private bool _is_StakeOutStarted = false;
        private stakeoutoptype _operationType;
        private StakeOutStage _stakeStage;
        private string _stakeunitssuffix = "m";
        private bool _useVertical = true;
        private bool _verifyMode = false;
        private bool _fromPointManager = false;
        private bool _withinHzLimit;
        /// <summary>
        /// Store index of the node being staked. -1 means no target, which StartWithIndex checks
        /// and StopAndCleanup restores.
        /// </summary>
        private int _stakeOutTarget = -1;
        private bool _gNSSFlag = true;
        /// <summary>
        /// Backing delegate of StakeOutEvent. Every update raises it with a null-conditional call,
        /// so with no subscriber the updates still run but send nothing.
        /// </summary>
        private EventHandler<StakeoutEventArgs> _stakeOut;
        private StakeoutModel _stakeoutModel;
        private ISolvarix _iface;
        private bool _presentVerifyButton = false;
        /// <summary>
        /// Rotation set by SetRotate in the line update and read by CalculateChainOffset and
        /// CalculateLineChainOffset. A chain or offset follows the line whose update last set it.
        /// </summary>
        private RotateRecord _sRRotateParam;
        /// <summary>
        /// Current target position, written through C1 and OnVerifyNodeChoice with copyfrom and
        /// compared with every incoming position.
        /// </summary>
        private coord _newPosoition;
        private earthcoord _newPositionWGS84;
        private coord _nodePosition;
        private coord _staffPosition;
        /// <summary>
        /// Instrument height from the last resection. Together with the store's staff height it
        /// corrects level differences in total station mode.
        /// </summary>
        private double _orgHeight;
        private coord _coordLocalStart = new coord();
        private coord _coordLocalEnd = new coord();
        private coord _orgPosition = new coord();
        /// <summary>
        /// Reference node from which CalculateLineChainOffset measures chain, offset and level
        /// difference.
        /// </summary>
        private coord _lineStakeoutNode = new coord();
        private coord _destinationCoord = new coord();
        private coord _perpendicularPosition;
        private bool _navigateTracking = false;
        private bool _isPaused = false;
        private bool _navigateHold = true;
        private bool _takeNextPositionForLine = false;
        private bool _lineDefined = false;
        private bool _navigateLineNodeIferenced = false;
        /// <summary>
        /// Radius that the updates shrink as the user approaches: 75% of the distance in point
        /// mode, half the offset in line mode. The large start value, which StopAndCleanup
        /// restores, lets the first measurement replace it.
        /// </summary>
        private double _desitnationRadius = 100000d;
        private double _destinationBearingInDeg;

        /// <summary>
        /// Circle last acted on and circle found for the latest distance. -2 marks no circle
        /// recorded, while GetTargetCircle returns -1 outside all circles, so the two values differ
        /// until the first in-range measurement.
        /// </summary>
        private int _circle = -2;
        private int _circle_old = -1;

        /// <summary>
        /// Application modes are saved here and refreshed by Prepare before it switches them off;
        /// StopAndCleanup writes them back.
        /// </summary>
        private bool _automaticDTMupdate = Model.Model.Instance.ApplicationManager.DTMautoupdate;
        private bool _oldfootMode = Model.Model.Instance.ApplicationManager.Mode2D;

        /// <summary>
        /// Distance rings from coarse to fine. GetTargetCircle reads only indices 0 to 9, while
        /// CircleValues exposes the whole array; the distance unit decides which array applies.
        /// </summary>
        private readonly double[] _meterThresholds = new double[] { 200d, 150d, 100d, 50d, 25d, 10d, 5d, 2.5, 1d, 0.5, 0.24, 0.12 };
        private readonly double[] _footThresholds = new double[] { 100d, 50d, 30d, 20d, 10d, 5d, 2.5, 1d, 0.5, 0.25, 0.12, 0.06 };
        private readonly double[] _verifyFootThresholds = new double[] { 200d, 150d, 100d, 50d, 25d, 15d, 3d, 1.5, 1d, 0.5 };
        private readonly double[] _stakeFootThresholds = new double[] { 100d, 50d, 30d, 20d, 10d, 5d, 1d, 0.75, 0.5, 0.25 };

        /// <summary>
        /// Services come from the dependency manager. The verify-button flag comes from the
        /// SO_verify config entry and stays false when that entry is missing. The constructor ends
        /// with no target and empty staked and verified lists.
        /// </summary>
        public Stakeout( ISolvarix iface )
        {
            _diagnosticsManager = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            _csystem = DependencyManager.Get<ICoordinateSystemManager>();
            _compassUnit = DependencyManager.Get<ICompassUnit>();
            _translationManager = DependencyManager.Get<ITranslationManager>();
            _stakeoutModel = Model.Model.Instance.StakeoutModel;
            _iface = iface;
            VerifyMode = false;

            if (config.FindEntry("SO_verify", ref _presentVerifyButton) == false)
                _presentVerifyButton = false;

            UnitChanged();
            IsStakeOutStarted = false;
            ClearAll();
        }

        /// <summary>
        /// Saves the current application modes and prepares the stakeout.
        /// </summary>
        public void Prepare()
        {
            // Saving must come before the overrides below, otherwise StopAndCleanup would restore
            // the overridden values instead of the user's.
            _automaticDTMupdate = Model.Model.Instance.ApplicationManager.DTMautoupdate;
            _oldfootMode = Model.Model.Instance.ApplicationManager.Mode2D;

            Model.Model.Instance.ApplicationManager.Mode2D = false;
            Model.Model.Instance.ApplicationManager.DTMautoupdate = false;

            // The target and both lists are cleared before the store call, so that call starts
            // from empty lists.
            C1 = default(coord);
            ClearStakedNodes();
            ClearVerifiedNodes();
            _iface.Store.VERI_FillStakedAndVerifiedNodes();
        }

        /// <summary>
        /// Resets the target and the lists of staked and verified nodes.
        /// </summary>
        public void ClearAll()
        {
            C1 = default(coord);
            ClearStakedNodes();
            ClearVerifiedNodes();
        }

        #region privat functions

        /// <summary>
        /// Keeps the unit label shown with the differences in step with the current distance unit;
        /// SetMode calls it again.
        /// </summary>
        private void UnitChanged()
        {
            Stakeunitssuffix = SolvarixString.getunitsShort(Model.Model.Instance.UnitManager.distanceunit);
        }

        /// <summary>
        /// Sends target-minus-measured differences per axis as an OFFSET event. For x, y and z it
        /// passes a flag that the difference is zero or positive, then the magnitude. E.g. target x
        /// 100.40 and measured x 100.10 give flag true and 0.30.
        /// </summary>
        private void GNSSTakenWithoutOffset(coord newc, earthcoord wgs84)
        {
            double hdist = _newPosoition.x - newc.x;
            bool hdistGather = hdist >= 0;
            hdist = Math.Abs(hdist);

            double hbear = _newPosoition.y - newc.y;
            bool hbearGather = hbear >= 0;
            hbear = Math.Abs(hbear);

            double vlev = _newPosoition.z - newc.z;
            bool dzGather = vlev >= 0;
            vlev = Math.Abs(vlev);

            try
            {
                // An exception from a subscriber is logged at error level instead of ending the
                // update.
                _stakeOut?.Invoke(this, new StakeoutEventArgs(
                    StakeOutEventMode.OFFSET,
                    hdistGather,
                    hdist,
                    hbearGather,
                    hbear,
                    dzGather,
                    vlev,
                    _gNSSFlag));
            }
            catch (Exception ex)
            {
                _diagnosticsManager.CommonDiagnostics(ex, "", DiagnosticsLevel.ERROR);
            }
        }

        private void TSTakenOnlyOffset(coord newc)
        {
            // Converts the angle from the resection station to the measured point into the bearing
            // convention used in OnVerifyNodeChoice: 360 - a + 90, folded into the range from 0 up
            // to under 360. E.g. a = 0 gives 450, folded to 90; a = 30 gives 60.
            double orgBearing = SolvarixCogo.FindDegAngle(_orgPosition.x, _orgPosition.y, newc.x, newc.y);
            orgBearing = 360 - orgBearing;
            orgBearing += 90;
            while (orgBearing >= 360)
                orgBearing -= 360;
            while (orgBearing < 0)
                orgBearing += 360;
            // Angular difference between the direction to the target, stored when the target was
            // chosen, and the direction to the measured point.
            double curBearing = _destinationBearingInDeg - orgBearing;

            // Both distances run from the resection station, so their difference is how far the
            // prism must move toward or away from the station.
            double measPTDist = SolvarixCogo.Distancexy(Parser.Parse(_orgPosition), Parser.Parse(_newPosoition));
            double measHorDist = SolvarixCogo.Distancexy(Parser.Parse(_orgPosition), Parser.Parse(newc));

            // True when the measured point is nearer the station than the target.
            bool distGather = measHorDist < measPTDist;

            // Target level minus measured level, corrected by instrument height minus staff
            // height. The sign goes into the flag and the magnitude into Dzat.
            var Dzat = _newPosoition.z - newc.z - (_orgHeight - _iface.Store.Staffht);
            bool dzGather = Dzat >= 0;
            Dzat = Math.Abs(Dzat);

            var distance = Math.Abs(measPTDist - measHorDist);
            // The distance difference goes through the inverse projection reduction for the active
            // reduction type, with station and target as the reference pair.
            distance = tollim.ProjectionReductionInverse(_csystem.projectionreductionType, distance, _orgPosition, _newPosoition);

            // Only while the instrument tracks is the angular difference turned into a sideways
            // distance; otherwise the event carries the angle difference in degrees.
            if ((_iface.TSUnit != null) && (_iface.TSUnit.IsTracking))
            {
                // Sideways distance at the measured range. E.g. 100 m with a 1 degree difference
                // gives about 1.745 m.
                curBearing = measHorDist * Math.Sin(SolvarixUnits.DegreesToRadians(curBearing));
                if (_iface.TSUnit.SupportsRobotic)
                {
                    // For robotic instruments both directions are flipped, so left/right and
                    // toward/away are reported the other way round.
                    curBearing *= -1;
                    distGather = !distGather;
                }
                curBearing = tollim.ProjectionReductionInverse(_csystem.projectionreductionType, curBearing, _orgPosition, _newPosoition);
            }

            try
            {
                _stakeOut?.Invoke(this, new StakeoutEventArgs(
                    StakeOutEventMode.OFFSET,
                    distance,
                    distGather,
                    curBearing,
                    dzGather,
                    Dzat,
                    false));
            }
            catch (Exception ex)
            {
                _diagnosticsManager.CommonDiagnostics(ex, "", DiagnosticsLevel.ERROR);
            }
        }

        private void DZupdated(double distance, bool hasChanged)
        {
            // Records the newly found circle as the current one even when the radius is left alone
            // below.
            _circle = _circle_old;

            // Only circles 0 to 9 change the radius. -1 (outside all circles) and anything from 10
            // up return early.
            if ((_circle_old < 0) || (_circle_old >= 10))
                return;

            // E.g. a distance of 4 m sets the radius to 3 m.
            _desitnationRadius = distance * 0.75;
        }

        private void UpdateSO_TSAction(coord tmp, earthcoord tmpWgs84)
        {
            UpdateSO_PointAction(tmp, tmpWgs84);
        }

        /// <summary>
        /// Point-mode update: tests the horizontal limit, decides whether the position is inside
        /// the stake range, updates the circle and radius, and raises the event that matches GNSS
        /// or total station mode.
        /// </summary>
        private void UpdateSO_PointAction(coord tmp, earthcoord tmpWgs84)
        {
            bool wasWithinHzLimit = WithinHzLimit;
            WithinHzLimit = false;
            _stakeoutModel.stakeoutneedsupdate = false;

            double dist = SolvarixCogo.Distancexy(
                Parser.Parse(tmp),
                Parser.Parse(_newPosoition));

            // Verify mode and stake mode have separate horizontal limits. WithinHzLimit is the xy
            // distance tested against the active limit.
            WithinHzLimit = dist <= (VerifyMode
                ? _stakeoutModel.verify_Hlimit
                : _stakeoutModel.stakeout_Hlimit);

            bool hasChanged = WithinHzLimit != wasWithinHzLimit;

            // Innerhalb des Korridors

            if (dist <= StakeRange())
            {
                // The stage names differ between verify and stake mode, so screens can tell the
                // two apart.
                Stakestage = VerifyMode ? StakeOutStage.InRANGE : StakeOutStage.WITHINRANGE;
                _circle_old = GetTargetCircle(dist);

                // Only a change of circle touches _circle and the radius, so repeated fixes inside
                // the same circle leave both as they are.
                if (_circle_old != _circle)
                {
                    // Inside the stake range but outside all circles: _circle goes back to -2, so
                    // the next circle found counts as new.
                    if (_circle_old < 0)
                    {
                        _circle = -2;
                        if (IsLargeDiffUp(tmp) || (dist < _desitnationRadius))
                            _desitnationRadius = dist * 0.75;
                    }
                    else if ((_circle < 0) || (_circle_old > _circle) || IsLargeDiffUp(tmp))
                    {
                        // Entering a circle from none, or moving to a circle with a higher index,
                        // hands over to DZupdated, which records the circle and resets the radius.
                        DZupdated(dist, hasChanged);
                    }
                }

                // GNSS mode reports axis differences and returns; total station mode reports
                // station-based offsets instead.
                if (_gNSSFlag)
                {
                    GNSSTakenWithoutOffset(tmp, tmpWgs84);
                    return;
                }

                TSTakenOnlyOffset(tmp);
                return;
            }
            // Leaving the range resets the circle, so circle tracking starts afresh when the user
            // re-enters it.
            _circle = -2;
            Stakestage = VerifyMode ? StakeOutStage.OUTRANGE : StakeOutStage.OUTOFRANGE;

            if (IsLargeDiffUp(tmp) || (dist < _desitnationRadius))
            {
                _desitnationRadius = dist * 0.75;
            }
            // Angle from the target to the measured point in degrees, turned by 270 - a and
            // wrapped once. E.g. a = 90 gives 180; a = 300 gives -30, which becomes 330.
            double ho_bearing = 270 - (SolvarixUnits.RadiansToDegrees(SolvarixCogo.FindAngle(_newPosoition.x, _newPosoition.y, tmp.x, tmp.y)));

            if (ho_bearing < 0)
                ho_bearing += 360;
            // Target level minus measured level. hoG is true only when the target is strictly
            // higher.
            double hoDiff = _newPosoition.z - tmp.z;

            bool hoG = hoDiff > 0;
            hoDiff = Math.Abs(hoDiff);

            if (!_gNSSFlag)
            {
                TSTakenOnlyOffset(tmp);
                return;
            }

            // Out of range, the event carries the distance rounded to 0.1 and the bearing rounded
            // to a whole degree. E.g. 123.46 and 57.6 become 123.5 and 58.
            _stakeOut?.Invoke(this, new StakeoutEventArgs(StakeOutEventMode.HODIFF_OUTRANGE,
                System.Math.Round(dist, 1), (int)System.Math.Round(ho_bearing),
                hoG, hoDiff, _gNSSFlag));
        }

        /// <summary>
        /// Projects the position onto the unbounded line through both nodes and sets the line
        /// rotation. It then computes chain, offset and level difference and raises either a
        /// far-from-line event or a graph refresh. The returned perpendicular foot carries
        /// line_node1's level.
        /// </summary>
        public NavigateStakeoutLineReturnResult UpdateSO_displayToLineAction(coord newposition, coord line_node1,
            coord line_node2)
        {
            CoordinateModel nearestcoord;

            SolvarixCogo.shortestdistancenolimits(
                Parser.Parse(line_node1),
                Parser.Parse(line_node2),
                Parser.Parse(newposition),
                out nearestcoord, true, _csystem.projectionreductionType, _csystem.coordinateSystem.FalseEasting,
                _csystem.coordinateSystem.ZoneOriginScale);

            nearestcoord.Z = line_node1.z;

            // SetRotate must run before CalculateChainOffset, which reads _sRRotateParam;
            // otherwise the offsets would use the rotation of the previous line.
            SolvarixCogo.SetRotate(line_node1.x, line_node1.y, line_node2.x, line_node2.y, out _sRRotateParam);

            WithinHzLimit = false;
            _stakeoutModel.stakeoutneedsupdate = false;

            coord tmp = new coord(0, 0, line_node1.z);
            coord ptmp = new coord(0, 0, line_node1.z);
            coord noHzLimitTmp = new coord(0, 0, line_node1.z);

            chainoffset rchainoffset = CalculateChainOffset(newposition, ref tmp, ref ptmp, ref noHzLimitTmp);

            // The horizontal limit test uses the offset before the projection reduction and before
            // the robotic sign flip below.
            double offsetDistance = Math.Abs(rchainoffset.offset);
            WithinHzLimit = offsetDistance <= _stakeoutModel.stakeout_Hlimit;

            // Chain and offset are reduced with the line's two nodes as the reference pair.
            rchainoffset.chain = tollim.ProjectionReductionInverse(_csystem.projectionreductionType, rchainoffset.chain,
                line_node1,
                line_node2);
            rchainoffset.offset = tollim.ProjectionReductionInverse(_csystem.projectionreductionType, rchainoffset.offset,
                line_node1,
                line_node2);

            // For robotic instruments chain and offset are negated, as in the point update.
            if (_iface.TSUnit != null)
            {
                if (_iface.TSUnit.SupportsRobotic)
                {
                    rchainoffset.chain *= -1;
                    rchainoffset.offset *= -1;
                }
            }

            // A level difference is computed only when both nodes have a non-zero level. The
            // design level is interpolated along the chain: e.g. levels 10 and 12 over length 100
            // at chain 25 give 10.5, so a position at 10.8 gives 0.3.
            if (line_node1.HasNonZeroLevel && line_node2.HasNonZeroLevel)
            {
                var z = LinearInterpolation(
                    line_node1.z,
                    line_node2.z,
                    SolvarixCogo.Distancexy(Parser.Parse(line_node1), Parser.Parse(line_node2)),
                    rchainoffset.chain);
                rchainoffset.vertoffset = newposition.z - z;
                rchainoffset.hasVerticalOffset = true;
            }

            // An offset beyond 20 distance units from the line only reports the offset; a nearer
            // one also adjusts the radius and refreshes the graph. The diagnostics line logs
            // offset, threshold, stage and operation type on every update.
            var SO_distThreshold = 20.00;
            var mytempMessage = " Offset: " + offsetDistance;
            mytempMessage = mytempMessage + " SO_threshold: " + SO_distThreshold;
            mytempMessage = mytempMessage + " StakeOutStage: " + Stakestage;
            mytempMessage = mytempMessage + " OperationType: " + OperationType;

            _diagnosticsManager.GNSSDiagnostics("Stakeout", "UpdateSOdisplayToLine: " + mytempMessage);

            if (offsetDistance > SO_distThreshold)
            {
                _stakeOut?.Invoke(this, new StakeoutEventArgs(StakeOutEventMode.OFFSET_FROM_LINE, rchainoffset,
                    _gNSSFlag));
            }
            else
            {
                var isOffsetStage = StakeOutStage.OFFSET == Stakestage;

                bool isNotInDifThresholdUp = IsLargeDiffUp(newposition);
                bool isNotInDifThresholdTmp = IsLargeDiffUp(tmp);
                var changeToLine = (offsetDistance < _desitnationRadius && offsetDistance > _stakeoutModel.stakeout_Hlimit);

                if (isOffsetStage || isNotInDifThresholdUp || isNotInDifThresholdTmp || changeToLine)
                {
                    // The radius becomes half the offset and drops to 0 once it is below four
                    // horizontal limits. E.g. offset 0.3 with limit 0.05 gives 0.15, which is
                    // below 0.2, so the radius becomes 0.
                    _desitnationRadius = offsetDistance * 0.5;

                    if (_desitnationRadius < Model.Model.Instance.StakeoutModel.stakeout_Hlimit * 4)
                        _desitnationRadius = 0;
                }

                _stakeOut?.Invoke(this, new StakeoutEventArgs(StakeOutEventMode.REFRESH_OF_THE_GRAPH,
                    rchainoffset,
                    _gNSSFlag));
            }

            return new NavigateStakeoutLineReturnResult()
            {
                Chainoffset = rchainoffset,
                Perpendicular = Parser.Parse(nearestcoord)
            };
        }

        private void DZdetermine(coord newPoint, earthcoord newPointWGS84)
        {
            DZdetermineFromDTM(newPoint, newPointWGS84);
        }

        /// <summary>
        /// Compares the position's level with the surface of the store's DTM. With no DTM nothing
        /// is sent; with no level at the point, an event with a NaN difference is sent.
        /// </summary>
        private void DZdetermineFromDTM(coord newPoint, earthcoord newPointWGS84)
        {
            WithinHzLimit = true;
            bool below = false;

            if (_iface.Store.DtmSet == null)
                return;

            double level = _iface.Store.DtmSet.GetLevelAtPoint(newPoint);

            if (double.IsNaN(level))
            {
                _stakeOut?.Invoke(this, new StakeoutEventArgs(
                    StakeOutEventMode.DTM_DIFFERENCE, false, 0d, false, 0d, below, double.NaN, true));
                return;
            }

            // E.g. a measured 100.6 against a surface of 100.9 gives difference 0.3 and below
            // true.
            double difference = Math.Abs(newPoint.z - level);
            if (newPoint.z < level)
                below = true;

            _stakeOut?.Invoke(this, new StakeoutEventArgs(
                StakeOutEventMode.DTM_DIFFERENCE, false, 0d, false, 0d, below, difference, true));
        }

        private void GPSChanged(object sender, NewGPSEventArgs evtarg)
        {
            GNSSchanged2(sender, evtarg);
        }

        private void GNSSchanged2(object sender, NewGPSEventArgs evtarg)
        {
            // Only fixes flagged as valid coordinates reach the stakeout updates; the others are
            // dropped.
            if (evtarg.gps.grec.validcoord)
                updatePositionOnAllStakeoutElements(evtarg.gps.grec.newc, evtarg.gps.grec.wgs84);
        }

        #endregion

        #region network functions

        /// <summary>
        /// Gets the target circle belonging to the given distance.
        /// </summary>
        /// <param name="distance">the current distance</param>
        /// <returns>the belonging circle ID, or -1 if the distance is outside of all circles</returns>
        public int GetTargetCircle(double distance)
        {
            int i;
            var unit = Model.Model.Instance.UnitManager.distanceunit;

            // Walks outward from the finest ring used (index 9) and returns at the first ring the
            // distance is inside. In metre units the result is 9 - i, so finer rings give higher
            // numbers. E.g. 0.8 m fails 0.5 (i = 9) and passes 1 (i = 8), returning 1; 300 m
            // passes none and returns -1.
            if (unit == DistUnitType.METRES || unit == DistUnitType.INTL_METER)
            {
                for (i = 9; i >= 0; i--)
                {
                    if (distance < SolvarixUnits.ConvertToMetres(_meterThresholds[i], Model.Model.Instance.UnitManager.distanceunit))
                    {
                        return 9 - i;
                    }
                }
                return -1;
            }

            for (i = 9; i >= 0; i--)
            {
                if (distance < SolvarixUnits.ConvertToMetres(_footThresholds[i], Model.Model.Instance.UnitManager.distanceunit))
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region private methods

        private bool IsLargeDiffUp(coord tmp)
        {
            return true;
        }

        private void UpdateSOAction(coord tmp, earthcoord tmpWgs84)
        {
            // Dispatches on the operation type. PT9 compares with the DTM, PT with the line
            // between _coordLocalStart and _coordLocalEnd, and PTLV and PTLV9 with the target
            // point; any other type does nothing.
            switch (OperationType)
            {
                case stakeoutoptype.PT9:
                    DZdetermine(tmp, tmpWgs84);
                    break;

                case stakeoutoptype.PT:
                    UpdateSO_displayToLineAction(tmp, tmpWgs84);
                    break;

                case stakeoutoptype.PTLV:
                case stakeoutoptype.PTLV9:
                    UpdateSO_TSAction(tmp, tmpWgs84);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Navigate Line Modus

        /// <summary>
        /// Explode a graphic into its elements and the waypoints of each element.
        /// </summary>
        /// <param name="graphics"></param>
        /// <returns></returns>
        public List<GraphicWaypointsPair> ExplodeGraphics(graphics graphics)
        {
            var graphicelements = new List<graphics>();
            // The same wrapper object is reused for each element below by assigning
            // GraphicElement, so Exploded works on the element just assigned.
            var t_graphicWrapper = DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(graphics);

            // A mixed polyline is split into its parts; any other graphic stays a single element.
            if (t_graphicWrapper is GraphicPolymixWrapper polyMixWrapper)
            {
                graphicelements.AddRange(polyMixWrapper.SplitToGraphics());
            }
            else
            {
                graphicelements.Add(graphics);
            }

            var pairs = new List<GraphicWaypointsPair>();

            foreach (var graphicelement in graphicelements)
            {
                var pair = new GraphicWaypointsPair()
                {
                    Graphics = graphicelement,
                    Waypoints = new List<coord>()
                };

                t_graphicWrapper.GraphicElement = graphicelement;

                foreach (var polyline in t_graphicWrapper.Exploded())
                {
                    // For three or more coordinates, the penultimate coordinate takes the end's
                    // level before the IdenticalCoord test. A penultimate point that matches the
                    // end in plan is then removed whatever its level.
                    if (polyline.Count > 2)
                    {
                        var secondCoord = polyline[polyline.Count - 2];
                        var endCoord = polyline[(polyline.Count - 1)];

                        secondCoord.z = endCoord.z;

                        if (endCoord.IdenticalCoord(secondCoord))
                        {
                            polyline.RemoveAt(polyline.Count - 2);
                        }
                    }


                    // The waypoints of all polylines of one element are appended in order to that
                    // element's pair.
                    pair.Waypoints.AddRange(polyline);
                }

                pairs.Add(pair);
            }

            return pairs;
        }

        public NavigateLineCorridorDefinition CalculateNavigateLineCorridor(graphics graphics, double corridorOffset)
        {
            // Builds one waypoint path from all elements and offsets it to both sides by
            // corridorOffset; the area ring joins the two sides into a closed outline.
            var wayPointsAndGraphics = ExplodeGraphics(graphics);

            if (wayPointsAndGraphics == null)
            {
                wayPointsAndGraphics = new List<GraphicWaypointsPair>();

                _diagnosticsManager.CommonDiagnostics(
                    "Graphic could not be used, because the current type \"" +
                    graphics.id + "\" is not supported yet.",
                    DiagnosticsLevel.ERROR);
            }

            // Takes the first element's first waypoint, then every element's waypoints without
            // their first. E.g. [A,B,C] and [C,D] give [A,B,C,D], so consecutive elements are
            // expected to share their joint point.
            var result = new List<coord>();

            if (wayPointsAndGraphics.Count > 0)
            {
                var tList = wayPointsAndGraphics[0].Waypoints;
                if ((tList != null) && (tList.Count > 0))
                {
                    result.Add(wayPointsAndGraphics[0].Waypoints[0]);
                }
            }

            foreach (var item in wayPointsAndGraphics)
            {
                result.AddRange(item.Waypoints.Skip(1));
            }

            var navigateLineCorridorDefinition = new NavigateLineCorridorDefinition()
            {
                WaypointGraphics = wayPointsAndGraphics,
                WaypointList = result
            };
            List<CoordinateModel> waypointLeftList = new List<CoordinateModel>();

            // The left side is the offset of the reversed path and the right side the offset of
            // the forward path, using the same offset. Reversing the walking direction puts the
            // offset on the other side.
            Trigonometry.GetOffsetPathXYZ(
                corridorOffset,
                0,
                false,
                Parser.Parse(result.AsEnumerable().Reverse().ToList()),
                ref waypointLeftList);
            navigateLineCorridorDefinition.WaypointLeftList = Parser.Parse(waypointLeftList);

            List<CoordinateModel> waypointRightList = new List<CoordinateModel>();

            Trigonometry.GetOffsetPathXYZ(
                corridorOffset,
                0,
                false,
                Parser.Parse(result),
                ref waypointRightList);
            navigateLineCorridorDefinition.WaypointRightList = Parser.Parse(waypointRightList);

            // The ring runs along the right side from start to end, then along the left side from
            // end back to start. Adding the first right point again closes the ring.
            List<CoordinateModel> areaRing = new List<CoordinateModel>();

            areaRing.AddRange(waypointRightList);
            areaRing.AddRange(waypointLeftList);

            if (waypointRightList.Count > 0)
            {
                areaRing.Add(waypointRightList[0]);
            }

            navigateLineCorridorDefinition.AreaCoords = Parser.Parse(areaRing);

            return navigateLineCorridorDefinition;
        }

        /// <summary>
        /// Sums the xy distances between consecutive waypoints. E.g. (0,0), (3,4), (3,10) give 5 +
        /// 6 = 11. An empty list throws at index 0; a single waypoint gives 0.
        /// </summary>
        private double CalculatePathProgress(List<coord> allWaypoints)
        {
            coord previous = allWaypoints[0];
            double totalDone = 0;

            foreach (coord waypoint in allWaypoints.Skip(1))
            {
                totalDone += SolvarixCogo.Distancexy(Parser.Parse(previous), Parser.Parse(waypoint));
                previous = waypoint;
            }

            return totalDone;
        }

        private double LinearInterpolation(double x1, double x2, double exitent, double t)
        {
            // Level at distance t along a run of length exitent. E.g. 10 to 12 over 100 at t = 25
            // gives 10.5. A zero length gives an infinite or NaN level, since this is double
            // division.
            return (x2 - x1) * t / exitent + x1;
        }

        /// <summary>
        /// Finds the nearest waypoint line to the given position and calculates the offsets to it.
        /// </summary>
        /// <param name="waypointGraphics"></param>
        /// <param name="position"></param>
        /// <param name="corridorOffset"></param>
        /// <returns></returns>
        public NavigateLineReturnResult VerifyIfPositionInsideNavigateLineCorridor(List<GraphicWaypointsPair> waypointGraphics, coord position,
            double corridorOffset)
        {
            // Returns null for no graphics, an invalid position, no nearest pair, or a nearest
            // vertex not found among the waypoints.
            if ((waypointGraphics == null) || (!waypointGraphics.Any()) || (!position.IsValid()))
            {
                return null;
            }

            GraphicWaypointsPair nearestPair = null;
            CoordinateModel perpendicular = new CoordinateModel();
            CoordinateModel nearestVertex = new CoordinateModel();
            double minimum = Double.MaxValue;
            double horizontalOffset = 0, verticaltOffset = 0, chain = 0;
            bool isNn = false;

            List<coord> allWaypoints = null;

            foreach (var graphicWaypointsPair in waypointGraphics)
            {
                var tmpPerpendicular = new CoordinateModel();
                var test = new CoordinateModel();
                var temp = new CoordinateModel();

                bool hasGnn;
                double dist;
                double slope;

                // getmindist yields the perpendicular foot, the nearest vertex and a signed value
                // that is used, negated, as the horizontal offset.
                SolvarixCogo.getmindist(
                    Parser.Parse(graphicWaypointsPair.Waypoints),
                    Parser.Parse(position),
                    ref tmpPerpendicular,
                    ref test,
                    ref temp,
                    false,
                    out slope,
                    out hasGnn,
                    _csystem.projectionreductionType,
                    _csystem.coordinateSystem.FalseEasting,
                    _csystem.coordinateSystem.ZoneOriginScale);

                dist = SolvarixCogo.Distancexy(Parser.Parse(position), tmpPerpendicular);

                // Keeps only strictly smaller distances, so on a tie the earlier graphic wins.
                if (!(minimum > dist))
                {
                    continue;
                }

                minimum = dist;
                perpendicular = tmpPerpendicular;
                nearestVertex = test;
                nearestPair = graphicWaypointsPair;
                horizontalOffset = slope * -1;
                isNn = hasGnn;
            }

            if (nearestPair == null)
            {
                return null;
            }

            // The chain runs along the waypoints up to the nearest vertex and then on to the foot.
            // The vertex must therefore be found in the list by Equals.
            int findIndex = nearestPair.Waypoints.FindIndex(x => x.Equals(Parser.Parse(nearestVertex)));

            if (findIndex < 0)
            {
                return null;
            }

            allWaypoints = nearestPair.Waypoints.GetRange(0, findIndex + 1);
            allWaypoints.Add(Parser.Parse(perpendicular));
            chain = CalculatePathProgress(allWaypoints);

            bool hasVerticalOffset = false;
            verticaltOffset = 0;

            var firstCoord = nearestPair.Waypoints.First();

            // As in the line update, a level difference needs non-zero levels at both ends. It
            // uses the level interpolated over the whole path length at the chain.
            if (firstCoord.HasNonZeroLevel && nearestPair.Waypoints.Last().HasNonZeroLevel)
            {
                var totalLength = CalculatePathProgress(nearestPair.Waypoints);

                var interpolatedLevel = LinearInterpolation(
                    nearestPair.Waypoints.First().z,
                    nearestPair.Waypoints.Last().z,
                    totalLength,
                    chain);

                verticaltOffset = position.z - interpolatedLevel;
                hasVerticalOffset = true;
            }

            return new NavigateLineReturnResult()
            {
                Graphics = nearestPair.Graphics,
                Perpendicular = Parser.Parse(perpendicular),
                HorizontalOffset = horizontalOffset,
                HasVerticalOffset = hasVerticalOffset,
                VerticalOffset = verticaltOffset,
                HasChain = isNn,
                Chain = chain,
                ChainWaypoints = allWaypoints
            };
        }

        private void UpdateSO_displayToLineAction(coord newc, earthcoord wgs84)
        {
            UpdateSO_displayToLineAction(newc, _coordLocalStart, _coordLocalEnd);
        }

        #endregion

        #region simple getters and setters
        public bool IsGNSS
        {
            get { return true; }
        }
        #endregion

        public void ClearVerifiedNodes()
        {
            VerifedPointList.Clear();
        }

        /// <summary>
        /// Switches between GNSS and total station mode.
        /// </summary>
        /// <param name="isGnssMode"></param>
        public void SetMode(bool isGnssMode)
        {
            // Resets the recorded circle, so the next in-range fix counts as a new circle. The
            // flag must not change between CoupleHandler and UncoupleHandler, because both branch
            // on it.
            _gNSSFlag = isGnssMode;
            _circle = -2;
            UnitChanged();
        }

        public void AddStakedNode(int nodeId)
        {
            // Adds the index only once. IndexOf makes this linear in the list length;
            // AddVerifiedNode works the same way.
            if (StakedPointList.IndexOf(nodeId) < 0)
            {
                StakedPointList.Add(nodeId);
            }
        }

        public void ClearStakedNodes()
        {
            StakedPointList.Clear();
        }

        public void AddVerifiedNode(int nodeId)
        {
            if (VerifedPointList.IndexOf(nodeId) < 0)
            {
                VerifedPointList.Add(nodeId);
            }
        }

        #region simple getters and setters

        public coord C1
        {
            get { return _newPosoition; }
            // Copies the value into the target with copyfrom instead of replacing the field.
            set { _newPosoition.copyfrom(value); }
        }

        public bool IsStakeOutStarted
        {
            get { return _is_StakeOutStarted; }
            set { _is_StakeOutStarted = value; }
        }

        public stakeoutoptype OperationType
        {
            get { return _operationType; }
            set { _operationType = value; }
        }

        public StakeOutStage Stakestage
        {
            get { return _stakeStage; }
            set { _stakeStage = value; }
        }

        public string Stakeunitssuffix
        {
            get { return _stakeunitssuffix; }
            set { _stakeunitssuffix = value; }
        }

        public bool UseVertical
        {
            get { return _useVertical; }
            set { _useVertical = value; }
        }

        public bool VerifyMode
        {
            get { return _verifyMode; }
            set { _verifyMode = value; }
        }

        public bool PresentVerifyButton
        {
            get { return _presentVerifyButton; }
            set { _presentVerifyButton = value; }
        }

        public bool FromPointManager
        {
            get { return _fromPointManager; }
            set { _fromPointManager = value; }
        }

        public int StakeOutTarget
        {
            get { return _stakeOutTarget; }
            set { _stakeOutTarget = value; }
        }

        public bool WithinHzLimit
        {
            get { return _withinHzLimit; }
            set { _withinHzLimit = value; }
        }

        public double[] CircleValues
        {
            get
            {
                // International metres and plain metres use the metre rings; every other unit uses
                // the foot rings.
                var unit = Model.Model.Instance.UnitManager.distanceunit;
                switch (unit)
                {
                    case DistUnitType.INTL_METER:
                    case DistUnitType.METRES:
                        return _meterThresholds;

                    default:
                        return _footThresholds;
                }
            }
        }

        public List<int> StakedPointList { get; } = new List<int>();
        public int StakedPointCount => StakedPointList.Count;
        public List<int> VerifedPointList { get; } = new List<int>();

        public int VerifedPointCount => VerifedPointList.Count;

        /// <summary>
        /// The current target for staking
        /// </summary>
        public coord LineStakeoutNode => _lineStakeoutNode;

        public event EventHandler<StakeoutEventArgs> StakeOutEvent
        {
            add => _stakeOut += value;
            remove => _stakeOut -= value;
        }

        #endregion

        #region Navigate line functions

        /// <summary>
        /// Calculates the stakeout line parallel to the given line and its tolerance lines.
        /// </summary>
        /// <param name="startCoordinate"></param>
        /// <param name="endCoordinate"></param>
        /// <param name="offset"></param>
        /// <param name="lineOffset"></param>
        /// <param name="tolerance"></param>
        /// <param name="isPositive"></param>
        /// <returns></returns>
        public StakeoutLineDefinition CalculateStakeoutLineParallel(coord startCoordinate, coord endCoordinate, double offset, double lineOffset, double tolerance, bool isPositive)
        {
            // The stakeout line lies offset from the given line, and its ends take the levels of
            // the given ends. CalculateStationCoordinate runs before LineStakeoutNode is copied
            // into the result.
            var parallel = new ConstructParallel(_iface.Store, startCoordinate, endCoordinate, offset, isPositive, true);

            parallel.NodeA.z = startCoordinate.z;
            parallel.NodeB.z = endCoordinate.z;

            CalculateStationCoordinate(parallel.NodeA, parallel.NodeB, startCoordinate, lineOffset, false);

            // The tolerance lines use the same construction at offset plus and minus tolerance.
            // E.g. offset 2 with tolerance 0.1 gives 2.1 and 1.9.
            var parallelLeft = new ConstructParallel(_iface.Store, startCoordinate, endCoordinate, offset + tolerance, isPositive, true);
            var parallelRight = new ConstructParallel(_iface.Store, startCoordinate, endCoordinate, offset - tolerance, isPositive, true);

            return new StakeoutLineDefinition()
            {
                StartCoordinate = new coord(LineStakeoutNode),
                StakeoutLineStart = parallel.NodeA,
                StakeoutLineEnd = parallel.NodeB,
                StakeoutLineToleranceLeftStart = parallelLeft.NodeA,
                StakeoutLineToleranceLeftEnd = parallelLeft.NodeB,
                StakeoutLineToleranceRightStart = parallelRight.NodeA,
                StakeoutLineToleranceRightEnd = parallelRight.NodeB
            };
        }


        /// <summary>
        /// Calculates the stakeout line parallel to the given line through the given coordinate and its tolerance lines.
        /// </summary>
        /// <param name="startCoordinate"></param>
        /// <param name="endCoordinate"></param>
        /// <param name="thoughCoordinate"></param>
        /// <param name="lineOffset"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public StakeoutLineDefinition CalculateStakeoutLineParallelThroughNode(coord startCoordinate, coord endCoordinate,
            coord thoughCoordinate, double lineOffset, double tolerance)
        {
            // The last argument 0 builds the line through thoughCoordinate itself; the tolerance
            // lines pass tolerance and its negative.
            var parallel = new ConstructParallel(_iface.Store, startCoordinate, endCoordinate, thoughCoordinate, true, 0);

            parallel.NodeA.z = startCoordinate.z;
            parallel.NodeB.z = endCoordinate.z;

            CalculateStationCoordinate(parallel.NodeA, parallel.NodeB, startCoordinate, lineOffset, false);

            var parallelLeft = new ConstructParallel(_iface.Store, startCoordinate, endCoordinate, thoughCoordinate, true, tolerance);
            var parallelRight = new ConstructParallel(_iface.Store, startCoordinate, endCoordinate, thoughCoordinate, true, -1 * tolerance);


            return new StakeoutLineDefinition()
            {
                StartCoordinate = new coord(LineStakeoutNode),
                StakeoutLineStart = parallel.NodeA,
                StakeoutLineEnd = parallel.NodeB,
                StakeoutLineToleranceLeftStart = parallelLeft.NodeA,
                StakeoutLineToleranceLeftEnd = parallelLeft.NodeB,
                StakeoutLineToleranceRightStart = parallelRight.NodeA,
                StakeoutLineToleranceRightEnd = parallelRight.NodeB
            };
        }

        /// <summary>
        /// Calculate the chain, the offset and the vertical offset of the given coordinate
        /// relative to the current stakeout node.
        /// </summary>
        /// <param name="fromCoord">The coordinate from which the chain and offset shall be calculated.</param>
        /// <returns>The 'chainoffset'.</returns>
        /// <summary>
        /// Chain and offset of position from the line set with SetRotate, measured from the line
        /// node; ptmp gets the position turned into the line's frame. tmp and noHzLimitTmp keep the
        /// line level they came with.
        /// </summary>
        private chainoffset CalculateChainOffset(coord position, ref coord tmp, ref coord ptmp, ref coord noHzLimitTmp)
        {
            SolvarixCogo.RotateToHor(position.x, position.y, _sRRotateParam, out ptmp.x, out ptmp.y);
            return CalculateLineChainOffset(position);
        }

        public chainoffset CalculateLineChainOffset(coord fromCoord)
        {
            var chainoffset = new chainoffset(true);

            coord tmp = new coord();
            coord xyp = new coord();

            // Both points go into the frame of _sRRotateParam. Chain is node x minus position x,
            // and offset is position y minus node y. E.g. node (10,0) and position (4,0.3) in that
            // frame give chain 6 and offset 0.3.
            SolvarixCogo.RotateToHor(fromCoord.x, fromCoord.y, _sRRotateParam, out xyp.x, out xyp.y);

            // Rotate the line in the same way the graphics in the view are rotated
            SolvarixCogo.RotateToHor(_lineStakeoutNode.x, _lineStakeoutNode.y, _sRRotateParam, out tmp.x, out tmp.y);

            chainoffset.chain = tmp.x - xyp.x;
            chainoffset.offset = xyp.y - tmp.y;
            // Node level minus position level. In total station mode, instrument height minus
            // staff height is subtracted, as in TSTakenOnlyOffset.
            chainoffset.vertoffset = _lineStakeoutNode.z - fromCoord.z;

            if (!_gNSSFlag)
            {
                chainoffset.vertoffset -= (_orgHeight - _iface.Store.Staffht);
            }

            return chainoffset;
        }

        #endregion

        #region public functions

        private void setTSDat()
        {
            if (_iface.TSUnit == null)
                return;
        }

        private void killsetTSDat()
        {
            if (_iface.TSUnit == null)
                return;
        }

        /// <summary>
        /// Subscribing and unsubscribing must be paired. Each call adds another handler, so
        /// coupling twice without uncoupling would run every fix twice.
        /// </summary>
        private void setGPSDat()
        {
            if (_iface.GNSSUnit == null)
                return;
            _iface.GNSSUnit.NewGPSEvent += GPSChanged;
        }

        private void killGPSDat()
        {
            if (_iface.GNSSUnit == null)
                return;
            _iface.GNSSUnit.NewGPSEvent -= GPSChanged;
        }

        public void StartECompassInStakeout()
        {
            if (IsGNSS == false)
                return;

            if (this._compassUnit.Running == true)
            {
                if (this._compassUnit.DefaultActivatedInStakeout == false)
                    this._compassUnit.DefaultActivatedInStakeout = false;
            }
            else
            {
                // The compass is started here only when it is not already running.
                // DefaultActivatedInStakeout records that, so StopECompassInStakeout stops only a
                // compass it started.
                this._compassUnit.DefaultActivatedInStakeout = true;
                this._compassUnit.StartCompass();
            }
        }

        public void StopECompassInStakeout()
        {
            if (_iface.Stakeout.IsGNSS == false)
                return;

            // A compass that was running before stakeout keeps running; the flag is cleared either
            // way.
            if (this._compassUnit.Running == true)
                if (this._compassUnit.DefaultActivatedInStakeout == true)
                    this._compassUnit.StopCompass();

            this._compassUnit.DefaultActivatedInStakeout = false;
        }

        public void SetCurrentStakestageForFocusGraphic(coord newPosition)
        {
            if (!newPosition.IsValid())
                return;

            // Same in/out-of-range test as the point update, without raising an event.
            if (SolvarixCogo.Distancexy(Parser.Parse(newPosition), Parser.Parse(_newPosoition)) <= StakeRange())
            {
                Stakestage = VerifyMode ? StakeOutStage.InRANGE : StakeOutStage.WITHINRANGE;
                return;
            }

            Stakestage = VerifyMode ? StakeOutStage.OUTRANGE : StakeOutStage.OUTOFRANGE;
        }

        public void StartWithIndex(int nodeindex, bool fromPointManager)
        {
            // An index out of range skips straight to the target check at the end.
            if ((nodeindex >= 0) && (nodeindex < _iface.Store.NodeCount))
            {
                var node = (freenode)_iface.Store.NODE_GetData(nodeindex, PointType.FreeNode);

                if (node == null)
                    return;

                var state = node.NodeState;

                // Nodes already staked or verified need confirmation; the first option maps to
                // choice 0, which OnVerifyNodeChoice accepts. Other nodes proceed as if confirmed.
                if ((state == nodestate.staked) || (state == nodestate.verified))
                {
                    var options = new List<string>();
                    options.Add(_translationManager.GetTranslationFromId("_StakeMess9"));
                    options.Add(_translationManager.GetTranslationFromId("_Cancel"));

                    _iface.ChoiceDialog(
                        _translationManager.GetTranslationFromId("_SO_VNODE"),
                        _translationManager.GetTranslationFromId("_StakeMess7"),
                        options,
                        ChoiceAlertID.STAKEOUT_VERIFY_NODE,
                        node,
                        OnVerifyNodeChoice);
                }
                else
                {
                    OnVerifyNodeChoice(0, ChoiceAlertID.STAKEOUT_VERIFY_NODE, node);
                }
            }

            if (_iface.Stakeout.StakeOutTarget != -1)
            {
                _iface.SetStakeoutCenterInMap();
                StartECompassInStakeout();
            }
        }

        private void OnVerifyNodeChoice(int choice, ChoiceAlertID alertId, object data)
        {
            // Any choice other than the first cancels without changing the target.
            if (choice != 0)
                return;

            var node = data as freenode;

            if (node == null)
                return;

            _newPosoition.copyfrom(node.c);

            // In total station mode, the bearing from the last resection station to the target is
            // stored for TSTakenOnlyOffset, using the same 360 - a + 90 conversion.
            if (!_gNSSFlag)
            {
                int resectionIndex = _iface.Store.GetLastResectionIndex();
                coord resectionPosition = _iface.Store.coordAtIndex(resectionIndex);

                double bearing = SolvarixCogo.FindDegAngle(resectionPosition.x, resectionPosition.y, _newPosoition.x, _newPosoition.y);
                bearing = 360 - bearing;
                bearing += 90;

                while (bearing >= 360)
                    bearing -= 360;
                while (bearing < 0)
                    bearing += 360;

                _destinationBearingInDeg = bearing;
            }

            StakeOutTarget = node.common_index;

            _newPositionWGS84 = _iface.CoordinateSystem.DeriveWGS84FromCoord(_newPosoition);
            // Longitudes above pi are moved into the negative half. E.g. 3.5 radians become about
            // -2.783.
            if (_newPositionWGS84.lon > Math.PI)
                _newPositionWGS84.lon -= 2 * Math.PI;

            _iface.SendGeneralSignal(this, GeneralSignal.ILLUMINATE_STAKING_START);

            StartPointMode();
        }

        public void StartPointMode()
        {
            // Sets up point mode: the operation type, vertical guidance and the position handler.
            // In total station mode it also starts the instrument, takes its orientation from the
            // last resection and starts tracking where possible.
            _navigateHold = true;

            if (!_gNSSFlag)
            {
                _iface.SendGeneralSignal(this, GeneralSignal.ILLUMINATE_START_TS);
            }

            _stakeOut?.Invoke(this, new StakeoutEventArgs(StakeOutEventMode.NEXT_POINT, _gNSSFlag));

            // Verify mode gives PTLV9, stake mode PTLV; UpdateSOAction sends both to the point
            // update.
            OperationType = VerifyMode ? stakeoutoptype.PTLV9 : stakeoutoptype.PTLV;

            // A target level within 0.0001 of zero counts as no level when the ignore-zero-level
            // option is on. Vertical guidance also needs a vertical limit above 0.001.
            bool ignoreZeroLevel = false;
            if ((_newPosoition.z > -0.0001) && (_newPosoition.z < 0.0001))
            {
                ignoreZeroLevel = _stakeoutModel.stakeout_ignorezeroelev;
            }

            UseVertical = _stakeoutModel.stakeout_Vlimit > 0.001 && !ignoreZeroLevel;

            CoupleHandler();

            // GNSS mode ends here with stage none; everything below applies to the total station
            // only.
            if (_gNSSFlag)
            {
                Stakestage = StakeOutStage.none;
                return;
            }

            if (_iface.TSUnit.Running == false)
                _iface.TSUnit.StartTS();
            // Without a resection, the station position and height keep their previous values.
            var temprs = _iface.Store.GetLastResection();
            if (temprs != null)
            {
                _orgHeight = temprs.resheader.theoht;
                _orgPosition = temprs.resheader.c;
            }

            // Tracking starts only if the instrument supports it and is running after the start
            // attempt.
            if (_iface.TSUnit.SupportsTrackingAnglesAlways == false)
            {
                return;
            }

            if (_iface.TSUnit.Running == false)
            {
                return;
            }

            _diagnosticsManager.CommonDiagnostics("StakeOut", "Mode: in StartPointMode", DiagnosticsLevel.ERROR);

            _iface.TSUnit.StartTracking();
        }

        public void HandleBackPressedOrDiscard()
        {
            // Offers yes, no and exit, in that order, under the discard title.
            var sb = new List<string>();
            var exit = _translationManager.GetTranslationFromId("_StakeMess1");
            var yes = _translationManager.GetTranslationFromId("_StakeMess2");
            var no = _translationManager.GetTranslationFromId("_StakeMess3");
            var title = _translationManager.GetTranslationFromId("_gl_Discard");

            sb.Add(yes);
            sb.Add(no);
            sb.Add(exit);

            _iface.ChoiceDialog(title, string.Empty, sb, ChoiceAlertID.STAKEOUT_INCOMPLETE, null);
        }

        public void StopAndCleanup(int calledfrom)
        {
            // calledfrom 0 and 1 also reset the stage and restore the modes saved by Prepare; any
            // other value leaves both as they are.
            _iface.SendGeneralSignal(this, GeneralSignal.ILLUMINATE_STAKING_END);

            if (_gNSSFlag == false)
            {
                if (_iface.TSUnit.IsTracking == true)
                    _iface.TSUnit.StopTracking(false);

                _iface.SendGeneralSignal(this, GeneralSignal.ILLUMINATE_STOP_TS);
            }

            // An error while uncoupling is logged so the rest of the cleanup still runs.
            try
            {
                UncoupleHandler();
            }
            catch (Exception ex)
            {
                _diagnosticsManager.CommonDiagnostics(ex, "", DiagnosticsLevel.ERROR);
            }

            _iface.GNSSUnit?.SetUpdateRate(false);

            if ((calledfrom == 0) || (calledfrom == 1))
            {
                Stakestage = StakeOutStage.none;
            }

            _navigateTracking = false;

            StakeOutTarget = -1;
            UseVertical = true;
            // Same large radius as the field's start value, so the next session shrinks it from
            // scratch.
            _desitnationRadius = 100000;

            _iface.Store.killfocus();
            _iface.Store.ErasestakelineObjects();

            if ((calledfrom != 0) && (calledfrom != 1))
            {
                return;
            }

            Model.Model.Instance.ApplicationManager.Mode2D = _oldfootMode;
            Model.Model.Instance.ApplicationManager.DTMautoupdate = _automaticDTMupdate;
        }

        #endregion

        #region Basement Functions

        /// <summary>
        /// Ends the node search and unregisters from the coordinates sent by the snap search.
        /// </summary>
        public void ClearSnapNavigationhandler(bool clearOnlyEventhandler = false)
        {
            // Acts only after GetNode1 has registered. With clearOnlyEventhandler true, search
            // mode and snap mode stay as they are and only the coordinate handler is removed.
            if (_navigateLineNodeIferenced)
            {
                if (clearOnlyEventhandler == false)
                {
                    _iface.Store.endsearchmode();

                    _iface.SendGeneralSignalPlus(
                        this,
                        GeneralSignalPlus.SNAPSEARCH_EVENT_LISTEN,
                        new RequestSnapEventArgs(
                            messageid.RESET_SNAP_MODE,
                            snapPointMode.ALL));
                }

                _iface.SendCoords -= OnRequestCoords;
            }
        }

        /// <summary>
        /// Requests a node from the map.
        /// </summary>
        public void GetNode1()
        {
            // Any earlier registration is removed first, so OnRequestCoords is not subscribed
            // twice.
            ClearSnapNavigationhandler(false);

            _iface.SendCoords += OnRequestCoords;

            // Both branches set node snap mode; only the prompt text differs between verify mode
            // and stake mode.
            if (VerifyMode)
            {
                _iface.SendGeneralSignalPlus(
                    this,
                    GeneralSignalPlus.SNAPSEARCH_EVENT_LISTEN,
                    new RequestSnapEventArgs(
                        messageid.SET_SNAP_MODE,
                        snapPointMode.NODES));
                _iface.Store.Request_Node_in_Circle(
                    true,
                    _translationManager.GetTranslationFromId("_StakeMess6"));
            }
            else
            {
                _iface.SendGeneralSignalPlus(
                    this,
                    GeneralSignalPlus.SNAPSEARCH_EVENT_LISTEN,
                    new RequestSnapEventArgs(
                        messageid.SET_SNAP_MODE,
                        snapPointMode.NODES));
                _iface.Store.Request_Node_in_Circle(
                    true,
                    _translationManager.GetTranslationFromId("_StakeMess5"));
            }

            // Marks that OnRequestCoords is registered, which ClearSnapNavigationhandler checks
            // before unsubscribing.
            _navigateLineNodeIferenced = true;
        }

        public void StartLineDefine()
        {
            Stakestage = StakeOutStage.PICKTWONODES;
        }

        #endregion

        #region "Check dialog"

        /// <summary>
        /// Pass the position to all user interface elements
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="WGS84"></param>
        private void updatePositionOnAllStakeoutElements(coord coord, earthcoord WGS84)
        {
            UpdateSOAction(coord, WGS84);
        }

        #endregion

        public void CoupleHandler()
        {
            // GNSS mode subscribes to new fixes; total station mode goes through setTSDat.
            if (_gNSSFlag)
                setGPSDat();
            else
                setTSDat();
        }

        public void UncoupleHandler()
        {
            if (_gNSSFlag)
                killGPSDat();
            else
                killsetTSDat();
        }

        private double StakeRange()
        {
            double maxDist;

            // Uses the fixed threshold, or ten times the active horizontal limit when the dynamic
            // option is set. E.g. a limit of 0.02 gives a range of 0.2.
            maxDist = _stakeoutModel.stakeout_threshold;

            if (_stakeoutModel.stakeout_dynamic_threshold == true)
            {
                if (VerifyMode)
                {
                    maxDist = 10.00 * _stakeoutModel.verify_Hlimit;
                }
                else
                {
                    maxDist = 10.00 * _stakeoutModel.stakeout_Hlimit;
                }
            }

            return maxDist;
        }
    }
}
