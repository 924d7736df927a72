/*
 * Finds free nodes and graphics near a point in the store and ranks them by distance. The
 * coordinate searches walk every free node through WRAP and keep those inside a radius by
 * comparing squared distances. They sort the matches with IncreasingDistanceCoordClass and append
 * coordinates and node indices to caller lists; GetNearestCoords and the extended variant are thin
 * wrappers over the shared point search. CheckForNode only answers whether any node lies within
 * the radius, either by a full scan or through spatialNodeIndex depending on pointsdirty.
 * GetNearestGraphics measures each graphic through its graphics wrapper and returns list positions
 * sorted by distance, and three switch-based predicates classify graphic types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.SpatialIndex.Common;
using Brimeto.Solvarix.SpatialIndex.QTreePointD;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Appends to CoordList and Indices, without clearing them, each free node with status
        /// &gt;= 0 whose coord type equals includedType and lies within Radius of Target, nearest
        /// first, and returns how many matched. Distances stay squared, which sorts in the same
        /// order as true distance and needs no square root; e.g. Radius 3 gives sqrRadius 9, so a
        /// node 2 right and 2 up (4 + 4 = 8) is taken.
        /// </summary>
        private int InternalGetNearestCoordsWithIndices(coord Target, PointType includedType, ref List<coord> CoordList, ref List<int> Indices, double Radius)
        {
            // Counts matches, so it always equals distanceCoordClassList.Count.
            int nDr = 0;
            double sqrRadius = Radius * Radius;
            List<DistanceCoordClass> distanceCoordClassList = new List<DistanceCoordClass>();
            int FreenodeIdx = 0;
            freenode pFree;
            // The free node index is kept with each match so callers can look the node up again.
            while (FreenodeIdx < WRAP.NODE_FreenodeCount)
            {
                pFree = (freenode)WRAP.NODE_GetData(FreenodeIdx);
                // Nodes with a negative status are passed over.
                if (pFree.status >= 0)
                {
                    double dist = SolvarixMath.sqr(pFree.c.x - Target.x) + SolvarixMath.sqr(pFree.c.y - Target.y);
                    // The radius test is inclusive, so a node exactly on the circle is included.
                    if (pFree.c.type == (int)includedType && dist <= sqrRadius)
                    {
                        DistanceCoordClass indextoCoord = new DistanceCoordClass(dist, pFree.c, FreenodeIdx);
                        distanceCoordClassList.Add(indextoCoord);
                        ++nDr;
                    }
                }
                ++FreenodeIdx;
            }

            IncreasingDistanceCoordClass comparer = new IncreasingDistanceCoordClass();
            // List.Sort is not stable, so nodes at equal distance may come out in any order.
            distanceCoordClassList.Sort(comparer);
            foreach (DistanceCoordClass item in distanceCoordClassList)
            {
                CoordList.Add(item.c);
                // Every stored index is a non-negative FreenodeIdx, so each coord gets an index
                // and both lists stay paired by position.
                if (item.index >= 0) {
                    Indices.Add(item.index);
                }
            }
            return nDr;
        }



        /// <summary>
        /// Check if there is any free nodes (not needle) exist near the given coordinates
        /// </summary>
        /// <param name="target"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        public bool CheckForNode(coord target, double radius)
        {
            // Without the spatial index this scans every free node. With it, only the candidates
            // that spatialNodeIndex returns near target are tested.
            if (pointsdirty == false)
            {
                // The scan branch compares squared distances with an inclusive bound.
                double sqrRadius = radius * radius;
                for (int index = 0; index < WRAP.NODE_FreenodeCount; index++)
                {
                    freenode pFree = (freenode)WRAP.NODE_GetData(index);
                    // Null entries and entries that PointsstatusHelper reports as deleted are
                    // skipped.
                    if (pFree != null && PointsstatusHelper.IsDeleted(pFree.status) == false)
                    {
                        double dist = SolvarixMath.sqr(pFree.c.x - target.x) + SolvarixMath.sqr(pFree.c.y - target.y);
                        if (dist <= sqrRadius)
                        {
                            // Returns on the first hit, which is not necessarily the nearest node.
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                // The radius is cast to float for the index query; each returned QTreePointD.Index
                // is used directly as the free node index, and each candidate is re-tested against
                // the exact radius.
                foreach (QTreePointD nodePoint in spatialNodeIndex.GetNodeIndexesAroundCoordinate(new PointD(target.x, target.y), true, (float)radius / 1f))
                {
                    // Index is direct index
                    freenode node = (freenode)WRAP.NODE_GetData(nodePoint.Index);
                    if (PointsstatusHelper.IsDeleted(node.status) == false)
                    {
                        // This branch takes the true distance with a square root and compares it
                        // to radius, which for a non-negative radius gives the same answer as the
                        // squared test above.
                        double dist = SolvarixMath.sqrt(SolvarixMath.sqr(node.c.x - target.x) + SolvarixMath.sqr(node.c.y - target.y));
                        DistanceCoordClass indextoCoord = new DistanceCoordClass(dist, node.c, nodePoint.Index);
                        if (dist <= radius)
                        {
                            // One node is found and break loop and return now
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Like the indexed search, but it filters on includeVerify instead of a single type: nodes
        /// of coord type 17 or 18 are kept only when includeVerify is true, all other types always.
        /// Results are appended nearest first, with Indices and CoordList growing in step and
        /// neither list cleared.
        /// </summary>
        private int InternalGetNearestCoordsWithPoints(coord Target, ref List<earthcoord> posll, ref List<coord> CoordList, ref List<int> Indices, double Radius, bool includeVerify)
        {
            int found = 0;
            double sqrRadius = Radius * Radius;
            List<DistanceCoordClass> nearby = new List<DistanceCoordClass>();
            int index = 0;
            while (index < WRAP.NODE_FreenodeCount)
            {
                freenode pFree = (freenode)WRAP.NODE_GetData(index);
                if (pFree.status >= 0)
                {
                    int type = pFree.c.type;
                    bool include = true;
                    if (type == 17 || type == 18)
                    {
                        include = includeVerify;
                    }

                    if (include)
                    {
                        double dist = SolvarixMath.sqr(pFree.c.x - Target.x) + SolvarixMath.sqr(pFree.c.y - Target.y);
                        if (dist <= sqrRadius)
                        {
                            DistanceCoordClass indextoCoord = new DistanceCoordClass(dist, pFree.c, index);
                            nearby.Add(indextoCoord);
                            ++found;
                        }
                    }
                }

                ++index;
            }

            IncreasingDistanceCoordClass comparer = new IncreasingDistanceCoordClass();
            nearby.Sort(comparer);
            foreach (DistanceCoordClass item in nearby)
            {
                // A negative index is written as -1 so that Indices gains exactly one entry per
                // coordinate and positions stay paired.
                if (item.index < 0)
                {
                    Indices.Add(-1);
                }
                else
                {
                    Indices.Add(item.index);
                }

                CoordList.Add(item.c);
            }

            // found equals the number of entries appended to each list.
            return found;
        }

        /// <summary>
        /// Passes a fresh empty earthcoord list; coordlist and indices are appended to, so pass
        /// empty lists for a fresh result.
        /// </summary>
        public int GetNearestCoords(coord target, ref List<coord> coordlist, ref List<int> indices, double radius, bool includeVerify)
        {
            List<earthcoord> testList = new List<earthcoord>(0);
            return InternalGetNearestCoordsWithPoints(target, ref testList, ref coordlist, ref indices, radius, includeVerify);
        }

        /// <summary>
        /// Returns the count and the coordinates only, dropping the indices into a throwaway list.
        /// </summary>
        private int InternalGetNearestCoordsExtendedWithIndices(coord Target, ref List<coord> CoordList, double Radius, bool includeVerify)
        {
            List<earthcoord> pList = new List<earthcoord>(0);
            List<int> indxList = new List<int>(0);
            return InternalGetNearestCoordsWithPoints(Target, ref pList, ref CoordList, ref indxList, Radius, includeVerify);
        }

        /// <summary>
        /// Measure distance from target coordinate to graphic 
        /// and check to see if less that radius
        /// </summary>
        /// <param name="g"></param>
        /// <param name="target"></param>
        /// <param name="radius"></param>
        /// <param name="dist"></param>
        /// <returns></returns>
        private bool GetDist(graphics g, coord target, double radius, out double dist)
        {
            dist = 0.0;
            // The test is strict, so a graphic exactly at radius returns false, while dist still
            // holds the measured value.
            dist = graphicsFactory.GetGraphicWrapper(g).getmindist(target, this, false);
            return dist < radius;
        }

        /// <summary>
        /// get list of graphic elements around a target coordinate
        /// </summary>
        /// <param name="worldmouse"></param>
        /// <param name="graphiclist"></param>
        /// <param name="radius"></param>
        /// <param name="oncurrentlayeronly"></param>
        /// <param name="featureextendonly"></param>
        /// <returns></returns>
        public int GetNearestGraphics(
  coord worldmouse, ref List<int> graphiclist,
  double radius,
  bool oncurrentlayeronly,
  bool featureextendonly)
        {
            int count = 0;
            coord target = new coord(worldmouse);
            double dist;
            bool go;
            // Unlike the coordinate searches, this result list is cleared before filling.
            graphiclist.Clear();
            int gindex = -1;
            List<DistanceIndexClass> mapindices = new List<DistanceIndexClass>();
            foreach (graphics graphics in WRAP.GFX_GetList)
            {
                // gindex is advanced before any filter so it keeps matching the graphic's position
                // in GFX_GetList even when a graphic is skipped.
                ++gindex;
                // The layer filter compares against the current layer held by the model's
                // StoreManager.
                go = (oncurrentlayeronly ? graphics.LayerIndex == Model.Model.Instance.StoreManager.LayerIndex : true);
                if (go)
                {
                    bool skip = false;
                    // With featureextendonly, only open polylines and open mixed polylines are
                    // measured; e.g. nodes [4, 7, 4] are closed and skipped, [4, 7, 9] are kept,
                    // and every other graphic type is skipped.
                    if (featureextendonly)
                    {
                        switch (graphics.id)
                        {
                            case GraphicType.GraphPolyPolyline:
                                graphicspolyobject gpo = (graphicspolyobject)graphics;
                                // Reads the first and last node, so the node list must hold at
                                // least one entry or indexing throws.
                                int firstnodeid = gpo.nodes[0];
                                int lastnodeid = gpo.nodes[gpo.nodes.Count - 1];
                                if (firstnodeid == lastnodeid) { skip = true; }
                                break;
                            case GraphicType.PolyMixedlist:
                                graphicspolymix gpm = (graphicspolymix)graphics;
                                polymixelement firstelement = gpm.pmelist[0];
                                polymixelement lastelement = gpm.pmelist[gpm.pmelist.Count - 1];
                                // Openness for a mixed polyline compares the first node of the
                                // first element with the last node of the last element.
                                if (firstelement.nodelist[0] == lastelement.nodelist[lastelement.nodelist.Count - 1]) { skip = true; }
                                break;
                            default:
                                skip = true;
                                break;
                        }
                    }

                    if (skip == false)
                    {
                        dist = graphicsFactory.GetGraphicWrapper(graphics).getmindist(target, this, false);
                        // The bound is strict, matching GetDist.
                        if (dist < radius)
                        {
                            DistanceIndexClass di = new DistanceIndexClass(dist, gindex);
                            mapindices.Add(di);
                            ++count;
                        }
                    }                   
                }
            }

            // use storeindex-sorted index
            IncreasingDistanceIndexClass comparer = new IncreasingDistanceIndexClass();
            mapindices.Sort(comparer);
            // Only the list positions are returned, nearest first; the distances are dropped.
            graphiclist.AddRange(mapindices.Select(x => x.index));

            return count;
        }

        /// <summary>
        /// True for point, line, circle, arc, text, symbol and image types, false for all others.
        /// </summary>
        private bool IsBasicGraphics(GraphicType gt)
        {
            switch (gt)
            {
                case GraphicType.GraphPoint:
                case GraphicType.GraphLine:
                case GraphicType.GraphCircle:
                case GraphicType.Arc:
                case GraphicType.GraphText:
                case GraphicType.GraphSymbol:
                case GraphicType.Image:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// filter out unwanted graphics types for discontinuing
        /// </summary>
        /// <param name="gt"></param>
        /// <returns></returns>
        private bool IsGoodGraphics(GraphicType gt)
        {
            // True only for the listed types; any type not named, such as the ones IsBasicGraphics
            // accepts, returns false.
            switch (gt)
            {
                case GraphicType.GraphPolyPolyline:
                case GraphicType.Polygon:
                case GraphicType.Pointtext:
                case GraphicType.Vertfeatureline:
                case GraphicType.Horfeatureline:
                case GraphicType.Color:
                case GraphicType.Invisibleline:
                case GraphicType.Dimension:
                case GraphicType.Jointcirclepair:
                case GraphicType.Gingercirclepair:
                case GraphicType.Hatch:
                case GraphicType.Planfaceptlist:
                case GraphicType.Profilefaceptlist:
                case GraphicType.Profilestations:
                case GraphicType.Profileexaggeration:
                case GraphicType.PolyMixedlist:
                case GraphicType.Background:
                case GraphicType.area:
                case GraphicType.LegendClassification:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// filter out un-wanted graphic types for DrawInfo(snap)
        /// </summary>
        /// <param name="gt"></param>
        /// <returns></returns>
        private bool IsGoodSnapGraphics(GraphicType gt)
        {
            // A narrower set than IsGoodGraphics: it keeps PolyMixedlist but leaves out
            // GraphPolyPolyline, Color, the circle pairs, the profile and face lists, Background
            // and LegendClassification.
            switch (gt)
            {
                case GraphicType.PolyMixedlist:
                case GraphicType.Polygon:
                case GraphicType.Vertfeatureline:
                case GraphicType.Horfeatureline:
                case GraphicType.Invisibleline:
                case GraphicType.Dimension:
                case GraphicType.Pointtext:
                case GraphicType.Hatch:
                case GraphicType.area:
                    return true;

                default:
                    return false;
            }
        }
    }
}
