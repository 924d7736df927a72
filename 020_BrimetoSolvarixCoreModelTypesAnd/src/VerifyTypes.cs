/*
 * Verify types 0-3 plus VERIFYISFROZEN at 128, a separate bit that can be OR-ed on: 3 | 128 = 131.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum VerifyTypes
    {
        VERIFYTYPE_NORMAL = 0,
        VERIFYTYPE_A = 1,
        VERIFYTYPE_B = 2,
        VERIFYTYPE_SETOUT = 3,
        VERIFYISFROZEN = 128
    }
}
