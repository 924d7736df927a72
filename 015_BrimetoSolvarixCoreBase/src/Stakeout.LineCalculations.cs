using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Tools.ConstructRec;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Stakeout
    {
        /// <summary>
        /// The coarse distance bands of the stakeout display: the verify set in verify mode,
        /// otherwise the stake set.
        /// </summary>
        public double[] CoarseLimitValues
        {
            get { return VerifyMode ? _verifyFootThresholds : _stakeFootThresholds; }
        }

        /// <summary>
        /// Sets the line the chain and offset are measured along (linestart to lineend) and the
        /// station on it: nodeoffset along the line from the foot of node1 on it, or, for an
        /// oblique line, from linestart. The station takes the height interpolated along the line.
        /// </summary>
        public void CalculateStationCoordinate(coord linestart, coord lineend, coord node1, double nodeoffset, bool oblique)
        {
            SolvarixCogo.SetRotate(linestart.x, linestart.y, lineend.x, lineend.y, out _sRRotateParam);

            double chain = 0d;
            if (!oblique)
            {
                double offset;
                SolvarixCogo.RotateToHor(node1.x, node1.y, _sRRotateParam, out chain, out offset);
            }

            double station = chain + nodeoffset;
            double x, y;
            SolvarixCogo.RotateFromHor(station, 0d, _sRRotateParam, out x, out y);
            double z = linestart.z + (lineend.z - linestart.z) * station / _sRRotateParam.Hypotenuse;
            _lineStakeoutNode = new coord(x, y, z);
        }

        /// <summary>
        /// The stakeout line at angle to the given line, starting offset along it (sense picks the
        /// quadrant), its station lineOffset along it, and the tolerance lines either side of it.
        /// </summary>
        public StakeoutLineDefinition CalculateStakeoutLineOblique(coord startCoordinate, coord endCoordinate, double offset, double angle, double lineOffset, double tolerance, int sense)
        {
            var oblique = new ConstructOblique(_iface.Store, startCoordinate, endCoordinate, offset, sense, false, angle, true);

            CalculateStationCoordinate(oblique.NodeA, oblique.NodeB, oblique.NodeA, lineOffset, true);

            var obliqueLeft = new ConstructParallel(_iface.Store, oblique.NodeA, oblique.NodeB, tolerance, true, true);
            var obliqueRight = new ConstructParallel(_iface.Store, oblique.NodeA, oblique.NodeB, tolerance, false, true);

            return new StakeoutLineDefinition()
            {
                StartCoordinate = new coord(LineStakeoutNode),
                StakeoutLineStart = oblique.NodeA,
                StakeoutLineEnd = oblique.NodeB,
                StakeoutLineToleranceLeftStart = obliqueLeft.NodeA,
                StakeoutLineToleranceLeftEnd = obliqueLeft.NodeB,
                StakeoutLineToleranceRightStart = obliqueRight.NodeA,
                StakeoutLineToleranceRightEnd = obliqueRight.NodeB
            };
        }

        /// <summary>
        /// The node picked on the map after GetNode1: the snap search ends and stakeout starts on
        /// that node; a cancelled pick only ends the search, and a tap without a node leaves it open.
        /// </summary>
        private void OnRequestCoords(object sender, SendCoordsEventArgs e)
        {
            int nodeindex = e != null && e.ilist != null && e.ilist.Count > 0 ? e.ilist[0] : -1;
            if (nodeindex < 0 && e != null && !e.usercancel)
            {
                return;
            }
            ClearSnapNavigationhandler(false);
            _navigateLineNodeIferenced = false;
            if (e == null || e.usercancel)
            {
                return;
            }
            StartWithIndex(nodeindex, FromPointManager);
        }
    }
}
