/*
 * Bundles a radio type, a channel number and a stream type into one plain object with settable
 * properties.
 */
namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection.Result
{
    public class GnssBaseCorrectionResult
    {
        public Core.Model.TypesAndEnums.radiotype RadioType { get; set; }

        public int ChannelNumber { get; set; }

        public Core.Model.TypesAndEnums.streamtype StreamType { get; set; }
    }
}
