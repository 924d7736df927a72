/*
 * Turns polyline geometry into drawing parameters: a bulge segment into an arc's centre, radius
 * and angles; a coordinate ring into a winding test and optional in-place reversal; two
 * local/world point pairs into a symbol's rotation, uniform scale and base; and a box into the
 * axis-aligned bound of its transformed corners. The methods share no state. Each works only from
 * its arguments and helpers such as SetRotate, FindAngle, Transform2DCoord and updateboundbox.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using System.Diagnostics.CodeAnalysis;
using Brimeto.Solvarix.Mathematics.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class SolvarixCogo
    {
        /// <summary>
        /// Replaces arcRecord with a new record describing the arc from oldc to c whose bulge is
        /// the tangent of a quarter of its included angle; positive bulge sweeps with increasing
        /// angle, negative with decreasing.
        /// </summary>
        public static void ProcessBulge(CoordinateModel oldc, CoordinateModel c, double bulge, ref ArcRecordModel arcRecord)
        {
            double _angle;
            double _radius;
            double _d;
            double _dx;
            double _dy;
            double _th = 0.001;
            RotateRecord _revertRotation;
            double _a;
            double _b;
            double _a1st;
            double _a2nd;
            // A zero-length chord returns this fresh record unfilled; only the near-zero bulge
            // branch fills in endpoints.
            arcRecord = new ArcRecordModel();
            // Bulges under 0.001 in magnitude are treated as straight segments and flagged
            // Degenerate.
            if (Math.Abs(bulge) < _th)
            {
                arcRecord.Coordinate0 = oldc;
                arcRecord.Coordinate1 = c;
                arcRecord.Degenerate = true;
                return;
            }

            var _linelengthSq = (c.X - oldc.X) * (c.X - oldc.X) + (c.Y - oldc.Y) * (c.Y - oldc.Y);
            if (_linelengthSq.Equals(0.0))
                return;
            _d = Math.Sqrt(_linelengthSq);
            // Inverts the bulge definition. For example, bulge 0.5 and chord 2 give angle
            // 4·atan(0.5) ≈ 106.26°, so radius = 1/sin(53.13°) = 1.25 and the centre offset _dy =
            // √(1.5625 − 1) = 0.75. Bulge 1 gives a semicircle with _dy 0.
            _angle = 4 * Math.Atan(Math.Abs(bulge));
            _radius = _d / 2 / System.Math.Sin(_angle / 2);
            SetRotate(oldc.X, oldc.Y, c.X, c.Y, out _revertRotation);
            _dx = _d / 2;
            _dy = Math.Sqrt(_radius * _radius - _dx * _dx);
            // The centre lies across the chord for negative bulges and again for arcs over a half
            // circle (|bulge| > 1). When both hold, the two flips cancel.
            if ((bulge < 0) != (Math.Abs(bulge) > 1))
                _dy = -_dy;
            // Rotates the centre, found in the chord-aligned frame, back into world coordinates.
            RotateFromHor(_dx, _dy, _revertRotation, out _a, out _b);
            _a1st = FindAngle(_a, _b, oldc.X, oldc.Y);
            _a2nd = FindAngle(_a, _b, c.X, c.Y);
            // Unwraps the end angle so that EndAngle − StartAngle carries the sweep's sign: at or
            // above the start for positive bulge, at or below it for negative.
            if (bulge > 0)
            {
                while (_a2nd < _a1st)
                {
                    _a2nd += 2 * Math.PI;
                }
            }
            else
            {
                while (_a2nd > _a1st)
                {
                    _a2nd -= 2 * Math.PI;
                }
            }

            arcRecord.EndAngle = _a2nd;
            arcRecord.StartAngle = _a1st;
            arcRecord.Radius = _radius;
            arcRecord.Coordinate0.X = _a;
            arcRecord.Coordinate0.Y = _b;
            // The arc centre takes the mean height of the two endpoints.
            arcRecord.Coordinate0.Z = (c.Z + oldc.Z) / 2;
            arcRecord.Degenerate = false;
        }

        /// <summary>
        ///  this method tries to invite if the sense of a figure is clockwise 
        /// </summary>
        public static bool ClockwiseSense(List<CoordinateModel> CoordinateModels)
        {
            int iNextPoint;
            int iAfterNextPoint;
            // Lists with fewer than four entries are reported as clockwise without measuring.
            if (CoordinateModels.Count < 4)
                return true;

            double _dAngle = 0d;
            double _ClockwiseMinimum;
            double _ClockwiseMaximum;
            for (int iPoint = 0; iPoint < CoordinateModels.Count - 2; iPoint++)
            {
                iNextPoint = iPoint + 1;
                iAfterNextPoint = iNextPoint + 1;
                if (iAfterNextPoint > CoordinateModels.Count - 1)
                    iAfterNextPoint -= CoordinateModels.Count - 1;
                double _dWithinPlaneAngle = FindDegAngleBetween(CoordinateModels[iNextPoint], CoordinateModels[iAfterNextPoint],
                    CoordinateModels[iNextPoint], CoordinateModels[iPoint]);
                _dAngle += _dWithinPlaneAngle;
            }

            // Converts the summed corner angles to quarter turns. With n = Count − 1 corners (a
            // closed list repeating its first point), a polygon's interior angles total 2n − 4
            // quarter turns and its exterior angles 2n + 4.
            _dAngle /= 90d;
            _ClockwiseMaximum = 2 * (CoordinateModels.Count - 1) - 4;
            _ClockwiseMinimum = 2 * (CoordinateModels.Count - 1) + 4;
            // Whichever total the sum lies nearer decides the result. A tie returns false.
            if (Math.Abs(_dAngle - _ClockwiseMaximum) > Math.Abs(_dAngle - _ClockwiseMinimum))
                return true;
            return false;
        }

        /// <summary>
        /// Reverses the list in place when it is not already clockwise. Lists under four entries
        /// are left unchanged.
        /// </summary>
        public static void MakeClockwise(List<CoordinateModel> CoordinateModels)
        {
            if (!ClockwiseSense(CoordinateModels))
                CoordinateModels.Reverse();
        }

        /// <summary>
        /// Lists under four entries count as clockwise, so they are always reversed here.
        /// </summary>
        public static void MakeAntiClockwise(List<CoordinateModel> CoordinateModels)
        {
            if (ClockwiseSense(CoordinateModels))
                CoordinateModels.Reverse();
        }

        /// <summary>
        /// This method computes the symbols base (anchor) coordinates in the world coordinates
        /// and the base plus the length/width in local symbol coordinates. The symbol origin is
        /// scaled and rotated onto the world baseline.
        /// </summary>
        public static bool getanchors(CoordinateModel world1, CoordinateModel world2, CoordinateModel local1,
            CoordinateModel local2,
            ref CoordinateModel worldbase, ref MacroRectangleModel s)
        {
            CoordinateModel _local1;
            CoordinateModel _local2;
            CoordinateModel _delta0;
            CoordinateModel _delta1;
            double _angle0;
            double _angle180;
            double _numerator;
            double _denominator;
            double _epsilon = 0.00001;
            double _cos;
            double _sin;
            _local1 = new CoordinateModel();
            _local2 = new CoordinateModel();
            _delta1 = new CoordinateModel();
            _delta0 = new CoordinateModel();
            worldbase.X = world1.X;
            worldbase.Y = world1.Y;
            _local1.X = local1.X;
            _local1.Y = local1.Y;
            _local2.X = local2.X;
            _local2.Y = local2.Y;
            _delta1.X = _local1.X - _local2.X;
            _delta1.Y = _local1.Y - _local2.Y;
            // calculate the angle of rotation for the two world points. This is also the rotation angle of the object.
            _delta0.X = world1.X - world2.X;
            _delta0.Y = world1.Y - world2.Y;
            // These are the cross and dot products of the local delta with the world delta, so the
            // atan gives the rotation from local to world, known only up to 180°.
            _numerator = -(_delta0.X * _delta1.Y - _delta0.Y * _delta1.X);
            _denominator = _delta1.X * _delta0.X + _delta1.Y * _delta0.Y;
            // Near-perpendicular deltas would divide by almost zero, so 90° and 270° are used
            // directly.
            if (Math.Abs(_denominator) < _epsilon)
            {
                _angle0 = 90;
                _angle180 = 270;
            }
            else
            {
                _angle0 = SolvarixUnits.RadiansToDegrees(Math.Atan(_numerator / _denominator));
                _angle180 = _angle0 + 180;
            }

            _cos = SolvarixMath.cos_degree(_angle0);
            _sin = SolvarixMath.sin_degree(_angle0);
            s.Rotation = _angle0;
            _numerator = _delta0.X;
            // The scale is the world delta's X over the rotated local delta's X. The code falls
            // back to Y components when the world X is near zero, and to 1 when the divisor
            // vanishes. Example: local delta (1,0) and world delta (0,2) give 90°, then 2/1 =
            // scale 2.
            _denominator = _delta1.X * _cos - _delta1.Y * _sin;
            if (Math.Abs(_numerator) < _epsilon)
            {
                _numerator = _delta0.Y;
                _denominator = _delta1.Y * _cos + _delta1.X * _sin;
            }

            if (Math.Abs(_denominator) < _epsilon)
                s.Width = 1;
            else
                s.Width = _numerator / _denominator;
            s.Height = s.Width;
            // A negative scale means the atan picked the wrong half turn, so the scale is
            // recomputed at the opposite angle.
            if (s.Width < 0)
            {
                _cos = SolvarixMath.cos_degree(_angle180);
                _sin = SolvarixMath.sin_degree(_angle180);
                s.Rotation = _angle180;
                _numerator = _delta0.X;
                _denominator = _delta1.X * _cos - _delta1.Y * _sin;
                if (Math.Abs(_numerator) < _epsilon)
                {
                    _numerator = _delta0.Y;
                    _denominator = _delta1.Y * _cos + _delta1.X * _sin;
                }

                if (Math.Abs(_denominator) < _epsilon)
                    s.Width = 1;
                else
                    s.Width = _numerator / _denominator;
                s.Height = s.Width;
            }

            // Places the base so that local1, scaled and rotated, lands exactly on world1.
            worldbase.X = world1.X - s.Width * _local1.X * _cos + s.Height * _local1.Y * _sin;
            worldbase.Y = world1.Y - s.Height * _local1.Y * _cos - s.Width * _local1.X * _sin;
            return true;
        }

        /// <summary>
        /// Maps all four corners of the box, not just the minimum and maximum. Under rotation any
        /// corner can become an extreme. Each mapped corner is folded into the box built so far,
        /// starting from an empty one.
        /// </summary>
        public static RectangleBoxModel Transform2DBound(Brimeto.Solvarix.Storage.Core.Model.Symbol.TransformRecord transRectangle, RectangleBoxModel rectangleBoxModel)
        {
            RectangleBoxModel retRetVal = new RectangleBoxModel();
            CoordinateModel transCoord = Transform2DCoord(transRectangle, rectangleBoxModel.MinimumCoordinateModel);
            RectangleBoxModel retVal1 = updateboundbox(retRetVal, transCoord);
            transCoord = Transform2DCoord(transRectangle, rectangleBoxModel.MaximumCoordinateModel);
            RectangleBoxModel retVal2 = updateboundbox(retVal1, transCoord);
            // The reused point holds each of the two mixed corners in turn.
            CoordinateModel crsTemp = new CoordinateModel
            {
                Y = rectangleBoxModel.MinimumCoordinateModel.Y,
                X = rectangleBoxModel.MaximumCoordinateModel.X
            };
            transCoord = Transform2DCoord(transRectangle, crsTemp);
            RectangleBoxModel retVal3 = updateboundbox(retVal2, transCoord);
            crsTemp.X = rectangleBoxModel.MinimumCoordinateModel.X;
            crsTemp.Y = rectangleBoxModel.MaximumCoordinateModel.Y;
            transCoord = Transform2DCoord(transRectangle, crsTemp);
            RectangleBoxModel retVal4 = updateboundbox(retVal3, transCoord);
            return retVal4;
        }
    }
}
