
/*
 * Settings holders for GPS collection. A base class holds public fields that default to zero, and
 * three mode subclasses extend it, of which only the control one changes any defaults.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class MeasureModeSettings
    {
        public int gpscoll_mode = 0;
        public int gpscoll_count = 0;
        public int gpscoll_comp_epochs = 0;
        public int gpscoll_ave_epochs = 0;
        public int gpscoll_cont_interval = 0;
        public double gpscoll_dist_interval = 0.0;
    }

    /// <summary>
    /// gpscoll_mode numbers; averaging is 1, as the driver sets it for CollectionMode.Average.
    /// </summary>
    public enum GpsCollectMode
    {
        GPSCMODE_AVERAGE = 1,
    }

    public class ControlModeSettings : MeasureModeSettings
    {
        public ControlModeSettings()
        {
            gpscoll_mode = (int) GpsCollectMode.GPSCMODE_AVERAGE;
            // The constructor runs after the base field initializers, so these values replace the
            // zeros: control mode starts in averaging with -1 averaging epochs.
            gpscoll_ave_epochs = -1;
        }
    }
    public class TopoModeSettings : MeasureModeSettings
    {

    }

    public class StakeoutModeSettings : MeasureModeSettings
    {

    }
}
