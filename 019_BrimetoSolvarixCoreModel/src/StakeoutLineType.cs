namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// The values are explicit, so oblique is 3 and there is no member for 2.
    /// </summary>
    public enum StakeoutLineType
    {
        none,
        parallel,
        oblique = 3,
        // Read by the engine (015) under these names, which stood under no name here.
        ObliqueAngle = 4,
    }
}
