/*
 * Holds the lists that make up a corridor: graphics/waypoint pairs, a main waypoint list, left and
 * right waypoint lists and area coordinates, each behind a plain get/set property. Nothing keeps
 * the lists the same length or in step. Every list starts null, and each setter stores the
 * caller's list reference, so later changes made through either reference are shared.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class NavigateLineCorridorDefinition
    {
        private List<GraphicWaypointsPair> waypointGraphics;
        private List<coord> waypointList;
        private List<coord> waypointLeftList;
        private List<coord> waypointRightList;
        private List<coord> areaCoords;


        /// <summary>
        /// Each entry is a GraphicWaypointsPair, so every graphics value here carries its own
        /// waypoint list alongside WaypointList.
        /// </summary>
        public List<GraphicWaypointsPair> WaypointGraphics
        {
            get => waypointGraphics;
            set => waypointGraphics = value;
        }

        public List<coord> WaypointList
        {
            get => waypointList;
            set => waypointList = value;
        }

        public List<coord> WaypointLeftList
        {
            get => waypointLeftList;
            set => waypointLeftList = value;
        }

        public List<coord> WaypointRightList
        {
            get => waypointRightList;
            set => waypointRightList = value;
        }

        public List<coord> AreaCoords
        {
            get => areaCoords;
            set => areaCoords = value;
        }
    }
}
