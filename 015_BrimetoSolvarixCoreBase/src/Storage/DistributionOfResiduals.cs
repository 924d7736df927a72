using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Spreads the residuals of the calibration points over the survey: a position gets the
    /// residuals of the calibration points weighted by the inverse square of its distance to them,
    /// and a calibration point's position gets its own residual. A calibration point added a second
    /// time at the same position is counted in NumIdentical and kept out of the weighting.
    /// </summary>
    public class DistributionOfResiduals : IDistributionOfResiduals
    {
        /// <summary>
        /// Positions closer than this (in x and y) count as the same position.
        /// </summary>
        private const double Coincident = 0.001;

        private readonly List<coord> positions = new List<coord>();
        private readonly List<coord> residuals = new List<coord>();
        private readonly List<coord> identical = new List<coord>();

        public ResidualDistributionType ResidualDistributionMode { get; set; }

        public int NumIdentical => identical.Count;

        public List<coord> Identical => identical;

        public List<coord> Residuals => residuals;

        public void Reset()
        {
            positions.Clear();
            residuals.Clear();
            identical.Clear();
        }

        /// <summary>
        /// Adds a calibration point and its residual; returns the number of points used.
        /// </summary>
        public int Add(coord position, coord resid)
        {
            foreach (coord known in positions)
            {
                if (DistanceSquared(known, position) < Coincident * Coincident)
                {
                    identical.Add(new coord(position));
                    return positions.Count;
                }
            }
            positions.Add(new coord(position));
            residuals.Add(new coord(resid));
            return positions.Count;
        }

        /// <summary>
        /// The point moved by its share of the residuals (x, y and z each); the point as given when
        /// there are no residuals.
        /// </summary>
        public coord Calculate(coord point)
        {
            coord ret = new coord(point);
            if (positions.Count == 0)
            {
                return ret;
            }
            double sumweight = 0, dx = 0, dy = 0, dz = 0;
            for (int index = 0; index < positions.Count; index++)
            {
                double d2 = DistanceSquared(positions[index], point);
                if (d2 < Coincident * Coincident)
                {
                    ret.x += residuals[index].x;
                    ret.y += residuals[index].y;
                    ret.z += residuals[index].z;
                    return ret;
                }
                double weight = 1.0 / d2;
                sumweight += weight;
                dx += weight * residuals[index].x;
                dy += weight * residuals[index].y;
                dz += weight * residuals[index].z;
            }
            ret.x += dx / sumweight;
            ret.y += dy / sumweight;
            ret.z += dz / sumweight;
            return ret;
        }

        private static double DistanceSquared(coord a, coord b)
        {
            return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
        }
    }
}
