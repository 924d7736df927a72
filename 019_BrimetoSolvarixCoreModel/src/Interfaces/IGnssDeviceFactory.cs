using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    /// <summary>
    /// Must be implemented by the gnss device
    /// </summary>
    public interface IGnssDeviceFactory
    {
        /// <summary>
        /// Creates an gnss device from given manufacturer, model and brimeto precision parameters.
        /// Legacy code, that will be replaced by a generic device driver model
        /// </summary>
        /// <param name="solvarix"></param>
        /// <param name="gnssManufacturer"></param>
        /// <param name="gnssModel"></param>
        /// <param name="brimetoPrecisionSdKparams"></param>
        IGNSSUnit GetGnssUnit(ISolvarix solvarix,gpsmanufacturer gnssManufacturer, GpsModel gnssModel, BrimetoPrecisionSDKparams brimetoPrecisionSdKparams);
    }
}
