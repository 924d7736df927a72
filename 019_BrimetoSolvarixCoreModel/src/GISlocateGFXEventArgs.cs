/*
 * Bundles a map coordinate, two radii and a query mode for a handler that locates graphics near
 * that point.
 */
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class GISlocateGFXEventArgs : EventArgs
    {
        public coord c;
        public double SnapMapRadius;
        public double RadforScreenPoints;
        public int gisquerymode;

        /// <summary>
        /// The snap radius comes before the screen-point radius, and both are doubles, so swapped
        /// arguments compile and land in the wrong fields.
        /// </summary>
        public GISlocateGFXEventArgs(coord cin, double snapmapradius ,double radforScreenPoints ,int querymode  )
        {
            c = cin;
            RadforScreenPoints = radforScreenPoints;
            SnapMapRadius = snapmapradius;
            gisquerymode = querymode;
        }

    }

}
