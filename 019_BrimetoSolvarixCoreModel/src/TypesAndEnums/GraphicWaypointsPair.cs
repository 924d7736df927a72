/*
 * Pairs one graphics value with a list of coord waypoints through plain get/set properties with no
 * checks; the list is null until assigned.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class GraphicWaypointsPair
    {
        private graphics graphics;
        private List<coord> waypoints;



        public graphics Graphics
        {
            get => graphics;
            set => graphics = value;
        }

        public List<coord> Waypoints
        {
            get { return waypoints; }
            set { waypoints = value; }
        }
    }
}
