/*
 * Five ring states; undefined, being first, is the default value.
 */
namespace Brimeto.Solvarix.Core.Tools
{
    public enum ringstatus
    {
        undefined,
        ring1outer,
        ring2outer,
        ringsoverlap,
        ringsdisjoint
    }
}
