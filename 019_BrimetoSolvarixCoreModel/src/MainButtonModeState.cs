/*
 * Pairs a MainButtonMode with an IsSet flag and is visible only inside this assembly.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    internal class MainButtonModeState
    {
        public MainButtonMode Mode;
        public bool IsSet;
    }
}
