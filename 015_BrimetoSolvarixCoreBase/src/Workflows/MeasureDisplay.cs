/*
 * Pairs a distance with a bearing; both default to zero.
 */
namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public struct MeasureDisplay
    {
        public double distance;
        public double bearing;
    }
}
