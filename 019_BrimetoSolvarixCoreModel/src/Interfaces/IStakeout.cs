/*
 * Declares stakeout control: settable state for the target, stage, mode and limits, and lists of
 * staked and verified node IDs. It also declares calculations for line stakeout, parallel and
 * oblique lines, and navigation corridors around graphics. Subscribers receive StakeoutEventArgs
 * through StakeOutEvent.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IStakeout
    {
        #region Properties
        coord C1 { get; set; }
        stakeoutoptype OperationType { get; set; }

        StakeOutStage Stakestage { get; set; }
        string Stakeunitssuffix { get; set; }
        bool UseVertical { get; set; }
        bool VerifyMode { get; set; }
        bool PresentVerifyButton { get; set; }
        bool FromPointManager { get; set; }

        bool IsGNSS { get; }
        bool IsStakeOutStarted { get; set; }

        int StakeOutTarget { get; set; }

        bool WithinHzLimit { get; set; }

        double[] CircleValues { get; }
        double[] CoarseLimitValues { get; }

        /// <summary>
        /// Each node list is paired with a count property and with Add and Clear methods that take
        /// node IDs.
        /// </summary>
        List<int> StakedPointList { get; }
        int StakedPointCount { get; }
        List<int> VerifedPointList { get; }
        int VerifedPointCount { get; }
        #endregion

        coord LineStakeoutNode { get;  }
        void ClearAll();
        void Prepare();

        void AddStakedNode(int nodeID);

        void ClearStakedNodes();

        void AddVerifiedNode(int nodeID);

        void ClearVerifiedNodes();

        /// <summary>
        /// Takes a line from linestart to lineend, a node and an offset, and returns nothing; the
        /// oblique flag selects between variants.
        /// </summary>
        void CalculateStationCoordinate(coord linestart, coord lineend, coord node1, double nodeoffset, bool oblique);
        chainoffset CalculateLineChainOffset(coord fromc);

        void SetMode(bool isGNSSmode);

        /// <summary>
        /// The fromPointManager argument parallels the settable FromPointManager property.
        /// </summary>
        void StartWithIndex(int nodeindex, bool fromPointManager);

        void StopAndCleanup(int calledfrom);

        void GetNode1();

        void StartLineDefine();

        /// <summary>
        /// A call without arguments passes false for clearOnlyEventhandler.
        /// </summary>
        void ClearSnapNavigationhandler(bool clearOnlyEventhandler = false);
        void HandleBackPressedOrDiscard();

        NavigateStakeoutLineReturnResult UpdateSO_displayToLineAction(
            coord newposition,
            coord line_node1,
            coord line_node2);

        void StartECompassInStakeout();

        void StopECompassInStakeout();

        void SetCurrentStakestageForFocusGraphic(coord newPosition);

        /// <summary>
        /// All three line builders take start and end coordinates, a line offset and a tolerance.
        /// Parallel lines add either an offset with a sign flag or a through coordinate, while
        /// oblique lines add an angle and an integer sense.
        /// </summary>
        StakeoutLineDefinition CalculateStakeoutLineParallel(
            coord startCoordinate,
            coord endCoordinate,
            double offset,
            double lineOffset,
            double tolerance,
            bool isPositive);

        StakeoutLineDefinition CalculateStakeoutLineParallelThroughNode(
            coord startCoordinate,
            coord endCoordinate,
            coord thoughCoordinate,
            double lineOffset,
            double tolerance);

        StakeoutLineDefinition CalculateStakeoutLineOblique(
            coord startCoordinate,
            coord endCoordinate,
            double offset,
            double angle,
            double lineOffset,
            double tolerance,
            int sense);

        /// <summary>
        /// Corridor width comes from corridorOffset. The verify method takes waypoint pairs, such
        /// as those from ExplodeGraphics, together with a position and the same kind of offset.
        /// </summary>
        NavigateLineCorridorDefinition CalculateNavigateLineCorridor(
            Storage.graphics graphics,
            double corridorOffset);

        NavigateLineReturnResult VerifyIfPositionInsideNavigateLineCorridor(
            List<GraphicWaypointsPair> waypointList,
            coord position,
            double corridorOffset);

        /// <summary>
        /// Will explode passed graphics to the waypoints pairs:
        /// If graphics consist of a single segment it will add
        /// 1 pair of waypoints:
        /// (graphics.start and graphics.end)
        /// If graphics consist of a n segments it will add
        /// n pairs of waypoints:
        /// (graphics[1].subnode[1] and graphics[1].subnode[2])
        /// (graphics[2].subnode[1] and graphics[2].subnode[2])
        /// (...)
        /// (graphics[n].subnode[1] and graphics[n].subnode[2])
        /// </summary>
        List<GraphicWaypointsPair> ExplodeGraphics(Storage.graphics graphics);

        void StartPointMode();

        /// <summary>
        /// Uses the standard EventHandler pattern with StakeoutEventArgs as its argument type.
        /// </summary>
        event System.EventHandler<StakeoutEventArgs> StakeOutEvent;
    }
}
