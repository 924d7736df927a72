using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class Trigonometry
    {
        /// <summary>
        /// The state trapzd keeps between its calls: the number of new points of the next stage
        /// and the running estimate.
        /// </summary>
        private static int trapzdNewPoints;
        private static double trapzdEstimate;

        /// <summary>
        /// Adds the points of a polyline approximation to a circular arc to poly, with chords of
        /// about elementSize length: the arc length divided by elementSize, rounded up, gives the
        /// number of elements for PolyArc(ark, elements). An elementSize of zero or less gives one
        /// element.
        /// </summary>
        public static void PolyArc(ArcRecordModel ark, ref List<CoordinateModel> poly, double elementSize)
        {
            var elements = 1;
            if (!ark.Degenerate && elementSize > 0)
            {
                // The sweep is normalised the same way PolyArc(ark, elements) does it.
                var sa = ark.StartAngle;
                var fa = ark.EndAngle;
                while (sa < 0)
                {
                    sa += 360;
                }
                while (fa < sa)
                {
                    fa += 360;
                }

                var length = ark.Radius * SolvarixUnits.DegreesToRadians(fa - sa);
                elements = (int)Math.Ceiling(length / elementSize);
                if (elements < 1)
                {
                    elements = 1;
                }
            }

            poly.AddRange(PolyArc(ark, elements));
        }

        /// <summary>
        /// Builds the Bezier control list for the anchors: each anchor followed by two handles at a
        /// third and two thirds of the chord to the next anchor, and the last anchor at the end
        /// (the first one again when closed). CheckControlpts smooths the handles afterwards.
        /// </summary>
        public static void GetAllBezierControlPoints(List<CoordinateModel> anchors, ref List<CoordinateModel> controlpts, bool closed)
        {
            controlpts.Clear();
            var segments = closed ? anchors.Count : anchors.Count - 1;
            for (var i = 0; i < segments; i++)
            {
                var a = anchors[i];
                var b = anchors[(i + 1) % anchors.Count];
                controlpts.Add(SolvarixCogo.CloneCoordinateModel(a));
                controlpts.Add(new CoordinateModel { Type = a.Type, X = a.X + (b.X - a.X) / 3.0, Y = a.Y + (b.Y - a.Y) / 3.0, Z = a.Z + (b.Z - a.Z) / 3.0 });
                controlpts.Add(new CoordinateModel { Type = a.Type, X = a.X + 2.0 * (b.X - a.X) / 3.0, Y = a.Y + 2.0 * (b.Y - a.Y) / 3.0, Z = a.Z + 2.0 * (b.Z - a.Z) / 3.0 });
            }

            controlpts.Add(SolvarixCogo.CloneCoordinateModel(closed ? anchors[0] : anchors[anchors.Count - 1]));
        }

        /// <summary>
        /// Adds the vertical offset to the height of every coordinate of the list.
        /// </summary>
        public static void GetVertOffsets(double zoffset, ref List<CoordinateModel> coordinates)
        {
            for (var index = 0; index < coordinates.Count; index++)
            {
                AddVerticalOffset(index, zoffset, ref coordinates);
            }
        }
    }
}
