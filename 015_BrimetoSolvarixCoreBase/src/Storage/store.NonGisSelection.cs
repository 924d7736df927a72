/*
 * Finds which graphics lie near a world coordinate and returns their positions in the
 * WRAP.GFX_GetList sequence, sorted with the IncreasingDistanceIndexClass comparer. A message
 * dispatcher routes each selection or measurement message to one search. The searches shown here
 * share one pattern: clear the caller's list, walk GFX_GetList while counting each graphic's
 * position, filter by type or by an exclusion list, measure with getmindist through the
 * graphicsFactory wrapper, keep hits strictly inside the radius, sort them, and copy out the
 * indices. The counter advances for every graphic, skipped or not, so each returned index is that
 * graphic's position in the list as it was enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;

using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Picks the search by message id; a message not listed in this switch matches no case and
        /// leaves foundgraphiclist exactly as the caller passed it.
        /// </summary>
        private void SelectGraphicRelatedToCoordinateUsingMessage(coord cMouse, messageid msg, double imprecision, ref List<int> foundgraphiclist)
        {
            switch (msg)
            {
                // The three siteplanlists select messages map to the three escode filters:
                // Intrudes uses IsIntrudesGraphic, End uses IsLocationGraphic and NotAccurate uses
                // IsPropertyGraphic inside FindExitingGraphicRelatedToCoordinateType.
                case messageid.msgsiteplanlists_select_gfxIndex:
                    FindExitingGraphicRelatedToCoordinateType(cMouse, ref foundgraphiclist, imprecision, EscodeFeature.Intrudes);
                    break;
                case messageid.msgsiteplanlists_select_gfxLocation:
                    FindExitingGraphicRelatedToCoordinateType(cMouse, ref foundgraphiclist, imprecision, EscodeFeature.End);
                    break;
                case messageid.msgsiteplanlists_select_gfxProperty:
                    FindExitingGraphicRelatedToCoordinateType(cMouse, ref foundgraphiclist, imprecision, EscodeFeature.NotAccurate);
                    break;
                case messageid.msgselectgraph_txt:
                case messageid.msgselectgraph_dsp:
                case messageid.msgselectgraph_only:
                case messageid.msgselectgraph_gis:
                    GetNearestGraphics(cMouse, ref foundgraphiclist, imprecision);
                    break;
                case messageid.msginfo: // blend with the next case, for now.
                // This case passes false, false as the two extra flags, while msginfo_area in the
                // next case passes true, true.
                case messageid.msgmeasure2dist:
                    GetNearestGraphics(cMouse, ref foundgraphiclist, imprecision, false, false);
                    break;
                case messageid.msginfo_area:
                    GetNearestGraphics(cMouse, ref foundgraphiclist, imprecision, true, true);
                    break;
                case messageid.msgsiteplanlists_delete_txt:
                    SelectGraphicIndexRelatedToTextUsingCoordinate(cMouse, ref foundgraphiclist, imprecision);
                    break;
                case messageid.msgsiteplanlists_delete_gfx:
                    SelectGraphicIndexRelatedToGraphicUsingCoordinate(cMouse, ref foundgraphiclist, imprecision);
                    break;
                case messageid.msgsiteplanlists_delete_dsp:
                    SelectGraphicIndexRelatedToGraphicNodeUsingCoordinate(cMouse, ref foundgraphiclist, imprecision);
                    break;
            }
        }

        /// <summary>
        /// Closed shapes, the features that can intrude on another.
        /// </summary>
        private bool IsIntrudesGraphic(GraphicType id)
        {
            // GFX_POLYOBJECT is listed here and in IsPropertyGraphic, so a polyobject is a
            // candidate for both the Intrudes and the NotAccurate searches.
            switch (id)
            {
                case GraphicType.GraphCircle:
                case GraphicType.GraphCircle2:
                case GraphicType.GraphCircle3:
                case GraphicType.GraphRect2:
                case GraphicType.GraphRect3:
                case GraphicType.GraphPolyMix:
                case GraphicType.GFX_POLYOBJECT:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Features that mark a location: points and symbols.
        /// </summary>
        private bool IsLocationGraphic(GraphicType id)
        {
            // Only GraphPoint and GraphSymbol give true; the graphicsfield_MTYPE point and symbol
            // types return false here.
            return id == GraphicType.GraphPoint || id == GraphicType.GraphSymbol;
        }

        /// <summary>
        /// Features that draw a property line: lines, polylines and arcs.
        /// </summary>
        private bool IsPropertyGraphic(GraphicType id)
        {
            switch (id)
            {
                case GraphicType.GraphLine:
                case GraphicType.GraphPolyPolyline:
                case GraphicType.GFX_POLYOBJECT:
                case GraphicType.GraphArc:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unlike the non-GIS searches it has no exclusion list, and it starts index at 0 and
        /// increments after the body, which yields the same positions as the -1 and pre-increment
        /// style used elsewhere.
        /// </summary>
        private int FindExitingGraphicRelatedToCoordinateType(coord worldmouse, ref List<int> result, double imprecision, EscodeFeature escode)
        {
            int index = 0;
            DistanceIndexClass dic;
            // Collects distance and position pairs so the hits can be sorted before only the
            // positions are copied into result.
            List<DistanceIndexClass> dllist = new List<DistanceIndexClass>();

            coord CMouse = new coord(worldmouse);

            // Clearing first keeps earlier results out of this search; with an empty GFX_GetList
            // the result stays empty and 0 is returned.
            result.Clear();

            foreach(graphics g in this.WRAP.GFX_GetList)
            {
                Boolean isMatch = false;
                // An escode other than the three handled ones matches nothing, so the search
                // returns 0 with an empty list.
                switch (escode)
                {
                    case EscodeFeature.Intrudes:
                        isMatch = IsIntrudesGraphic(g.id);
                        break;
                    case EscodeFeature.End:
                        isMatch = IsLocationGraphic(g.id);
                        break;
                    case EscodeFeature.NotAccurate:
                        isMatch = IsPropertyGraphic(g.id);
                        break;
                    default:
                        isMatch = false;
                        break;
                }
                if(isMatch)
                {
                    // Distance is computed only for graphics of a matching type; the false flag
                    // differs from the true passed by the text search.
                    double mindist = graphicsFactory.GetGraphicWrapper(g).getmindist(CMouse, this, false);

                    // The comparison is strict, so a graphic exactly at imprecision is left out:
                    // with imprecision 2.0, distances 1.5 and 0.3 are kept and 2.0 is not.
                    if (mindist < imprecision)
                    {
                        dic = new DistanceIndexClass(mindist, index);
                        dllist.Add(dic);
                    }
                }
                // Advancing for every graphic, matched or not, keeps each stored index equal to
                // the graphic's position in GFX_GetList.
                index++;
            }

            IncreasingDistanceIndexClass l3 = new IncreasingDistanceIndexClass();

            // List.Sort is not stable, so entries the comparer treats as equal have no guaranteed
            // order relative to each other.
            dllist.Sort(l3);

            // The count is taken from the kept entries, so it always equals the number of indices
            // added to result.
            int services = dllist.Count;
            foreach(DistanceIndexClass ci in dllist)
            {
                result.Add(ci.index);
            }

            return services;
        }
        #region non GIS
        /// <summary>
        /// Runs the same search over every graphic type, skipping positions listed in
        /// excludedgfxindices, which must not be null because Contains is called on it for each
        /// graphic.
        /// </summary>
        public int GetNearestGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius, List<int> excludedgfxindices)
        {
            int returnnumber = 0;
            int index = -1;
            DistanceIndexClass dic;
            List<DistanceIndexClass> dllist = new List<DistanceIndexClass>();

            coord CMouse = new coord(worldmouse);

            //  identify all non-gis graphics within radius around coordinate.
            foundgraphiclist.Clear();

            foreach (graphics g in this.WRAP.GFX_GetList)
            {
                // Incrementing before the exclusion test means excluded graphics still use up a
                // position, so excludedgfxindices and the result refer to the same GFX_GetList
                // positions.
                index++;
                // List.Contains scans linearly, so the cost grows with the number of graphics
                // times the number of excluded indices.
                if (!excludedgfxindices.Contains(index))
                {
                    double mindist = graphicsFactory.GetGraphicWrapper(g).getmindist(CMouse, this, false);

                    // find the ones within the search radius
                    if (mindist < radius)
                    {
                        dic = new DistanceIndexClass(mindist, index);
                        dllist.Add(dic);
                        // returnnumber counts exactly the entries that end up in foundgraphiclist.
                        returnnumber++;
                    }
                }
            }

            IncreasingDistanceIndexClass l3 = new IncreasingDistanceIndexClass();

            dllist.Sort(l3);
            foreach (DistanceIndexClass di in dllist)
                foundgraphiclist.Add(di.index);

            return returnnumber;
        }
        #endregion
        #region non GIS, line-only

        /// <summary>
        /// The items in the gfx list are iterated as they are returned in a List.
        /// </summary>
        #region GetNearestLinearGraphicsForAnyNonGIS
        public int GetNearestLinearGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius, List<int> excludedgfxindices)
        {
            int returnnumber = 0;
            int index = -1;
            DistanceIndexClass dic;
            List<DistanceIndexClass> dllist = new List<DistanceIndexClass>();

            coord CMouse = new coord(worldmouse);

            //  identify all non-gis graphics within radius around coordinate.
            foundgraphiclist.Clear();

            foreach (graphics g in this.WRAP.GFX_GetList)
            {
                // The increment must stay ahead of the type test below; moving it after the
                // continue would shift every later index off its list position.
                index++;
                // Graphics of the five point, blob and symbol types tested below are skipped
                // before any distance is measured, so only the remaining types can be returned.
                GraphicType tt = g.id;
                // restrict on Points Only
                if ((tt == GraphicType.graphicsfield_MTYPE_FPOINT) ||
                    (tt == GraphicType.graphicsfield_MTYPE_POINT) ||
                    (tt == GraphicType.graphicsfield_MTYPE_BLOB) ||
                    (tt == GraphicType.graphicsfield_MTYPE_LSYMBOL) ||
                    (tt == GraphicType.graphicsfield_MTYPE_SYMBOL))
                    continue;

                // The exclusion test runs only for graphics that passed the type filter, so
                // excluding an index of a skipped type changes nothing.
                if (!excludedgfxindices.Contains(index))
                {
                    double mindist = graphicsFactory.GetGraphicWrapper(g).getmindist(CMouse, this, false);

                    // find the ones within the search radius
                    if (mindist < radius)
                    {
                        dic = new DistanceIndexClass(mindist, index);
                        dllist.Add(dic);
                        returnnumber++;
                    }
                }
            }

            IncreasingDistanceIndexClass l3 = new IncreasingDistanceIndexClass();

            dllist.Sort(l3);
            foreach (DistanceIndexClass di in dllist)
                foundgraphiclist.Add(di.index);

            return returnnumber;
        }
        #endregion
        #endregion
        #region non GIS, area-only

        /// <summary>
        /// The items in the gfx list are iterated as they are returned in a List.
        /// </summary>
        #region GetNearestAreaGraphicsForAnyNonGIS
        public int GetNearestAreaGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius, List<int> excludedgfxindices)
        {
            int returnnumber = 0;
            int index = -1;
            DistanceIndexClass dic;
            List<DistanceIndexClass> dllist = new List<DistanceIndexClass>();

            coord CMouse = new coord(worldmouse);

            //  identify all non-gis graphics within radius around coordinate.
            foundgraphiclist.Clear();

            foreach (graphics g in this.WRAP.GFX_GetList)
            {
                index++;
                GraphicType tt = g.id;
                // Types in the first group are always skipped, the three line types pass only as
                // closed rings, and any type not named in this switch falls out of it and is
                // measured.
                switch (tt)
                {
                     case GraphicType.graphicsfield_MTYPE_POINT: // restrict on Area completely (except for polygons that have 3 nodes and the last one is the same as the first one, these kind of polygons are closed polygons which is valid for area-only)
                    case GraphicType.graphicsfield_MTYPE_BLOB:
                    case GraphicType.graphicsfield_MTYPE_SYMBOL:
                    case GraphicType.graphicsfield_MTYPE_ARROW:
                    case GraphicType.graphicsfield_MTYPE_TEXT:
                    case GraphicType.graphicsfield_MTYPE_ARC:
                    case GraphicType.graphicsfield_MTYPE_RECTANGLE:
                    case GraphicType.graphicsfield_MTYPE_ROUNDRECT:
                    case GraphicType.graphicsfield_MTYPE_ELLIPSE:
                    case GraphicType.graphicsfield_MTYPE_CIRCLE:
                    case GraphicType.graphicsfield_MTYPE_RINGS:
                    case GraphicType.graphicsfield_MTYPE_FPOINT:
                    case GraphicType.graphicsfield_MTYPE_TABLET:
                    case GraphicType.SingleTrigonometricFunction:
                    case GraphicType.graphicsfield_MTYPE_HSURVEYCONTROL:
                    case GraphicType.graphicsfield_MTYPE_VSURVEYCONTROL:
                    case GraphicType.graphicsfield_MTYPE_TITLEBLOCK:
                        continue;
                    // Here break leaves only the switch and sends the graphic on to the exclusion
                    // and distance checks, while continue moves to the next graphic: a line with 4
                    // nodes whose first node equals lastnodeindex is measured, but a 2-node line,
                    // or one whose first node differs, is skipped.
                    case GraphicType.GraphLine:
                    case GraphicType.graphicsfield_MTYPE_MULTI_LINE:
                    case GraphicType.graphicsfield_MTYPE_N_MULTI_LINE:
                        // restrict lines on 3 + nodes, where last node is equal to first
                        if (
                            (g.nodes.Count > 2) 
                            &&
                            (g.nodes[0] == g.lastnodeindex)
                           )
                            break;
                        continue; // otherwise....
                }

                if (!excludedgfxindices.Contains(index))
                {
                    double mindist = graphicsFactory.GetGraphicWrapper(g).getmindist(CMouse, this, false);

                    // find the ones within the search radius
                    if (mindist < radius)
                    {
                        dic = new DistanceIndexClass(mindist, index);
                        dllist.Add(dic);
                        returnnumber++;
                    }
                }
            }

            IncreasingDistanceIndexClass l3 = new IncreasingDistanceIndexClass();

            // After sorting, only the indices are copied out; the distances held in dllist are
            // discarded.
            dllist.Sort(l3);
            foreach (DistanceIndexClass di in dllist)
                foundgraphiclist.Add(di.index);

            return returnnumber;
        }
        #endregion
        #endregion

        /// <summary>
        /// Measures every graphic with no type filter or exclusion list, passing true as the last
        /// getmindist argument, and returns the hits within imprecision sorted by the same
        /// comparer.
        /// </summary>
        private int SelectGraphicIndexRelatedToTextUsingCoordinate(coord worldmouse, ref List<int> foundgraphiclist, double imprecision)
        {
            int returnnumber = 0;
            int index = -1;
            DistanceIndexClass dic;
            List<DistanceIndexClass> dllist = new List<DistanceIndexClass>();

            coord CMouse = new coord(worldmouse);

            foundgraphiclist.Clear();

            foreach (graphics g in this.WRAP.GFX_GetList)
            {
                index++;
                // Every graphic in the list is measured, so the cost is one getmindist call per
                // graphic.
                double mindist = graphicsFactory.GetGraphicWrapper(g).getmindist(CMouse, this, true);

                // find the ones within the search radius
                if (mindist < imprecision)
                {
                    dic = new DistanceIndexClass(mindist, index);
                    dllist.Add(dic);
                    returnnumber++;
                }
            }

            IncreasingDistanceIndexClass l3 = new IncreasingDistanceIndexClass();

            dllist.Sort(l3);
            foreach (DistanceIndexClass di in dllist)
                foundgraphiclist.Add(di.index);

            // The return value matches the list length; zero means no graphic lay strictly closer
            // than imprecision.
            return returnnumber;
        }
    }
}
