using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.Storage
{
    /// <summary>
    /// The COGO computations construction and stakeout rest on, against values worked out by hand,
    /// with no projection reduction.
    /// </summary>
    public class CogoTests
    {
        private const ProjectionReductionType NoReduction = ProjectionReductionType.None;

        private static CoordinateModel C(double x, double y, double z = 0.0)
        {
            return new CoordinateModel { X = x, Y = y, Z = z };
        }

        private static void AssertAt(CoordinateModel c, double x, double y, int precision = 6)
        {
            Assert.Equal(x, c.X, precision);
            Assert.Equal(y, c.Y, precision);
        }

        [Fact]
        public void BilaterationPutsThePointOnTheChosenSideAndRefusesDistancesThatDoNotMeet()
        {
            // Base 10 with distances 6 and 8: 6-8-10 triangle, foot 3.6 along, 4.8 off the base.
            Assert.True(SolvarixCogo.Bilatsub(out var left, C(0, 0), C(10, 0), 6, 8, true, NoReduction, 0, 1));
            AssertAt(left, 3.6, 4.8);
            Assert.True(SolvarixCogo.Bilatsub(out var right, C(0, 0), C(10, 0), 6, 8, false, NoReduction, 0, 1));
            AssertAt(right, 3.6, -4.8);

            // 2 + 3 < 10: the circles do not meet; a base of no length has no direction.
            Assert.False(SolvarixCogo.Bilatsub(out _, C(0, 0), C(10, 0), 2, 3, true, NoReduction, 0, 1));
            Assert.False(SolvarixCogo.Bilatsub(out _, C(5, 5), C(5, 5), 2, 3, true, NoReduction, 0, 1));
        }

        [Fact]
        public void ChainAndOffsetMeasuresAlongTheBaseAndScalesToTheMeasuredLength()
        {
            // Base running north from (0,0) to (0,10), heights 0 to 10: chain 4, offset 3 lies 3
            // to the left (west) of the point 4 along, at height 4.
            SolvarixCogo.ChainAndOffset(out var leftOf, C(0, 0, 0), C(0, 10, 10), 4, 3, 0, true, NoReduction, 0, 1);
            AssertAt(leftOf, -3, 4);
            Assert.Equal(4, leftOf.Z, 6);

            SolvarixCogo.ChainAndOffset(out var rightOf, C(0, 0, 0), C(0, 10, 10), 4, 3, 0, false, NoReduction, 0, 1);
            AssertAt(rightOf, 3, 4);

            // A measured base length of 5 for a grid length of 10 doubles chain and offset.
            SolvarixCogo.ChainAndOffset(out var scaled, C(0, 0, 0), C(0, 10, 10), 4, 3, 5, true, NoReduction, 0, 1);
            AssertAt(scaled, -6, 8);
            Assert.Equal(8, scaled.Z, 6);

            // Coincident base points: no rotation, the chain goes along x and the offset along y.
            SolvarixCogo.ChainAndOffset(out var noBase, C(1, 1), C(1, 1), 4, 3, 0, true, NoReduction, 0, 1);
            AssertAt(noBase, 5, 4);
        }

        [Fact]
        public void ExtendAndNormalFollowTheLine()
        {
            // Horizontal extension of (0,0)-(3,4) by 5 reaches (6,8) at the height of the end point.
            SolvarixCogo.Extend(out var horizontal, C(0, 0, 0), C(3, 4, 2), 5, false, NoReduction, 0, 1);
            AssertAt(horizontal, 6, 8);
            Assert.Equal(2, horizontal.Z, 6);

            // Along the slope (0,0,0)-(0,3,4), length 5, another 5 doubles the vector.
            SolvarixCogo.Extend(out var slope, C(0, 0, 0), C(0, 3, 4), 5, true, NoReduction, 0, 1);
            AssertAt(slope, 0, 6);
            Assert.Equal(8, slope.Z, 6);

            // The foot of the perpendicular from (4,-3) on the base (0,0)-(10,0) is (4,0); a point
            // on the right of the base gives true, one on the left false.
            Assert.True(SolvarixCogo.Normal(C(0, 0), C(10, 0, 10), C(4, -3), out var foot));
            AssertAt(foot, 4, 0);
            Assert.Equal(4, foot.Z, 6);
            Assert.False(SolvarixCogo.Normal(C(0, 0), C(10, 0), C(4, 3), out _));
            // A base of no length (within the coincidence tolerance) gives its own point back.
            Assert.True(SolvarixCogo.Normal(C(5, 5), C(5.0005, 5), C(8, 9), out var same));
            AssertAt(same, 5, 5);
        }

        [Fact]
        public void ExtendFromTwoPointsOnOnePlanPositionGoesAlongXAndLeavesTheFirstPoint()
        {
            // Both base points at (2,3): no direction, so the new point is 5 along +X from the first.
            var first = C(2, 3, 7);
            SolvarixCogo.Extend(out var along, first, C(2, 3, 9), 5, false, NoReduction, 0, 1);
            AssertAt(along, 7, 3);
            Assert.Equal(7, along.Z, 6);
            AssertAt(first, 2, 3);
        }

        [Fact]
        public void HiddenPointReturnsItsCodesForBadInput()
        {
            // Taped 10 from P1 to P2 and 5 further: 1.5 times the vector (0,0,0)-(3,4,0).
            Assert.Equal(0, SolvarixCogo.HiddenPoint(out var c, 1, C(0, 0), C(3, 4), null, null, 5, 10, 0, 0, 0));
            AssertAt(c, 4.5, 6);

            Assert.Equal(3, SolvarixCogo.HiddenPoint(out _, 1, C(Constants.HUGEVAL, 0), C(3, 4), null, null, 5, 10, 0, 0, 0));
            Assert.Equal(4, SolvarixCogo.HiddenPoint(out _, 1, C(0, 0), C(3, 4), null, null, 0, 10, 0, 0, 0));
            Assert.Equal(5, SolvarixCogo.HiddenPoint(out _, 1, C(0, 0), C(0.01, 0), null, null, 5, 10, 0, 0, 0));
            // The coordinates are 5 apart, the tape says 10: flagged against a tolerance of 0.1.
            Assert.Equal(1, SolvarixCogo.HiddenPoint(out _, 1, C(0, 0), C(3, 4), null, null, 5, 10, 0, 0, 0.1));
        }

        [Fact]
        public void HiddenPointFromThreePointsLiesTheExtensionPastTheLastOne()
        {
            // Points at 0, 10 and 20 along x, taped 10 and 10, extended 5: all three estimates
            // agree on (25,0).
            Assert.Equal(0, SolvarixCogo.HiddenPoint(out var c, 2, C(0, 0), C(10, 0), C(20, 0), null, 5, 10, 10, 0, 0));
            AssertAt(c, 25, 0);
        }

        [Fact]
        public void BearingHeightComesFromTheSlopeDistance()
        {
            // 100 east at zenith 60 from height 10 with instrument 1.5: 86.6 across, 50 up.
            SolvarixCogo.Bearing(C(0, 0, 10), 90, 60, 100, 1.5, out var c, NoReduction, 0, 1);
            AssertAt(c, 86.602540, 0);
            Assert.Equal(61.5, c.Z, 6);
        }

        [Fact]
        public void PointInPolygonWhenTheTestLinePassesThroughVertices()
        {
            // A diamond whose bottom and top vertices lie straight below and above the point.
            var diamond = new List<CoordinateModel> { C(0, 1), C(1, 0), C(2, 1), C(1, 2) };
            var bounds = new RectangleBoxModel { MinimumCoordinateModel = C(0, 0), MaximumCoordinateModel = C(2, 2) };
            Assert.True(SolvarixCogo.iscoordinpoly(C(1, 1), diamond, bounds));
            Assert.False(SolvarixCogo.iscoordinpoly(C(0.2, 0.2), diamond, bounds));
        }

        [Fact]
        public void StakeoutDistanceToALineAndItsContactPoint()
        {
            // Within the segment (0,0)-(10,0): perpendicular distance, signed offset to the left.
            var d = SolvarixCogo.shortestdistancenolimits(C(0, 0), C(10, 0), C(4, -3), out var contact, false,
                out var signed, out var orthogonal, NoReduction, 0, 1);
            Assert.Equal(3, d, 6);
            Assert.Equal(-3, signed, 6);
            Assert.True(orthogonal);
            AssertAt(contact, 4, 0);

            // Past the end on the reference line the contact is the extended line's foot.
            d = SolvarixCogo.shortestdistancenolimits(C(0, 0), C(10, 0), C(12, 3), out contact, true,
                out _, out orthogonal, NoReduction, 0, 1);
            Assert.False(orthogonal);
            Assert.Equal(3, d, 6);
            AssertAt(contact, 12, 0);

            // Not on the reference line: the nearer end point.
            d = SolvarixCogo.shortestdistancenolimits(C(0, 0), C(10, 0), C(-3, 4), out contact, false,
                out _, out _, NoReduction, 0, 1);
            Assert.Equal(5, d, 6);
            AssertAt(contact, 0, 0);
        }

        [Fact]
        public void NearestDistanceToAPolylineStaysWithinItsSegments()
        {
            var polyline = new List<CoordinateModel> { C(0, 0), C(10, 0), C(10, 10) };
            Assert.Equal(2, SolvarixCogo.getmindist(polyline, C(12, 5)), 6);
            // Beyond the start the distance is to the first vertex, not to the extended line.
            Assert.Equal(5, SolvarixCogo.getmindist(polyline, C(-3, -4)), 6);
            Assert.Equal(1, SolvarixCogo.GetSegmentWithShortestDistance(polyline, C(11, 5)));
            Assert.Equal(5, SolvarixCogo.getmindist(new List<CoordinateModel> { C(0, 0) }, C(3, 4)), 6);
            Assert.Equal(Constants.HUGEVAL, SolvarixCogo.getmindist(new List<CoordinateModel>(), C(3, 4)));
        }

        [Fact]
        public void AzimuthFromFindAngleWithSwappedOrdinates()
        {
            // Called (north, east) as the stakeout and projection reduction do: north-east is 45
            // degrees, west 270, so the angle is kept in 0..360.
            Assert.Equal(45, SolvarixUnits.RadiansToDegrees(SolvarixCogo.FindAngle(0, 0, 1, 1)), 6);
            Assert.Equal(270, SolvarixUnits.RadiansToDegrees(SolvarixCogo.FindAngle(0, 0, 0, -1)), 6);
            // The measure tool's bearing takes the points as (x east, y north).
            Assert.Equal(135, SolvarixCogo.ErikBearing(C(0, 0), C(1, -1)), 6);
            // The angle between two lines is taken relative to the first: a right angle.
            Assert.Equal(Math.PI / 2, SolvarixCogo.FindAngleBetween(C(1, 1), C(2, 2), C(0, 0), C(-1, 1)), 6);
        }

        [Fact]
        public void OffsetLineForLineStakeout()
        {
            // A line from (0,0,5) to (10,0,6) offset 2 to the left and 1 up.
            var offset = new List<CoordinateModel>();
            Trigonometry.GetOffsetPathXYZ(2, 1, false, new List<CoordinateModel> { C(0, 0, 5), C(10, 0, 6) }, ref offset);
            Assert.Equal(2, offset.Count);
            AssertAt(offset[0], 0, 2);
            AssertAt(offset[1], 10, 2);
            Assert.Equal(6, offset[0].Z, 6);
            Assert.Equal(7, offset[1].Z, 6);

            // A corner: (0,0)-(10,0)-(10,10) offset 1 to the left puts the corner point at (9,1).
            Trigonometry.GetOffsetPathXYZ(1, 0, false, new List<CoordinateModel> { C(0, 0), C(10, 0), C(10, 10) }, ref offset);
            Assert.Equal(3, offset.Count);
            AssertAt(offset[1], 9, 1);

            // A single point gives no line.
            Trigonometry.GetOffsetPathXYZ(1, 0, false, new List<CoordinateModel> { C(0, 0) }, ref offset);
            Assert.Empty(offset);
        }

        [Fact]
        public void RectangleOnABaseKeepsEachBaseCornersHeightOnTheCornerBesideIt()
        {
            // Base (0,0,5)-(10,0,8), width 3 to the left: c4 is beside c1, c3 beside c2.
            Trigonometry.RotRect2Coords(C(0, 0, 5), C(10, 0, 8), 3, out var c3, out var c4);
            AssertAt(c4, 0, 3);
            Assert.Equal(5, c4.Z, 6);
            AssertAt(c3, 10, 3);
            Assert.Equal(8, c3.Z, 6);
        }

        [Fact]
        public void BlendedCornerKeepsEachLegsHeightOnItsHalfOfTheCurve()
        {
            // Legs 10 long rising 10 each, turning left and turning right: the curve starts 5 before
            // the apex on the left leg (height 5) and ends 5 after it on the right leg (height 15).
            foreach (var right in new[] { C(10, 10, 20), C(10, -10, 20) })
            {
                var curve = new List<CoordinateModel>();
                Assert.True(Trigonometry.getblendingclothoid(ref curve, C(0, 0, 0), C(10, 0, 10), right, 0, 0.5, true));
                Assert.Equal(5, curve[0].Z, 6);
                Assert.Equal(15, curve[curve.Count - 1].Z, 6);
            }
        }

        [Fact]
        public void CircleIsDividedIntoChordsNoLongerThanTheElementSize()
        {
            var ring = new List<CoordinateModel>();
            Trigonometry.PolyCircle(C(100, 200), 10, ref ring, 4);
            AssertAt(ring[0], 110, 200, 3);
            AssertAt(ring[ring.Count - 1], 110, 200, 3);
            for (var i = 0; i < ring.Count; i++)
            {
                Assert.Equal(10, SolvarixCogo.Distancexy(C(100, 200), ring[i]), 3);
                if (i > 0)
                {
                    Assert.True(SolvarixCogo.Distancexy(ring[i - 1], ring[i]) <= 4.0);
                }
            }
            // A circumference of 62.8 in chords of at most 4 needs at least 16 of them.
            Assert.True(ring.Count >= 17);
        }
    }
}
