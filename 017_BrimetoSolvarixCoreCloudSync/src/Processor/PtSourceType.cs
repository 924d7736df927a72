/*
 * Two source types: PPM is 0 and PMA is 1.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Processor
{
    public enum PtSourceType
    {
        PPM,
        PMA
    }
}
