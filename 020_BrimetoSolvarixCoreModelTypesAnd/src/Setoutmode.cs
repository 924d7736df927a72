/*
 * Set-out targets, implicitly 0, 1 and 2 in declaration order.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Setoutmode
    {
        topoint, toline, topoly
    }
}
