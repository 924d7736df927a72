/*
 * Computes magnetic declination at an earth coordinate, with an optional time in milliseconds.
 */
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGeomagneticField
    {
        double GetDeclination(EarthCoordinateModel earthCoordinateModel, long? milliSeconds = null);
    }
}
