/*
 * Turns a graphic into lists of coordinate runs. For a PolyMix graphic the elements are walked in
 * order, and line nodes and densified arcs are appended to one buffer. Each Break element closes
 * that buffer into a new run after near-duplicate neighbours are removed. A FlowLine graphic
 * yields its left and right specification lists as up to two runs, and any other graphic yields an
 * empty list.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Mathematics
{
    public static class Explode
    {
        public static List<List<CoordinateModel>> ExplodeToCoordinateModelList(BaseGraphicModel baseGraphicModel,
            Dictionary<int, CoordinateModel> coordinateDictionary, double elementSize)
        {
            // PolyMix is tested before FlowLine; a model of neither type gets an empty list rather
            // than null.
            var polymixGraphicModel = baseGraphicModel as PolyMixGraphicModel;
            var flowlineGraphicModel = baseGraphicModel as FlowLineGraphicModel;
            if (polymixGraphicModel != null)
                return ExplodeToCoordinatesList(polymixGraphicModel, coordinateDictionary, elementSize);
            if (flowlineGraphicModel != null)
                return ExplodeToCoordinatesList(flowlineGraphicModel, coordinateDictionary, elementSize);
            return new List<List<CoordinateModel>>();
        }

        private static List<List<CoordinateModel>> ExplodeToCoordinatesList(PolyMixGraphicModel polyMixGraphicModel,
            Dictionary<int, CoordinateModel> coordinateDictionary, double elementSize)
        {
            var polyMixCoordinates = new List<List<CoordinateModel>>();
            var points = new List<CoordinateModel>();
            CoordinateModel arcStart;
            CoordinateModel arcEnd;
            ArcRecordModel arc = default;

            // The switch is the loop body: break ends only the switch, while continue moves on to
            // the next element.
            foreach (var polyMixElement in polyMixGraphicModel.PolyMixElementList)
            switch (polyMixElement.PmePolyMixType)
            {
                case PolymixType.line:
                    // Node indices missing from the dictionary are silently skipped.
                    foreach (var nodeIndex in polyMixElement.NodeIndexList)
                        if (coordinateDictionary.ContainsKey(nodeIndex))
                            points.Add(coordinateDictionary[nodeIndex]);
                    break;
                // This guarded case must stay before the plain Arc case; an arc without exactly
                // three resolvable nodes adds nothing.
                case PolymixType.Arc when polyMixElement.NodeIndexList.Count != 3 ||
                                          !coordinateDictionary.ContainsKey(polyMixElement.NodeIndexList[0]) ||
                                          !coordinateDictionary.ContainsKey(polyMixElement.NodeIndexList[1]) ||
                                          !coordinateDictionary.ContainsKey(polyMixElement.NodeIndexList[2]):
                    continue;
                case PolymixType.Arc:
                {
                    arcStart = coordinateDictionary[polyMixElement.NodeIndexList[0]];
                    var arcMiddle = coordinateDictionary[polyMixElement.NodeIndexList[1]];
                    arcEnd = coordinateDictionary[polyMixElement.NodeIndexList[2]];
                    arc = Trigonometry.Arc3PtsToCircular(arcStart, arcMiddle, arcEnd);
                    // A degenerate arc keeps its three defining points as straight segments.
                    if (arc.Degenerate)
                    {
                        points.Add(arcStart);
                        points.Add(arcMiddle);
                        points.Add(arcEnd);
                        break;
                    }

                    var arcPoints = new List<CoordinateModel>();
                    Trigonometry.PolyArc(arc, ref arcPoints, elementSize);
                    // PolyArc's points are reversed when the last one lies nearer arcStart in XY
                    // than the first. For example, a first point 5 units away and a last point 0.1
                    // away means the list is reversed.
                    if (arcPoints.Count > 1 &&
                        SolvarixCogo.Distancexy(arcStart, arcPoints[arcPoints.Count - 1]) <
                        SolvarixCogo.Distancexy(arcStart, arcPoints[0])) arcPoints.Reverse();

                    foreach (var arcPoint in arcPoints)
                        points.Add(arcPoint);

                    // The end node is appended after the generated points, and any near repeat is
                    // removed later by deduplication.
                    points.Add(arcEnd);
                    break;
                }
                case PolymixType.Break:
                    RemoveCoordinateAdjacentDuplicates(points);
                    if (points.Count == 0) continue;

                    // Copies each point into a new CoordinateModel so the emitted run is
                    // independent of the buffer, which is then cleared and reused.
                    var run = new List<CoordinateModel>(points.Count);
                    foreach (var point in points)
                        run.Add(new CoordinateModel
                        {
                            X = point.X,
                            Y = point.Y,
                            Z = point.Z
                        });

                    polyMixCoordinates.Add(run);
                    points.Clear();
                    break;
            }

            RemoveCoordinateAdjacentDuplicates(points);
            // Points after the last Break form the final run, and this list is added without
            // copying.
            if (points.Count > 0) polyMixCoordinates.Add(points);

            return polyMixCoordinates;
        }

        /// <summary>
        /// Removes in place each point that is virtually identical to the point kept before it. For
        /// example, X values 0, 0.0003 and 0.0006 (same Y and Z) become 0 and 0.0006, because the
        /// third point is compared with 0.
        /// </summary>
        private static void RemoveCoordinateAdjacentDuplicates(List<CoordinateModel> polyList)
        {
            if (polyList.Count == 0) return;

            var i = 1;
            while (i < polyList.Count)
            {
                if (CoordinateCompare.VirtuallyIdentical(polyList[i], polyList[i - 1]))
                    polyList.RemoveAt(i);
                else
                    i++;
            }
        }

        private static List<List<CoordinateModel>> ExplodeToCoordinatesList(
            FlowLineGraphicModel flowLineGraphicModel,
            Dictionary<int, CoordinateModel> coordinateDictionary, double elementSize)
        {
            var maxList = new List<CoordinateModel>();
            var maxLists = new List<List<CoordinateModel>>();
            var polyElementRec = flowLineGraphicModel.PolyElementRec;
            // Without a PolyElementRec nothing is returned, even when the specification lists hold
            // points.
            if (polyElementRec == null) return maxLists;

            // The left and right lists each become one run, left first, and an empty side is left
            // out.
            var count = flowLineGraphicModel.Specification.LeftList.Count;
            if (count > 0)
            {
                foreach (var coordinateModel in flowLineGraphicModel.Specification.LeftList)
                    maxList.Add(coordinateModel);

                maxLists.Add(maxList);
            }

            if (flowLineGraphicModel.Specification.RightList.Count > 0)
            {
                var rightList = new List<CoordinateModel>();
                foreach (var coordinateModel in flowLineGraphicModel.Specification.RightList)
                    rightList.Add(coordinateModel);

                maxLists.Add(rightList);
            }

            return maxLists;
        }
    }
}
