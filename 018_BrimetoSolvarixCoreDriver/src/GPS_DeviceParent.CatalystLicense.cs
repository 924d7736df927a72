using System;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Members the other pieces of this class call and no piece holds: the gpscoll_mode numbers
    /// read back into the collection mode and the receiver licence refresh.
    /// </summary>
    public partial class GPS_DeviceParent
    {
        // gpscoll_mode numbers read back into the storage collection mode: 0 is the plain rover
        // and 2 the base, as the Mode setter writes them; the others follow on.
        protected const int ModeGpsCollectRover = 0;
        protected const int ModeGpsCollectBase = 2;
        protected const int ModeGpsCollectStatic = 6;
        protected const int ModeGpsCollectPanel = 7;
        protected const int ModeGpsCollectContinuous = 8;

        /// <summary>
        /// Reloads the receiver (Catalyst) licence from the licence service; false when there is no
        /// licence service, the reload fails or no receiver licence is held afterwards.
        /// </summary>
        protected async Task<bool> TaskUpdateCatalystLicense()
        {
            if (_licensing == null)
            {
                return false;
            }
            try
            {
                await _licensing.ReloadCatalystLicense();
            }
            catch (Exception e)
            {
                _diagnostics.GNSSDiagnostics(e, "TaskUpdateCatalystLicense");
                return false;
            }
            return _licensing.CatalystLicenseInfo != null;
        }
    }

    /// <summary>
    /// Antennas whose height is measured to the bottom of the quick release. Their catalogue
    /// numbers are not in the sources; until they are, no receiver's antenna code matches them.
    /// </summary>
    public enum ModelAntenna
    {
        CR5 = -1,
        GNSSAntT2500LG2cm = -2,
        GNSSAntT2500L = -3,
        GNSSAntT2500L2Dot32 = -4,
    }
}
