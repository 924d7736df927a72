namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Ordinal values follow declaration order, so inserting a member shifts those after it.
    /// </summary>
    public enum RepairTestResult
    {
        DoNotRepair,
        RepairNotAvailable,
        RepairUIcancel,
        Repair,
        // Read by the app (010) under these names, which stood under no name here.
        RepairNeeded = 5,
    }
}
