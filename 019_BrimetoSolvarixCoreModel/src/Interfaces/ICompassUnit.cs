/*
 * Contract for a compass that can be started and stopped, with a declination and a running state.
 */
namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface ICompassUnit
    {
        bool DefaultActivatedInStakeout { get; set; }

        bool Running { get; }

        double Declination { get; set; }

        object CurrentActivity { get; set; }

        bool StartCompass();

        bool StopCompass();
    }
}
