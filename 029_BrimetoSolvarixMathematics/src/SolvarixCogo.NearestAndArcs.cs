#region Using directives

using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
#nullable enable

#endregion


namespace Brimeto.Solvarix.Mathematics {
    /// <summary>
    ///     Provides methods to do common COGO functions.
    /// </summary>
    public static partial class SolvarixCogo {
        #region Static Public Methods
        /// <summary>
        ///     The getmindist function finds the shortest 2D distance from a point (c) to the
        ///     segments of the polyline given by nodeCoordinateModels.  The distance of each
        ///     segment is limited to the segment itself.  If there is only one coordinate,
        ///     the distance between that coordinate and c is returned.
        /// </summary>
        /// <param name="nodeCoordinateModels">collection of nodes to search through </param>
        /// <param name="c">starting 2D point </param>
        /// <returns>minimum distance from node model to point</returns>
        public static double getmindist(List<CoordinateModel> nodeCoordinateModels, CoordinateModel c) {
            // Returns HUGEVAL when the list is empty, and also when anything inside throws, so
            // callers cannot tell a failure from "no segment".
            double retval;
            try {
                double mindist = Constants.HUGEVAL; // too big for practical purposes, shouldn't ever be identified in context
                if (nodeCoordinateModels.Count > 0) {
                    CoordinateModel prev = new();
                    int count = 0;
                    foreach (CoordinateModel cur in nodeCoordinateModels) {
                        // A single vertex has no segment, so the plain 2D distance to that vertex
                        // is the result.
                        if (nodeCoordinateModels.Count == 1) {
                            double tempxx = Distancexy(c, cur);
                            return tempxx;
                        }

                        // The first vertex only seeds prev. The placeholder prev from before the
                        // loop is never measured against.
                        if (count > 0) {
                            double newmindist = shortestdistanceinlimits(prev, cur, c);
                            // A strict comparison keeps the earliest segment when two are equally
                            // close.
                            if (newmindist < mindist) {
                                mindist = newmindist;
                            }
                        }

                        prev = cur;
                        count++;
                    }
                }

                retval = mindist;
            } catch {
                retval = Constants.HUGEVAL;
            }

            return retval;
        }

        /// <summary>
        ///     The CloneCoordinateModel function copies the values of one
        ///     coordinate model to a new coordinate model.
        /// </summary>
        /// <param name="coordinateModel"> model to copy </param>
        /// <returns>copy of model</returns>
        public static CoordinateModel CloneCoordinateModel(CoordinateModel coordinateModel) {
            CoordinateModel retModel = new() {
                X = coordinateModel.X,
                Y = coordinateModel.Y,
                Z = coordinateModel.Z,
                Type = coordinateModel.Type
            };
            return retModel;
        }

        private static bool IsValidCoordinate(CoordinateModel k) {
            return !(double.IsNaN(k.X) || double.IsNaN(k.Y) || double.IsNaN(k.Z));
        }

        /// <summary>
        ///     Returned value is the shortest distance between c and a line that passes through the points in nodeCoordinateModels.<br />
        ///     If there are 2 or more coordinates in nodeCoordinateModels, contactCoordinateModel returns with the projection of c on to the
        ///     line that passes through points in nodeCoordinateModels.<br />
        ///     If there are 2 or more coordinates in nodeCoordinateModels, segStart and segEnd are returned with the start and end points of the
        ///     segment in nodeCoordinateModels that is the shortest distance from c.<br />
        ///     If the there is only 1 coordinate in nodeCoordinateModels, contactCoordinateModel returns with the coordinate in nodeCoordinateModels,
        ///     that is always the shortestDistance from c.
        /// </summary>
        /// <param name="nodeCoordinateModels">List of a coordinates of a polyline or splitline. </param>
        /// <param name="c">Coordinate model of the point to which the shortest distance is to be calculated.</param>
        /// <param name="contactCoordinateModel">Coordinate model of the point on the polyline or splitline identified by nodeCoordinateModels that is the projection of c on to the line or the shortest distance point to c.</param>
        /// <param name="segStart">Coordinate model of segment beginning if there are more than one model in nodeCoordinateModels</param>
        /// <param name="segEnd">Coordinate model of segment end if there are more than one model in nodeCoordinateModels</param>
        /// <param name="onRefLine">True if the line is a reference line</param>
        /// <param name="distanceRelative">The relative chainage from beginning of reference line to c</param>
        /// <param name="isOrthogonal">Is c perpindicular to reference line</param>
        /// <param name="projectionReductionType">Projection mode used for calculations</param>
        /// <param name="falseEasting">Useful False Easting</param>
        /// <param name="zoneOriginScale">Zone Origin Scale Factor</param>
        /// <returns>The shortest distance between c and a line that passes through the points in nodeCoordinateModels.  Will be HUGEVAL if no such distance exists.</returns>
        public static double getmindist(List<CoordinateModel> nodeCoordinateModels, CoordinateModel c
            , ref CoordinateModel contactCoordinateModel, ref CoordinateModel segStart, ref CoordinateModel segEnd, bool onRefLine, out double distanceRelative, out bool isOrthogonal, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale) {
            // The out values stay at false and 0 when the list is empty, has one vertex, or
            // throws.
            isOrthogonal = false;
            distanceRelative = 0;
            double retval;
            try {
                double mindist = Constants.HUGEVAL; // too big for practical purposes, shouldn't ever be identified in context
                // The contact point is reset before the search, so an empty list yields a new
                // default model, not the caller's.
                contactCoordinateModel = new CoordinateModel();
                if (nodeCoordinateModels.Count > 0) {
                    CoordinateModel prev = new();
                    int count = 0;
                    foreach (CoordinateModel cur in nodeCoordinateModels) {
                        // With one vertex the contact is that same list element, while segStart
                        // and segEnd get separate copies of it.
                        if (nodeCoordinateModels.Count == 1) {
                            contactCoordinateModel = cur;
                            segStart = CloneCoordinateModel(cur);
                            segEnd = CloneCoordinateModel(cur);
                            double tempxx = Distancexy(c, cur);
                            return tempxx;
                        }

                        if (count > 0) {
                            // Unlike the overload above, each segment is measured with
                            // shortestdistancenolimits. The contact point, chainage d and flag are
                            // kept only for the winning segment.
                            double newmindist = shortestdistancenolimits(prev, cur, c, out CoordinateModel tempcm, onRefLine, out double d, out bool isGeodetic, projectionReductionType, falseEasting, zoneOriginScale);
                            if (newmindist < mindist) {
                                mindist = newmindist;
                                // Copies are stored so later changes to the returned segment ends
                                // leave the list vertices unchanged.
                                segStart = CloneCoordinateModel(prev);
                                segEnd = CloneCoordinateModel(cur);
                                contactCoordinateModel = tempcm;
                                distanceRelative = d;
                                isOrthogonal = isGeodetic;
                            }
                        }

                        prev = cur;
                        count++;
                    }
                }

                retval = mindist;
            } catch {
                retval = Constants.HUGEVAL;
            }

            return retval;
        }

        /// <summary>
        ///     The ShortestDistance function calculates the shortest distance from a point (c) to
        ///     a line that passes through points anchor1 and anchor2. <br />
        ///     If line anchor1 to anchor2 equals a point then the distance
        ///     between anchor1 and c is calculated.
        /// </summary>
        /// <param name="anchor1">First point on line</param>
        /// <param name="anchor2">Second point on line</param>
        /// <param name="c">point to calculate shortest distance to</param>
        /// <returns>the shortest distance from a point (c) to a line that passes through points anchor1 and anchor2.</returns>
        public static double shortestdistance(CoordinateModel anchor1, CoordinateModel anchor2, CoordinateModel c) {
            // Two coincident anchors give no direction for the rotation, so the distance falls
            // back to the point-to-point distance.
            if (SolvarixMath.coincidentxy(anchor1, anchor2)) {
                return SolvarixMath.sqrt(SolvarixMath.sqr(anchor1.X - c.X) + SolvarixMath.sqr(anchor1.Y - c.Y));
            }

            // The rotation lays anchor1 to anchor2 along the u axis, so v is the perpendicular
            // offset of c. The line is unbounded, and u is not used.
            SetRotate(anchor1.X, anchor1.Y, anchor2.X, anchor2.Y, out RotateRecord rotateRecord);
            RotateToHor(c.X, c.Y, rotateRecord, out double u, out double v);
            return Math.Abs(v);
        }

        /// <summary>
        ///     The findnearestCoordinateModel function finds the coordinate in CoordinateModelcoll that
        ///     is the closest coordinate (2D) to the coordinate model given by staffc.
        /// </summary>
        /// <param name="CoordinateModelcol"> collection to search</param>
        /// <param name="staffc"> point to start from</param>
        /// <param name="mindistc"> returned distance to closest node model</param>
        /// <returns>the index into the closes node model</returns>
        public static int findnearestCoordinateModel(ref List<CoordinateModel> CoordinateModelcol
            , CoordinateModel staffc
            , ref double mindistc) {
            // An empty list returns -1 with mindistc left at HUGEVAL.
            int minindex = -1;
            CoordinateModel nc = new();
            mindistc = Constants.HUGEVAL;
            for (int i = 0; i < CoordinateModelcol.Count; i++) {
                nc = CoordinateModelcol[i];
                double tempdist = SolvarixMath.sqr(staffc.X - nc.X) + SolvarixMath.sqr(staffc.Y - nc.Y);
                // sqrt is applied only to a positive sum. An exact match gives a distance of 0.
                if (tempdist > 0.0) {
                    tempdist = SolvarixMath.sqrt(tempdist);
                } else {
                    tempdist = 0.0;
                }

                // A strict comparison means the lowest index wins among equally near vertices.
                if (tempdist < mindistc) {
                    mindistc = tempdist;
                    minindex = i;
                }
            }

            return minindex;
        }

        /// <summary>
        ///     Simple Three Point Arc Routine
        ///     Sets up an Arc record.
        /// </summary>
        /// <param name="c0">First Coordinate to calculate</param>
        /// <param name="c1">Second Coordinate model on arc</param>
        /// <param name="c2">Last Coordinate model</param>
        /// <param name="arcRecord">Record to return arc Results</param>
        public static void Arc3PtsToCircular(CoordinateModel c0, CoordinateModel c1, CoordinateModel c2,
            ref ArcRecordModel arcRecord) {
            double xmid, ymid;
            // These defaults describe a degenerate record. Every early return leaves them in
            // place, with the two distinct end points stored as a straight chord.
            arcRecord.StartAngle = 0.0;
            arcRecord.Degenerate = true;
            arcRecord.Radius = 1.0;
            arcRecord.EndAngle = 0.0;
            // When two of the three points coincide within tolerance, only the two distinct points
            // are kept.
            if (SolvarixUnits.WithinTol(c0.X - c1.X) && SolvarixUnits.WithinTol(c0.Y - c1.Y)) {
                arcRecord.Coordinate0 = c0;
                arcRecord.Coordinate1 = c2;
                return;
            }

            if (SolvarixUnits.WithinTol(c0.X - c2.X) && SolvarixUnits.WithinTol(c0.Y - c2.Y)) {
                arcRecord.Coordinate0 = c1;
                arcRecord.Coordinate1 = c2;
                return;
            }

            if (SolvarixUnits.WithinTol(c1.X - c2.X) && SolvarixUnits.WithinTol(c1.Y - c2.Y)) {
                arcRecord.Coordinate0 = c0;
                arcRecord.Coordinate1 = c1;
                return;
            }

            // c0 goes to the origin and c1 onto the positive u axis at distance Hypotenuse. (zu2,
            // zv2) is c2 in that frame.
            SetRotate(c0.X, c0.Y, c1.X, c1.Y, out RotateRecord RotateRecord);
            RotateToHor(c2.X, c2.Y, RotateRecord, out double zu2, out double zv2);
            // Collinear points form a straight chord. It spans the two outermost points, chosen by
            // where c2 falls along the u axis.
            if (SolvarixUnits.WithinTol(zv2)) {
                // If c2 lies behind c0, then c1 and c2 are the outer pair.
                if (zu2 < 0.0) {
                    arcRecord.Coordinate0 = c1;
                    arcRecord.Coordinate1 = c2;
                    return;
                }

                // If c2 lies beyond c1, then c0 and c2 are the outer pair. Otherwise c2 lies
                // between them and c0 to c1 spans all three.
                if (zu2 > RotateRecord.Hypotenuse) {
                    arcRecord.Coordinate0 = c0;
                    arcRecord.Coordinate1 = c2;
                    return;
                }

                arcRecord.Coordinate0 = c0;
                arcRecord.Coordinate1 = c1;
                return;
            }

            arcRecord.Degenerate = false;
            // The centre is equidistant from c0 (0,0) and c1 (h,0), so its u value is h/2.
            xmid = RotateRecord.Hypotenuse / 2.0;
            // Setting the distance to c0 equal to the distance to c2 gives v = (zu2² + zv2² −
            // 2·xmid·zu2) / (2·zv2). For example, with h = 2 and c2 at (1, 1), xmid is 1, v is (1
            // + 1 − 2)/2 = 0, and the radius is 1. zv2 is nonzero here because of the collinear
            // test.
            ymid = (zu2 * zu2 + zv2 * zv2 - 2.0 * xmid * zu2) / (2.0 * zv2);
            // The centre is mapped back into the original coordinate frame.
            RotateFromHor(xmid, ymid, RotateRecord, out xmid, out ymid);
            if (arcRecord.Radius > 0.0) {
                arcRecord.Radius = (xmid - c0.X) * (xmid - c0.X) +
                                   (ymid - c0.Y) * (ymid - c0.Y);
                arcRecord.Radius = SolvarixMath.sqrt(arcRecord.Radius);
            }

            // The side of the c0 to c1 line that c2 lies on decides which end point the start
            // angle is taken from.
            if (zv2 > 0.0) {
                arcRecord.StartAngle = FindDegAngle(xmid, ymid, c0.X, c0.Y);
                arcRecord.EndAngle = FindDegAngle(xmid, ymid, c2.X, c2.Y);
            } else {
                arcRecord.StartAngle = FindDegAngle(xmid, ymid, c2.X, c2.Y);
                arcRecord.EndAngle = FindDegAngle(xmid, ymid, c0.X, c0.Y);
            }

            // EndAngle is raised until it is not below StartAngle, so the sweep is EndAngle −
            // StartAngle, in degrees.
            while (arcRecord.EndAngle < arcRecord.StartAngle) {
                arcRecord.EndAngle += 360.0;
            }

            // For a true arc, Coordinate0 holds the centre, written into the existing object, with
            // its Z taken from c0.
            arcRecord.Coordinate0.X = xmid;
            arcRecord.Coordinate0.Y = ymid;
            arcRecord.Coordinate0.Z = c0.Z;
        }
        #endregion Static Public Methods
    }
}
