/*
 * Declares the current distance and angle units and two flags for the sign of the last latitude
 * and longitude, all readable and writable.
 */
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IUnitManager
    {
        DistUnitType distanceunit { get; set; }
        angleunittype angleunit { get; set; }
        bool lastlatminus { get; set; }
        bool lastlonminus { get; set; }
    }
}
