using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// The graphics within radius of the position, nearest first, on any layer.
        /// </summary>
        public int GetNearestGraphics(coord worldmouse, ref List<int> graphiclist, double radius)
        {
            return GetNearestGraphics(worldmouse, ref graphiclist, radius, false, false);
        }

        /// <summary>
        /// The node nearest to the tap within radius (its position and index), for the actions
        /// that move what hangs on one node; nothing when no node is that close.
        /// </summary>
        private void MoveElementsAtNode(coord click, ref List<coord> coords, ref List<int> indices, double radius)
        {
            List<coord> found = new List<coord>();
            List<int> foundIndices = new List<int>();
            coords.Clear();
            indices.Clear();
            if (GetNearestCoords(click, ref found, ref foundIndices, radius, false) > 0 && found.Count > 0)
            {
                coords.Add(found[0]);
                indices.Add(foundIndices[0]);
            }
        }

        /// <summary>
        /// As above, the position only; includeVerify lets check points count.
        /// </summary>
        private void MoveElementsAtNode(coord click, ref List<coord> coords, double radius, bool includeVerify)
        {
            List<coord> found = new List<coord>();
            List<int> foundIndices = new List<int>();
            coords.Clear();
            if (GetNearestCoords(click, ref found, ref foundIndices, radius, includeVerify) > 0 && found.Count > 0)
            {
                coords.Add(found[0]);
            }
        }

        /// <summary>
        /// The nodes of the area nearest to the tap (positions and indices, in the area's order);
        /// with xyOnly the heights are left out (0). Nothing when no area is within radius.
        /// </summary>
        private void CoreSearchFunctionsForPolygon(coord click, bool xyOnly, ref List<coord> coords, ref List<int> indices, double radius)
        {
            coords.Clear();
            indices.Clear();
            List<int> areas = new List<int>();
            if (GetNearestAreaGraphicsForAnyNonGIS(click, ref areas, radius, new List<int>()) <= 0)
            {
                return;
            }
            graphics area = WRAP.GFX_GetData(areas[0]);
            if (area == null)
            {
                return;
            }
            foreach (int node in area.nodes)
            {
                coord c = coordAtIndex(node);
                if (xyOnly)
                {
                    c.z = 0;
                }
                coords.Add(c);
                indices.Add(node);
            }
        }

        /// <summary>
        /// The lines (and area outlines) within radius of the tap, nearest first, that the simple
        /// line actions snap to.
        /// </summary>
        private void GetSnapElement(coord click, messageid messageID, double radius, ref List<int> snapElements)
        {
            GetNearestLinearGraphicsForAnyNonGIS(click, ref snapElements, radius, new List<int>());
        }

        /// <summary>
        /// The graphics within imprecision of the tap, nearest first (the non-text form of
        /// SelectGraphicIndexRelatedToTextUsingCoordinate).
        /// </summary>
        private int SelectGraphicIndexRelatedToGraphicUsingCoordinate(coord worldmouse, ref List<int> foundgraphiclist, double imprecision)
        {
            return GetNearestGraphicsForAnyNonGIS(worldmouse, ref foundgraphiclist, imprecision, new List<int>());
        }

        /// <summary>
        /// The graphics that use the node nearest to the tap within imprecision.
        /// </summary>
        private int SelectGraphicIndexRelatedToGraphicNodeUsingCoordinate(coord worldmouse, ref List<int> foundgraphiclist, double imprecision)
        {
            List<coord> coords = new List<coord>();
            List<int> indices = new List<int>();
            foundgraphiclist.Clear();
            MoveElementsAtNode(worldmouse, ref coords, ref indices, imprecision);
            if (indices.Count > 0)
            {
                foundgraphiclist.AddRange(GraphicsUsingNode(indices[0]));
            }
            return foundgraphiclist.Count;
        }
    }
}
