namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum OperationMode
    {
        /// <summary>
        /// Only these two values exist. Resection is the default (0).
        /// </summary>
        Resection = 0,
        Calibration = 1,
        // Read by the engine (015) under these names, which stood under no name here.
        Backsight = 2,
    }
}
