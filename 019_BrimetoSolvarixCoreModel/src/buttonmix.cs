/*
 * Button combinations: none, snap only, back only, or stop-back-close.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public enum buttonmix
    {
        none,
        snaponly,
        backonly,
        stopbackclose,
    }
}
