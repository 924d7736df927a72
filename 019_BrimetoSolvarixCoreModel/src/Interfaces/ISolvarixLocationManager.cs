/*
 * Holds one location quality and four settable SolvarixLocation values, one each for plane,
 * geographic, topocentric and polar coordinates.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface ISolvarixLocationManager
    {
        LocationQuality Quality { get; set; }
        SolvarixLocation Plane { get; set; }
        SolvarixLocation Geographic { get; set; }
        SolvarixLocation Topocentric { get; set; }
        SolvarixLocation Polar { get; set; }
    }

}
