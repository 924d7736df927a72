/*
 * Finds the shortest planar distance from a point to a polyline, or across several polylines, and
 * some overloads also report the contact point. Each polyline overload walks consecutive vertex
 * pairs and asks a segment-level helper, shortestdistanceinlimits or shortestdistancenolimits, for
 * the distance to that segment, keeping the minimum. Constants.HUGEVAL serves as the "nothing
 * found" result for empty input, and the getmindist overloads also return it when any exception is
 * caught. A polyline with a single vertex falls back to the point-to-point Distancexy.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Numerics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class SolvarixCogo
    {
        /// <summary>
        /// Passes each polyline to a per-polyline shortestdistancenolimits overload and keeps the
        /// strictly smaller result, so on a tie the earlier polyline's contact point is kept. For
        /// example, distances 5, 3 and 3 return 3 with the second list's contact point. An empty
        /// outer list returns HUGEVAL with a default contact model.
        /// </summary>
        public static double shortestdistancenolimits(List<List<CoordinateModel>> CoordinateModellists, CoordinateModel c, out CoordinateModel contactCoordinateModel, bool onRefLine, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            contactCoordinateModel = new CoordinateModel();
            var shortestdist = Constants.HUGEVAL;
            if (CoordinateModellists.Count == 0) { return shortestdist; }
            foreach (var item in CoordinateModellists)
            {
                CoordinateModel _contactCoordinateModel;
                var dist = shortestdistancenolimits(item, c, out _contactCoordinateModel, onRefLine,projectionReductionType,falseEasting,zoneOriginScale);
                if (dist < shortestdist)
                {
                    shortestdist = dist;
                    contactCoordinateModel = _contactCoordinateModel;
                }
            }
            return shortestdist;
        }

        /// <summary>
        /// Returns the index of the start vertex of the nearest segment, or -1 for fewer than two
        /// vertices. For 4 vertices it tests segments 0, 1 and 2 and stops when FromIndex reaches
        /// 3. Ties keep the lower index, and if no segment's distance is below HUGEVAL the result
        /// also stays -1.
        /// </summary>
        public static int GetSegmentWithShortestDistance(List<CoordinateModel> CoordinateModels, CoordinateModel c)
        {
            double curdist = 0;
            int FromIndex = 0;
            double ShortestDist = Constants.HUGEVAL;
            int EdgeSegmentIndex = -1;
            while (true)
            {
                if (FromIndex >= (CoordinateModels.Count - 1))
                {
                    return EdgeSegmentIndex;
                }
                curdist = shortestdistanceinlimits(CoordinateModels[FromIndex], CoordinateModels[FromIndex + 1], c);
                if (curdist < ShortestDist)
                {
                    ShortestDist = curdist;
                    EdgeSegmentIndex = FromIndex;
                }
                FromIndex = FromIndex + 1;
            }
        }

        /// <summary>
        /// Uses the bounded segment helper and reports no contact point; although the list is
        /// passed by ref, it is never reassigned. Any exception thrown while scanning becomes
        /// HUGEVAL.
        /// </summary>
        public static double getmindist(ref List<CoordinateModel> nodeCoordinateModels, CoordinateModel c)
        {
            try
            {
                var shortestdist = Constants.HUGEVAL;
                if (nodeCoordinateModels == null || nodeCoordinateModels.Count == 0)
                    return shortestdist;

                var cc = new CoordinateModel();
                int i = 0;
                double curdist = 0;
                foreach (var item in nodeCoordinateModels)
                {
                    var c1 = item;

                    // The count never changes during the loop, so this test only takes effect on
                    // the first item of a one-vertex list.
                    if (nodeCoordinateModels.Count == 1)//so that dist is found for pts in continuing way 
                    {
                        return Distancexy(c, c1);
                    }
                    // cc holds the previous vertex, so no segment exists until the second item.
                    if (i > 0)
                    {
                        curdist = shortestdistanceinlimits(cc, c1, c);
                        if (curdist < shortestdist)
                        {
                            shortestdist = curdist;
                        }
                    }
                    cc = c1;
                    i = i + 1;
                }

                return shortestdist;
            }
            catch { return Constants.HUGEVAL; }
        }

        /// <summary>
        /// Works like the bounded overload but calls the unbounded segment helper and keeps the
        /// contact point of the nearest segment. The contact point is reset before the empty-list
        /// check, so empty input returns HUGEVAL with a default contact model. If an exception is
        /// caught, the contact point keeps whatever best value was stored before it.
        /// </summary>
        [Pure]
        public static double getmindist(ref List<CoordinateModel> nodeCoordinateModels, CoordinateModel c, ref CoordinateModel contactCoordinateModel, bool onRefLine, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            //dist function with no limits search
            try
            {
                var shortestdist = Constants.HUGEVAL;
                contactCoordinateModel = new CoordinateModel();
                if (nodeCoordinateModels == null || nodeCoordinateModels.Count == 0)
                    return shortestdist;

                var cc = new CoordinateModel();
                int i = 0;
                foreach (var item in nodeCoordinateModels)
                {
                    var c1 = item;

                    if (nodeCoordinateModels.Count == 1)
                    {
                        contactCoordinateModel = c1;
                        return Distancexy(c, c1);
                    }
                    if (i > 0)
                    {
                        // The out value _1 is copied into contactCoordinateModel only when this
                        // segment improves on the current minimum.
                        var curdist = shortestdistancenolimits(cc, c1, c, out var _1, onRefLine, projectionReductionType, falseEasting, zoneOriginScale);
                        if (curdist < shortestdist)
                        {
                            shortestdist = curdist;
                            contactCoordinateModel = _1;
                        }
                    }
                    cc = c1;
                    i = i + 1;
                }

                return shortestdist;
            }
            catch { return Constants.HUGEVAL; }
        }

        /// <summary>
        /// Same scan as the ref-list overload above; only the list parameter differs, as it is
        /// passed by value here.
        /// </summary>
        [Pure]
        public static double getmindist(List<CoordinateModel> nodeCoordinateModels, CoordinateModel c, ref CoordinateModel contactCoordinateModel, bool onRefLine, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            //dist function with no limits search
            try
            {
                var shortestdist = Constants.HUGEVAL;
                contactCoordinateModel = new CoordinateModel();
                if (nodeCoordinateModels == null || nodeCoordinateModels.Count == 0)
                    return shortestdist;

                var cc = new CoordinateModel();
                int i = 0;
                foreach (var item in nodeCoordinateModels)
                {
                    var c1 = item;

                    if (nodeCoordinateModels.Count == 1)
                    {
                        contactCoordinateModel = c1;
                        return Distancexy(c, c1);
                    }
                    if (i > 0)
                    {
                        var curdist = shortestdistancenolimits(cc, c1, c, out var _1,onRefLine,projectionReductionType,falseEasting,zoneOriginScale);
                        if (curdist < shortestdist)
                        {
                            shortestdist = curdist;
                            contactCoordinateModel = _1;
                        }
                    }
                    cc = c1;
                    i = i + 1;
                }
                return shortestdist;
            }
            catch { return Constants.HUGEVAL; }
        }
    }
}
