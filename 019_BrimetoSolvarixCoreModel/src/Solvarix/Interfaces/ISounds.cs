/*
 * Lets shared code play a beep chosen by SolvarixSoundType.
 */
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Interfaces
{
    public interface ISounds
    {
        void PlayBeep(SolvarixSoundType solvarixSoundType);
    }
}
