/*
 * Event data that carries a coordinate with two radii, one for the snap map and one for screen
 * points; the constructor copies all three into public fields.
 */
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class ESCodeExtendPPEventArgs : EventArgs
    {
        public coord c;
        public double SnapMapRadius;
        public double RadforScreenPoints;

        public ESCodeExtendPPEventArgs(coord c, double snapMapRadius, double radforScreenPoints)
        {
            this.c = c;
            SnapMapRadius = snapMapRadius;
            RadforScreenPoints = radforScreenPoints;
        }
    }
}
