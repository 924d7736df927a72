/*
 * Enumerates three presentation modes: packed, with blanks and with gaps.
 */
namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public enum MBmodal_presentation
    {
        packed = 0,
        withblanks = 1,
        withgaps = 2
    }
}
