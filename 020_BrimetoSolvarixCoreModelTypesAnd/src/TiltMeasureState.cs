/*
 * Tilt measuring states, from None at 0 up to Measuring at 3.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TiltMeasureState
    {
        None = 0,
        WaitingToMove = 1,
        WaitingToLevel = 2,
        Measuring = 3
    }
}
