/*
 * Two controller models, implicitly numbered 0 and 1 in declaration order, so reordering them
 * swaps their numbers.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum BrimetoControllerType
    {
        TDC150_SP20,
        TDC650_SP30
    }
}
