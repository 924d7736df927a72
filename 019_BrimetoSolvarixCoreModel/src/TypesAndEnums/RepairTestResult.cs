/*
 * Four outcomes that take the values 0 to 3 in the order declared, since none is set explicitly.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum RepairTestResult
    {
        DoNotRepair,
        RepairNotAvailable,
        RepairUIcancel,
        Repair
    }
}
