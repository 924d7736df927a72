/*
 * Holds a distance, a coord and an integer index together in public, mutable fields.
 */
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class DistanceCoordClass
    {
        public double dist;
        public coord c;        
        public Int32 index;        

        /// <summary>
        /// Stores the arguments as given, with no validation.
        /// </summary>
        public DistanceCoordClass(double dist, coord c, Int32 index)
        {
            this.dist = dist;
            this.c = c;
            this.index = index;
        }
    }
}
